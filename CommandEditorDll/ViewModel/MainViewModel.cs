/*
 * Drives the editor window: it owns the AdministrationRequest, offers the command view models,
 * lets the user pick a signing certificate and sends the signed command to a remote machine over
 * WMI. The constructor creates the request, builds the command list around it and selects the
 * first entry, which installs that command's data. SendCommand validates the selected command,
 * signs every message the request produces, wraps each in the Management XML envelope and calls
 * DoAdministration once per message; a successful send raises CloseEvent.
 */
using IntelPolicyUICommons;
using System;
using System.Collections.ObjectModel;
using System.Management;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Input;
using System.Windows.Media;
using IntelPolicyUICommons.Commands;
using IntelPolicyUICommons.Controls;
using IntelPolicyUICommons.Models;
using CommandEditorDll.Model;
using Properties = CommandEditorDll.Properties;
using AuthenticateProfileEditor.Helper;

namespace CommandEditorDll.ViewModel
{
    public class MainViewModel : BaseViewModel
    {
        public delegate void ByCloseEventHandler();
        public event ByCloseEventHandler CloseEvent;
        /// <summary>
        /// Single request object shared with every command view model; the certificate and machine
        /// properties read and write straight into it.
        /// </summary>
        private AdministrationRequest commandModel = null;
        #region propety
        public CustomX509Certificate2 SelectedCertificate
        {
            get { return commandModel.Certificate; }
            // Only SelectCertificateCommand assigns it. The name and validity properties are
            // derived from it, so all three are announced together.
            private set
            {
                commandModel.Certificate = value;
                OnPropertyChanged("SelectedCertificate", "SelectedCertificateName", "IsCertificateValid");
            }
        }

        public string MachineAddress
        {
            get { return commandModel.MachineName; }
            set
            {
                commandModel.MachineName = value;
                OnPropertyChanged("MachineAddress");

            }
        }

        private CommandViewModel selectedCommand;
        public string Title { get; set; }

        public System.Windows.Media.ImageSource Icon { get; set; }

        /// <summary>
        /// Falls back to SubjectDisplay when the friendly name is null or empty, and gives an empty
        /// string when no certificate is chosen.
        /// </summary>
        public string SelectedCertificateName
        {
            get
            {
                if (SelectedCertificate != null)
                {
                    if (string.IsNullOrEmpty(SelectedCertificate.FriendlyName))
                    {
                        return SelectedCertificate.SubjectDisplay;
                    }
                    return SelectedCertificate.FriendlyName;
                }
                return string.Empty;
            }
        }

        public bool IsCertificateValid
        {
            get { return SelectedCertificate != null && SelectedCertificate.IsValid; }
        }


        public CommandViewModel SelectedCommand
        {
            get
            {
                return selectedCommand;
            }
            // Assigning null throws on the next statement, since selectedCommand.CommandType is
            // read there.
            set
            {
                selectedCommand = value;
                // Setting CommandData also copies the command name into the request header, so the
                // header always names the selected command. It is installed before the bound
                // fields are told to reread it.
                commandModel.AdministrationCommand.CommandData = commandModel.AdministrationCommand.GetCommandData(selectedCommand.CommandType);
                OnPropertyChanged("SelectedCommand", "DisplayParamSection");
                selectedCommand.TriggerOnPropertyChanged();
            }
        }

        public bool DisplayParamSection
        {
            get { return SelectedCommand != null; }
        }

        public ObservableCollection<CommandViewModel> commandsList;
        public ObservableCollection<CommandViewModel> CommandsList
        {
            get { return commandsList; }
            set
            {
                commandsList = value;
                OnPropertyChanged("CommandsList");
            }
        }
        #endregion

        #region command

        public ICommand SelectCertificateCommand
        {
            get
            {
                // A new RelayCommand is created on each read; the certificate is replaced only
                // when the dialog returns true, so cancelling keeps the previous choice.
                return new RelayCommand((x) =>
                {
                    var tool = new CertificatesConsoleView();
                    tool.Icon = Icon;
                    var result = tool.ShowDialog();
                    if (result.HasValue && result.Value)
                    {
                        this.SelectedCertificate = tool.SelectedCertificate;
                    }
                }
                );
            }
        }



        public ICommand SendCommand
        {
            get
            {
                return new RelayCommand((x) =>
                {
                    // Validation runs first; any exception it throws is shown as an
                    // invalid-command message and nothing is sent.
                    try
                    {
                        SelectedCommand.ValidateInput();
                    }
                    catch (Exception ex)
                    {
                        MessageBoxView.Error_SkipSetOwner(Title, Properties.Resource.FailedToSendCommand, string.Format(Properties.Resource.Error_InvalidCommand, SelectedCommand.CommandDisplayName, ex.Message));
                        return;
                    }
                    try
                    {
                        // One envelope is reused; its Command text is overwritten for each signed
                        // message before it is serialized.
                        CommandFileModel command = new CommandFileModel();
                        
                        // Becomes true as soon as any call returns 0 and stays true; msg holds the
                        // text of the latest failing call. Example: with two messages where the
                        // first fails and the second returns 0, the success message is shown.
                        bool result = false;
                        string msg = string.Empty;
                        foreach (var item in SelectedCommand.AdministrationCommandRequest.GetSignCommand())
                        {
                            // Each signed block is base64-encoded to match the format="base64"
                            // attribute the envelope carries.
                            command.Management.FWCommand.CompiledCommand.Command = System.Convert.ToBase64String(item);
                            var serCommand = Utils.Serialize(command.Management);
                            // For MachineAddress "host1" the path is
                            // \\host1\ROOT\IntelAuthenticate:Administration; the class and both
                            // parameter objects are disposed after each call.
                            using (ManagementClass miClass = new ManagementClass(new ManagementPath(String.Format("\\\\{0}\\ROOT\\IntelAuthenticate:Administration", MachineAddress))))
                            using (ManagementBaseObject inPara = miClass.GetMethodParameters("DoAdministration"))
                            {
                                // The method's "command" parameter receives the serialized
                                // Management node as an XML string.
                                inPara["command"] = serCommand.InnerXml;
                                // Invoke DoAdministration method.
                                using (ManagementBaseObject outPara = miClass.InvokeMethod("DoAdministration", inPara, null))
                                {
                                    // A zero ReturnValue counts as success; any other value is
                                    // reported together with the errorcode and error output
                                    // fields.
                                    UInt32 retVal = (UInt32)(outPara["ReturnValue"]);
                                    if (retVal == 0)
                                    {
                                        result = true;
                                    }
                                    else
                                    {
                                        msg = string.Format(Properties.Resource.DoAdministrationFailed
                                            , SelectedCommand.CommandDisplayName
                                            , retVal
                                            , outPara["errorcode"]
                                            , outPara["error"]);
                                    }
                                }
                            }
                        }
                        if (result)
                        {
                            msg = string.Format(Properties.Resource.DoAdministrationSucess, SelectedCommand.CommandDisplayName);
                            MessageBoxView.ShowMsgNoReply_SkipSetOwner(Title, Properties.Resource.SendCommandSuccess, msg);
                        }
                        else
                        {
                            MessageBoxView.Error_SkipSetOwner(Title, Properties.Resource.FailedToSendCommand, msg);
                        }
                        // The window is asked to close only after the success message, and only if
                        // a handler is attached.
                        if (result)
                        {
                            if (CloseEvent != null)
                            {
                                CloseEvent();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Connection, serialization or signing errors end the send here with the
                        // exception's text; messages after the failing one are not sent.
                        MessageBoxView.Error_SkipSetOwner(Title, Properties.Resource.FailedToSendCommand, ex.Message);
                    }

                },
                (c) =>
                {
                    // The command can run only while the selected command reports that its inputs
                    // are present.
                    return SelectedCommand.CanProcessCommand;
                });
            }
        }

        #endregion
        public MainViewModel()
        {
            // The request must exist before the list is built, because each command view model is
            // handed it.
            commandModel = new Model.AdministrationRequest();
            CommandsList = new ObservableCollection<CommandViewModel>()
            {
                new UnenrollComandViewModel(commandModel),
            };
            // Selecting through the property installs the unenroll command into the request, so
            // its view model sees its own command data from the start.
            SelectedCommand = CommandsList[0];
        }
    }
}
