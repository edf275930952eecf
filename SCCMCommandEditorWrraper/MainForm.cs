/*
 * A Configuration Manager console dialog that hosts the WPF MainViewControl created in
 * InitializeComponent and binds it to a new MainViewModel. Initialize reads the selected device's
 * Name, SiteCode and ResourceID, queries the local host's ROOT\SMS\site_<code> WMI namespace for
 * that resource's user records, and loads them into the view model's unenroll command. It then
 * sets the title, data context and icon. The view model's CloseEvent closes the form.
 */
using Microsoft.ConfigurationManagement.AdminConsole;
using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Linq;
using System.Drawing;
using System.Management;
using CommandEditorDll.View;
using CommandEditorDll.ViewModel;

namespace SCCMCommandEditorWrraper
{
    public partial class MainForm : SmsCustomDialog
    {
        public MainForm()
        {
            InitializeComponent();
        }

        public override void Initialize()
        {
            this.Icon = Properties.Resource.Product;
            var dataContext = new MainViewModel();
            dataContext.CloseEvent += DataContext_CloseEvent;
            
            try
            {
                // Any exception in this block falls through to the empty catch, so the dialog
                // still opens. That includes a missing property, a failed connection, or a
                // CommandsList without an UnenrollComandViewModel, which leaves cmd null.
                if (SelectedObject != null && SelectedObject["Name"]!=null)
                {
                    dataContext.MachineAddress = SelectedObject["Name"].StringValue;
                    var options = new ConnectionOptions();
                    options.Impersonation = ImpersonationLevel.Impersonate;
                    var siteScope = new
                    ManagementScope(
                        $@"\\{System.Net.Dns.GetHostName().ToUpper()}\ROOT\SMS\site_{SelectedObject["SiteCode"].StringValue}", options);
                    siteScope.Connect();
                    // A ResourceID that is not a whole number throws here, before the WQL text is
                    // built.
                    var resourceId = long.Parse(SelectedObject["ResourceID"].StringValue);
                    var query = new ObjectQuery($"Select * from SMS_G_System_Intel_Intel_Authenticate_Users_1_0 where ResourceID= {resourceId}");

                    using (ManagementObjectSearcher searcher = new
                    ManagementObjectSearcher(siteScope, query))
                    using (var queryCollection = searcher.Get())
                    {
                        var cmd = (UnenrollComandViewModel)dataContext.CommandsList.FirstOrDefault(x => x is UnenrollComandViewModel);
                        // Clearing first leaves only this device's users. Each returned instance
                        // adds one entry, and a null User becomes an empty string through
                        // interpolation.
                        cmd.Users.Clear();
                        foreach (ManagementObject mo in queryCollection)
                        {
                            cmd.Users.Add($"{mo["User"]}");
                        }
                    }
                }
            }
            catch { }
            // This runs even if the lookup failed, in which case MachineAddress may still be
            // unset.
            Text=dataContext.Title = $"Reset User Factor for {dataContext.MachineAddress}";

            mainViewControl1.DataContext = dataContext;
            // The WPF view needs a BitmapSource, so the form's icon is converted through a GDI
            // bitmap handle, which is deleted once copied.
            using (Bitmap bitmap = this.Icon.ToBitmap())
            {
                IntPtr hBitmap = bitmap.GetHbitmap();
                dataContext.Icon = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap
                (hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                DeleteObject(hBitmap);
            }
        }

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Raised by the view model when the view asks to close.
        /// </summary>
        private void DataContext_CloseEvent()
        {
            this.Close();
        }

        /// <summary>
        /// Releases the designer's component container before the base dialog disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
