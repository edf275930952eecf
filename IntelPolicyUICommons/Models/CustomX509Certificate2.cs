using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace IntelPolicyUICommons.Models
{
    /// <summary>
    /// A signing certificate as the certificate list and the main view show it.
    /// </summary>
    public class CustomX509Certificate2 : X509Certificate2
    {
        public CustomX509Certificate2(X509Certificate2 certificate) : base(certificate)
        {
        }

        /// <summary>
        /// The subject's common name, else the whole subject.
        /// </summary>
        public string SubjectDisplay
        {
            get
            {
                string commonName = SubjectName.Decode(X500DistinguishedNameFlags.UseNewLines).Split('\n')
                    .Select(part => part.Trim()).FirstOrDefault(part => part.StartsWith("CN="));
                return commonName != null ? commonName.Substring(3) : Subject;
            }
        }

        /// <summary>
        /// It can sign (it has a private key) and now is within its validity dates.
        /// </summary>
        public bool IsValid
        {
            get { return HasPrivateKey && NotBefore <= DateTime.Now && DateTime.Now <= NotAfter; }
        }
    }
}
