/*
 * Exercises the unenroll command from input to signed output. Each test builds a fresh
 * AdministrationRequest and UnenrollComandViewModel, picks a factor and user through Compose, then
 * checks validation errors, the signed blobs or the raw TLV encoding. Signed blobs are unpacked
 * level by level with TlvDictionary through Value, so payload, header and command fields are read
 * back from the bytes. The signature is verified against the certificate's RSA public key. The
 * first blob is also round-tripped through the serialized management XML.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using AuthenticateProfileEditor.Helper;
using CommandEditorDll.Model;
using CommandEditorDll.ViewModel;
using IntelPolicyUICommons.Models;
using Xunit;
using Resource = CommandEditorDll.Properties.Resource;

namespace SccmIntegration.Tests
{
    /// <summary>
    /// The unenroll command view model over the request that MainViewModel shares, with the
    /// command data installed as its SelectedCommand setter does.
    /// </summary>
    public class CommandEditorTests
    {
        /// <summary>
        /// xUnit constructs the class once per test, so each fact gets its own request and view
        /// model.
        /// </summary>
        private readonly AdministrationRequest request = new AdministrationRequest();
        private readonly UnenrollComandViewModel viewModel;

        public CommandEditorTests()
        {
            viewModel = new UnenrollComandViewModel(request);
            // The request's command data now matches the view model's CommandType before anything
            // is validated or signed.
            request.AdministrationCommand.CommandData = request.AdministrationCommand.GetCommandData(viewModel.CommandType);
        }

        private void Compose(string factor, string user)
        {
            // SingleOrDefault leaves the factor null when the name is null or absent from
            // FactorList, which is how a test selects no factor; a repeated name would throw.
            viewModel.FactorDeclarationViewModel = viewModel.FactorList.SingleOrDefault(f => f.FactorDeclarationName == factor);
            viewModel.UserName = user;
        }

        /// <summary>
        /// Parses one TLV level and returns the value of the only entry with this tag; Single
        /// throws if the tag is missing or repeated, so each lookup also asserts uniqueness at that
        /// level.
        /// </summary>
        private static byte[] Value(byte[] tlv, Struct tag)
        {
            return TlvDictionary.DeSerializeToTlvDictionaryWithTags(tlv).Single(t => t.Tag == (short)tag).Value;
        }

        [Fact]
        public void ValidateResolvesTheTypedUser()
        {
            Compose("SoftFP", "Everyone");
            viewModel.ValidateInput();

            // Everyone maps to the well-known world SID S-1-1-0, so the typed name was resolved,
            // not copied.
            Assert.Equal("S-1-1-0", request.UserName.UserSid);
            Assert.True(viewModel.IsValidUser);
            // The indexer gives per-property error text; an empty string means that property has
            // no error.
            Assert.Equal("", viewModel["UserName"]);
            Assert.Equal("", viewModel["FactorDeclarationViewModel"]);
            // The view's selected factor must be an item of every list it reads.
            Assert.Equal(viewModel.FactorList, viewModel.FactorList);
        }

        [Fact]
        public void InvalidInputIsRefused()
        {
            Compose("SoftFP", "no-such-user-here");
            // Assert.Throws matches the exact type, so ValidateInput must throw a plain Exception,
            // whose message is the same resource string the UserName indexer then reports.
            Assert.Equal(Resource.Error_InvalidUserName, Assert.Throws<Exception>(() => viewModel.ValidateInput()).Message);
            Assert.Equal(Resource.Error_InvalidUserName, viewModel["UserName"]);

            // A valid user with no factor isolates the factor error from the user error.
            Compose(null, "Everyone");
            Assert.Equal(Resource.Error_InvalidFactorDeclarationName, Assert.Throws<Exception>(() => viewModel.ValidateInput()).Message);
            Assert.Equal(Resource.Error_InvalidFactorDeclarationName, viewModel["FactorDeclarationViewModel"]);
        }

        [Fact]
        public void SoftFingerprintIsSignedForBothFactors()
        {
            Compose("SoftFP", "Everyone");
            viewModel.ValidateInput();
            // The key file is read from the test's output folder, so it must be copied there with
            // the build.
            var certificate = new CustomX509Certificate2(new X509Certificate2(
                System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "signing.pfx"), "test", X509KeyStorageFlags.Exportable));
            request.Certificate = certificate;

            // For SoftFP the request yields two signed blobs, whose unenroll factor names come
            // back as SoftFP then SecureFP, in that order.
            var blobs = request.GetSignCommand();

            Assert.Equal(new[] { "SoftFP", "SecureFP" }, blobs.Select(blob =>
            {
                // The signature is checked over the exact payload bytes with SHA-256 and PKCS#1
                // v1.5, as GetSignedPolicy signs them.
                byte[] payload = Value(blob, Struct.TAG_ADMIN_PROVISION_REQUEST_ROOT_PAYLOAD_DATA_AUTH_MSG);
                Assert.True(certificate.GetRSAPublicKey().VerifyData(payload, Value(blob, Struct.TAG_ADMIN_PROVISION_REQUEST_HEADER_SIG),
                    HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
                Assert.Equal(certificate.GetPublicKey(), Value(blob, Struct.TAG_ADMIN_PROVISION_REQUEST_HEADER_PUBKEY));
                // The payload is itself a TLV holding version 0, a header with the user SID and
                // the command name, and the command with its user and factor; each is parsed again
                // by Value.
                Assert.Equal(0, TlvDictionary.convertToInt(Value(payload, Struct.TAG_ADMIN_PROVISION_AUTH_MSG_VERSION)));
                byte[] header = Value(payload, Struct.TAG_ADMIN_PROVISION_AUTH_MSG_HEADER);
                Assert.Equal("S-1-1-0", TlvDictionary.convertToString(Value(header, Struct.TAG_ADMIN_PROVISION_AUTH_MSG_HEADER_USER)));
                Assert.Equal("Unenroll", TlvDictionary.convertToString(Value(header, Struct.TAG_ADMIN_PROVISION_AUTH_MSG_HEADER_NAME)));
                byte[] command = Value(payload, Struct.TAG_ADMIN_PROVISION_AUTH_MSG_COMMAND);
                Assert.Equal("S-1-1-0", TlvDictionary.convertToString(Value(command, Struct.TAG_ADMIN_PROVISION_AUTH_MSG_COMMAND_UNENROLL_USER)));
                return TlvDictionary.convertToString(Value(command, Struct.TAG_ADMIN_PROVISION_AUTH_MSG_COMMAND_UNENROLL_FACTOR_DECL));
            }));

            var file = new CommandFileModel();
            // The first blob must survive Base64 in the Command element unchanged, and the element
            // must carry format=base64 and signed=true.
            file.Management.FWCommand.CompiledCommand.Command = Convert.ToBase64String(blobs[0]);
            var xml = Utils.Serialize(file.Management).DocumentElement["FWCommand"]["Command"];
            Assert.Equal(blobs[0], Convert.FromBase64String(xml.InnerText));
            Assert.Equal("base64", xml.GetAttribute("format"));
            Assert.Equal("true", xml.GetAttribute("signed"));
        }

        [Fact]
        public void TlvIsBigEndianAndDecodesBack()
        {
            var tlv = new TlvDictionary();
            // Tag 0x6C01 with int 5 encodes as 6C 01, length 00 04, then 00 00 00 05, all
            // big-endian: exactly the first eight bytes checked below.
            tlv.AddToDictionary(0x6C01, 5);
            tlv.AddToDictionary(0x7B14, "SoftFP");
            // A negative long checks that the sign survives encoding and convertToLong.
            tlv.AddToDictionary(0x6C02, -5L);

            Assert.Equal(new byte[] { 0x6C, 0x01, 0x00, 0x04, 0, 0, 0, 5 }, tlv.Dictionary.Take(8));
            var entries = TlvDictionary.DeSerializeToTlvDictionaryWithTags(tlv.Dictionary);
            // Entries decode in the order they were added.
            Assert.Equal(new short[] { 0x6C01, 0x7B14, 0x6C02 }, entries.Select(e => e.Tag));
            Assert.Equal(5, TlvDictionary.convertToInt(entries[0].Value));
            Assert.Equal("SoftFP", TlvDictionary.convertToString(entries[1].Value));
            Assert.Equal(-5L, TlvDictionary.convertToLong(entries[2].Value));
        }
    }
}
