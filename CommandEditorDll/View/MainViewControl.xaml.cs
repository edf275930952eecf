using System.Windows.Controls;

namespace CommandEditorDll.View
{
    /// <summary>
    /// The dialog's content; its DataContext is a MainViewModel.
    /// </summary>
    public partial class MainViewControl : UserControl
    {
        public MainViewControl()
        {
            InitializeComponent();
        }
    }
}
