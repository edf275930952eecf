// Stand-in for the Configuration Manager console's dialog base class (the console is a host
// program that is not rebuilt): only what MainForm uses. The console creates the dialog for a
// selected object, sets SelectedObject, calls Initialize and shows it.
using System.Windows.Forms;
using Microsoft.ConfigurationManagement.ManagementProvider;

namespace Microsoft.ConfigurationManagement.AdminConsole
{
    public class SmsCustomDialog : Form
    {
        public IResultObject SelectedObject { get; set; }

        public string Title { get; set; }

        public virtual void Initialize()
        {
        }
    }
}
