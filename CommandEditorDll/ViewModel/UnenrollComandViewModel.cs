/*
 * View model for the reset-factor (unenroll) command, reading and writing the UnEnrollCommand
 * inside the shared request. Two user fields work together: UserName is the text typed by the user
 * and is held only here, while SelectedUser is written into the shared User object that the
 * command and header serialize. The Validate command moves a typed name into the Users list and
 * the selection, then resolves its SID; ValidateInput runs the same step before sending and throws
 * if the user or factor is missing.
 */
using CommandEditorDll.Model;
using IntelPolicyUICommons.Commands;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using SysTask = System.Threading.Tasks.Task;
using System.Windows.Input;
using IntelPolicyUICommons;
using Properties = CommandEditorDll.Properties;

namespace CommandEditorDll.ViewModel
{
    public class UnenrollComandViewModel : CommandViewModel
    {
        private const string COMMAND_NAME = "UnEnroll";
        /// <summary>
        /// Reads and writes the Factor on the installed command; the cast relies on the installed
        /// CommandData being an UnEnrollCommand.
        /// </summary>
        public FactorModel FactorDeclarationViewModel
        {
            get
            {
                return ((UnEnrollCommand)command).Factor;
            }
            set
            {
                ((UnEnrollCommand)command).Factor = value;
                OnPropertyChanged("FactorDeclarationViewModel");
            }
        }
        /// <summary>
        /// Builds a new collection from the cached factor instances on each read.
        /// </summary>
        public ObservableCollection<FactorModel> FactorList
        {
            get
            {
                return new ObservableCollection<FactorModel>(UnEnrollCommand.SupportedFactors);
            }
        }
        private string userName;
        /// <summary>
        /// Typed text only; it reaches the model when Validate copies it into SelectedUser.
        /// </summary>
        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
                OnPropertyChanged("UserName");
            }
        }
        public string SelectedUser
        {
            get
            {
                return ((UnEnrollCommand)command).UserName.UserName;
            }
            // Writes into the User object shared with the header, so the next SID lookup uses this
            // name; IsValidUser keeps its previous value until Validate runs again.
            set
            {
                ((UnEnrollCommand)command).UserName.UserName = value;
                OnPropertyChanged("SelectedUser", "UserName", "IsValidUser", "DisplayUserValidity");
            }
        }
        private ObservableCollection<string> users = null;
        public ObservableCollection<string> Users
        {
            get
            {
                return users;
            }
            private set
            {
                users = value;
                OnPropertyChanged("Users");
            }
        }
        public bool? IsValidUser
        {
            get
            {
                return ((UnEnrollCommand)command).UserName.IsValidUser;
            }
        }
        public bool DisplayUserValidity
        {
            get
            {
                return IsValidUser != null;
            }
        }

        /// <summary>
        /// Example: typing "user1" and running this adds "user1" to Users, selects it and resolves
        /// its SID; if "user1" is already listed, the selection is left as is and the currently
        /// selected name is validated.
        /// </summary>
        public ICommand Validate
        {
            get
            {
                return new RelayCommand((x) =>
                {
                    if (!string.IsNullOrEmpty(UserName) && !Users.Contains(UserName))
                    {
                        Users.Add(UserName);
                        SelectedUser = UserName;
                    }
                    ((UnEnrollCommand)command).UserName.Validate();
                    // User raises no change notifications of its own, so the validity fields are
                    // announced here.
                    this.OnPropertyChanged("UserName", "IsValidUser", "DisplayUserValidity");
                }
                );
            }
        }
        public override string CommandDisplayName
        {
            get
            {
                return "Reset factor";
            }
        }
        public override Model.AdministrationCommand.CommandType CommandType
        {
            get
            {
                return AdministrationCommand.CommandType.Unenroll;
            }
        }
        public override bool CanProcessCommand
        {
            get
            {
                // Either a selected or a typed name is enough to allow sending, since
                // ValidateInput moves a typed name into the model first; a factor is required in
                // both cases.
                return (!string.IsNullOrWhiteSpace(SelectedUser) || !string.IsNullOrWhiteSpace(UserName)) && FactorDeclarationViewModel != null;
            }
        }
        public override string this[string columnName]
        {
            get
            {
                string error = string.Empty;
                // Keys are binding paths. Only "UserName" and "FactorDeclarationViewModel" have rules;
                // any other key gets an empty string, meaning no error.
                if (columnName == "UserName")
                {
                    // A name that has not been validated yet (null) is reported the same way as
                    // one that failed the lookup.
                    if (IsValidUser == null || !IsValidUser.Value)
                    {
                        error = Properties.Resource.Error_InvalidUserName;
                    }
                }
                else if (columnName == "FactorDeclarationViewModel")
                {
                    if (FactorDeclarationViewModel == null)
                    {
                        error = Properties.Resource.Error_InvalidFactorDeclarationName;
                    }
                }
                return error;
            }
        }
        public UnenrollComandViewModel(AdministrationRequest commandModel):base(commandModel)
        {
            Users = new ObservableCollection<string>();
        }
        
        /// <summary>
        /// Called by MainViewModel's SendCommand, which shows the resource message of any exception
        /// thrown here. The user check comes first, so with both missing only the user error is
        /// raised.
        /// </summary>
        public override void ValidateInput()
        {
            Validate.Execute(null);
            if ((IsValidUser == null || !IsValidUser.Value))
            {
                throw new Exception(Properties.Resource.Error_InvalidUserName);
            }
            else if(FactorDeclarationViewModel == null)
            {
                throw new Exception(Properties.Resource.Error_InvalidFactorDeclarationName);
            }
        }
        /// <summary>
        /// Announces every bound field at once after MainViewModel installs this command.
        /// </summary>
        internal override void TriggerOnPropertyChanged()
        {
            this.OnPropertyChanged(new string[] { "FactorDeclarationViewModel", "UserName", "IsValidUser", "DisplayUserValidity" });
        }
    }
}
