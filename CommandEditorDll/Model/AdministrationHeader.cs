/*
 * Carries the header fields of an administration message and encodes them as a single TLV record.
 * The two time limits, the user, the command name and the command version are always written,
 * while the platform code and authentication blob are added only when set. AdministrationCommand
 * copies the command name in when a command is chosen and calls ToTLV once per command record,
 * taking the first element of the returned list.
 */
using AuthenticateProfileEditor.Helper;
using IntelPolicyUICommons.Models;
using System.Collections.Generic;

namespace CommandEditorDll.Model
{
    public class AdministrationHeader : ITLVSerializer
    {
        /// <summary>
        /// Written as an int under the max-time tag; defaults to 0 until assigned, as do
        /// MinDateAndTime and CommandVer.
        /// </summary>
        private int maxDateAndTime;
        public int MaxDateAndTime
        {
            get
            {
                return maxDateAndTime;
            }
            set
            {
                maxDateAndTime = value;
            }
        }
        private int minDateAndTime;
        public int MinDateAndTime
        {
            get
            {
                return minDateAndTime;
            }
            set
            {
                minDateAndTime = value;
            }
        }
        private byte[] platformCode;
        public byte[] PlatformCode
        {
            get
            {
                return platformCode;
            }
            set
            {
                platformCode = value;
            }
        }
        /// <summary>
        /// In the request built by AdministrationRequest this is the same User object the
        /// UnEnrollCommand holds, so the SID filled in by User.Validate is the one serialized here.
        /// </summary>
        private User username;
        public User UserName
        {
            get
            {
                return username;
            }
            set
            {
                username = value;
            }
        }
        private byte[] authenticationBlob;
        public byte[] AuthenticationBlob
        {
            get
            {
                return authenticationBlob;
            }
            set
            {
                authenticationBlob = value;
            }
        }
        private string commandName;
        public string CommandName
        {
            get
            {
                return commandName;
            }
            set
            {
                commandName = value;
            }
        }
        private int commandVer;
        public int CommandVer
        {
            get
            {
                return commandVer;
            }
            set
            {
                commandVer = value;
            }
        }

        public List<byte[]> ToTLV()
        {
            TlvDictionary dictionary = new TlvDictionary();
            dictionary.AddToDictionary((short)Struct.TAG_ADMIN_PROVISION_AUTH_MSG_HEADER_MAX_TIME, MaxDateAndTime);
            dictionary.AddToDictionary((short)Struct.TAG_ADMIN_PROVISION_AUTH_MSG_HEADER_MIN_TIME, MinDateAndTime);
            // Null byte arrays are left out of the record entirely.
            if (PlatformCode != null)
            {
                dictionary.AddToDictionary((short)Struct.TAG_ADMIN_PROVISION_AUTH_MSG_HEADER_PLATFORM_TAG, PlatformCode);
            }
            // Before the user has been validated UserSid is null and an empty string is written in
            // its place; a null User object would still throw here.
            dictionary.AddToDictionary((short)Struct.TAG_ADMIN_PROVISION_AUTH_MSG_HEADER_USER, (UserName.UserSid ?? ""));
            if (AuthenticationBlob != null)
            {
                dictionary.AddToDictionary((short)Struct.TAG_ADMIN_PROVISION_AUTH_MSG_HEADER_AUTH_BLOB, AuthenticationBlob);
            }
            // Filled by AdministrationCommand's CommandData setter; for the unenroll command it is
            // "Unenroll".
            dictionary.AddToDictionary((short)Struct.TAG_ADMIN_PROVISION_AUTH_MSG_HEADER_NAME, CommandName);
            dictionary.AddToDictionary((short)Struct.TAG_ADMIN_PROVISION_AUTH_MSG_HEADER_NAME_VERSION, CommandVer);
            // Only one record, returned in a list to match the ITLVSerializer signature.
            return new List<byte[]> { dictionary.Dictionary };
        }
    }
}
