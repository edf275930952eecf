/*
 * Top-level request that owns the User, the AdministrationCommand built around it, the target
 * machine name and the signing certificate. Its constructor creates one User and hands it to the
 * AdministrationCommand, which passes the same object on to the header and the unenroll command.
 * GetSignCommand signs each message from AdministrationCommand.ToTLV with Certificate and returns
 * one signed block per message; ToTLV instead wraps each message together with Signature and
 * PublicKey fields.
 */
using IntelPolicyUICommons.Models;
using AuthenticateProfileEditor.Helper;
using System.Collections.Generic;

namespace CommandEditorDll.Model
{
    public class AdministrationRequest : ITLVSerializer
    {
        private byte[] signature;
        private byte[] publicKey;
        private User userName;
        private AdministrationCommand administrationCommand;
        private string machineName;
        /// <summary>
        /// Set by MainViewModel when a certificate is picked; read by GetSignCommand.
        /// </summary>
        public CustomX509Certificate2 Certificate { get; set; }
        public byte[] Signature
        {
            get
            {
                return signature;
            }
            set
            {
                signature = value;
            }
        }

        public byte[] PublicKey
        {
            get
            {
                return publicKey;
            }
            set
            {
                publicKey = value;
            }
        }

        /// <summary>
        /// Private setter: the User object is fixed at construction so every part of the command
        /// tree keeps referring to it; only its fields change.
        /// </summary>
        public User UserName
        {
            get
            {
                return userName;
            }
            private set
            {
                userName = value;
            }
        }

        public AdministrationCommand AdministrationCommand
        {
            get
            {
                return administrationCommand;
            }
            set
            {
                administrationCommand = value;
            }
        }

        /// <summary>
        /// MainViewModel builds the WMI path from this host name; ToTLV does not include it.
        /// </summary>
        public string MachineName
        {
            get
            {
                return machineName;
            }
            set
            {
                machineName = value;
            }
        }

        public AdministrationRequest()
        {
            UserName = new User();
            AdministrationCommand = new AdministrationCommand(UserName);
        }


        /// <summary>
        /// For an ambiguous factor this yields two entries, one per command record, each carrying
        /// the same Signature and PublicKey.
        /// </summary>
        public List<byte[]> ToTLV()
        {
            List<byte[]> result = new List<byte[]>();
            foreach (var item in this.AdministrationCommand.ToTLV())
            {
                TlvDictionary requestDictionary = new TlvDictionary();
                requestDictionary.AddToDictionary((short)Struct.TAG_ADMIN_PROVISION_REQUEST_HEADER_SIG, Signature);
                requestDictionary.AddToDictionary((short)Struct.TAG_ADMIN_PROVISION_REQUEST_HEADER_PUBKEY, PublicKey);
                requestDictionary.AddToDictionary((short)Struct.TAG_ADMIN_PROVISION_REQUEST_ROOT_PAYLOAD_DATA_AUTH_MSG, item);
                result.Add(requestDictionary.Dictionary);
            }
            return result;
        }

        /// <summary>
        /// Signs each message separately, so an ambiguous factor gives two signed blocks that
        /// MainViewModel sends in two calls.
        /// </summary>
        public List<byte[]> GetSignCommand()
        {
            List<byte[]> result = new List<byte[]>();
            foreach (var item in this.AdministrationCommand.ToTLV())
            {
                result.Add(IntelPolicyUICommons.Models.SignPolicy.GetSignedPolicy(item, Certificate));
            }
            return result;
        }
    }
}
