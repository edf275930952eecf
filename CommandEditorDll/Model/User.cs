/*
 * Holds a Windows account name and resolves it to a SID string. IsValidUser is null until Validate
 * runs, then true when the name maps to an account or false when the lookup throws; on failure
 * UserSid keeps its earlier value.
 */
using System.Security.Principal;

namespace CommandEditorDll.Model
{
    public class User
    {
        private bool? isValidUser;
        public bool? IsValidUser
        {
            get
            {
                return isValidUser;
            }
            private set
            {
                isValidUser = value;
            }
        }

        private string userName;
        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                try
                {
                    userName = value;
                }
                catch { }
                
            }
        }
        private string userSid;
        public string UserSid
        {
            get
            {
                return userSid;
            }
            set
            {
                userSid = value;
            }
        }

        /// <summary>
        /// Looks up the name held in the UserName property; the NTAccount translation throws when
        /// that name is null, empty or does not map to an account.
        /// </summary>
        private SecurityIdentifier Validate(string userName)
        {
            return (SecurityIdentifier)new NTAccount(UserName).Translate(typeof(SecurityIdentifier));
        }

        public void Validate()
        {
            try
            {
                // Any exception from the lookup lands in the catch below and marks the user
                // invalid.
                var userSID = Validate(UserName);
                UserSid = userSID.ToString();
                IsValidUser = true;
            }catch
            {
                IsValidUser = false;
            }
        }
    }
}
