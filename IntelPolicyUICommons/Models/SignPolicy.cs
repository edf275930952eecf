using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace IntelPolicyUICommons.Models
{
    public static class SignPolicy
    {
        /// <summary>
        /// Signs data with the certificate's RSA private key (SHA-256, PKCS#1 v1.5) and returns the
        /// TLV of the request: the signature, the public key, then the data as the payload.
        /// </summary>
        public static byte[] GetSignedPolicy(byte[] data, CustomX509Certificate2 certificate)
        {
            byte[] signature = certificate.GetRSAPrivateKey().SignData(data, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            return Tlv(Struct.TAG_ADMIN_PROVISION_REQUEST_HEADER_SIG, signature)
                .Concat(Tlv(Struct.TAG_ADMIN_PROVISION_REQUEST_HEADER_PUBKEY, certificate.GetPublicKey()))
                .Concat(Tlv(Struct.TAG_ADMIN_PROVISION_REQUEST_ROOT_PAYLOAD_DATA_AUTH_MSG, data)).ToArray();
        }

        /// <summary>
        /// Tag and length are two bytes each, big-endian, as TlvDictionary writes them.
        /// </summary>
        private static byte[] Tlv(Struct tag, byte[] value)
        {
            return new[] { (byte)((int)tag >> 8), (byte)tag, (byte)(value.Length >> 8), (byte)value.Length }.Concat(value).ToArray();
        }
    }
}
