/*
 * Holds the administration message for one chosen command (a version, a header and the command
 * payload) and encodes it as one TLV message per record the command produces. The constructor
 * builds the header and a table of available commands around the same User object, so a name or
 * SID set through the command is the one the header serializes. A command must be fetched with
 * GetCommandData and assigned to CommandData before ToTLV runs; that assignment also copies the
 * command's name into the header.
 */
using AuthenticateProfileEditor.Helper;
using IntelPolicyUICommons.Models;
using System;
using System.Collections.Generic;

namespace CommandEditorDll.Model
{
    public class AdministrationCommand : ITLVSerializer
    {
        public enum CommandType
        {
            Unenroll
        }
        /// <summary>
        /// Defaults to 0 until assigned; ToTLV writes it into every message.
        /// </summary>
        private int administrationVer;
        public int AdministrationVer
        {
            get
            {
                return administrationVer;
            }
            set
            {
                administrationVer = value;
            }
        }
        private AdministrationHeader header;
        public AdministrationHeader Header
        {
            get
            {
                return header;
            }
            set
            {
                header = value;
            }
        }
        private Command command;
        public Command CommandData
        {
            get
            {
                return command;
            }
            set
            {
                command = value;
                // Header is created in the constructor, so it is present here; assigning a null
                // command throws a NullReferenceException on this line.
                Header.CommandName = value.CommandName;
            }
        }
        /// <summary>
        /// Filled once in the constructor with the single Unenroll entry; each lookup returns that
        /// same instance, so values set on it remain if it is selected again.
        /// </summary>
        Dictionary<CommandType, Command> availableCommand;
        public Command GetCommandData(CommandType command)
        {
            if (availableCommand.ContainsKey(command))
            {
                return availableCommand[command];
            }
            throw new Exception("The specified command is not exist");
        }
        public AdministrationCommand(User userName)
        {
            Header = new AdministrationHeader
            {
                UserName = userName
            };
            availableCommand = new Dictionary<CommandType, Command>
            {
                {CommandType.Unenroll,new UnEnrollCommand
                    {
                        UserName=userName
                    }
                }
            };
        }

        /// <summary>
        /// Wraps each command record in its own message. An UnEnrollCommand with an ambiguous
        /// factor yields two records, so this returns two messages that share the version and
        /// header and differ only in the command part. Header.ToTLV returns a one-element list,
        /// hence the [0].
        /// </summary>
        public List<byte[]> ToTLV()
        {
            List<byte[]> result = new List<byte[]>();
            foreach (var item in CommandData.ToTLV())
            {
                TlvDictionary requestDictionary = new TlvDictionary();
                requestDictionary.AddToDictionary((short)Struct.TAG_ADMIN_PROVISION_AUTH_MSG_VERSION, AdministrationVer);
                requestDictionary.AddToDictionary((short)Struct.TAG_ADMIN_PROVISION_AUTH_MSG_HEADER, Header.ToTLV()[0]);
                requestDictionary.AddToDictionary((short)Struct.TAG_ADMIN_PROVISION_AUTH_MSG_COMMAND, item);
                result.Add(requestDictionary.Dictionary);
            }
            return result;
        }
    }
}
