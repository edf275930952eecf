using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using IntelPolicyUICommons.Models;

namespace IntelPolicyUICommons.Controls
{
    /// <summary>
    /// Lists the current user's personal certificates that have a private key; OK closes with the
    /// selected one, Cancel (IsCancel) closes with DialogResult false.
    /// </summary>
    public partial class CertificatesConsoleView : Window
    {
        public CustomX509Certificate2 SelectedCertificate { get; private set; }

        public CertificatesConsoleView()
        {
            InitializeComponent();
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            certificates.ItemsSource = store.Certificates.Cast<X509Certificate2>()
                .Where(certificate => certificate.HasPrivateKey).Select(certificate => new CustomX509Certificate2(certificate)).ToList();
            store.Close();
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            if (certificates.SelectedItem == null)
            {
                return;
            }
            SelectedCertificate = (CustomX509Certificate2)certificates.SelectedItem;
            DialogResult = true;
        }
    }
}
