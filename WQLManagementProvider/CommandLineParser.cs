/*
 * Turns the argument array into a command and a folder path, accepting exactly two forms: /Remove
 * alone, or /Create /Path followed by a path. Keywords compare case-insensitively, and any other
 * input leaves isValidCommand false.
 */
using System;

namespace WQLManagementProvider
{
    public class CommandLineParser
    {
        internal enum CommandType
        {
            Create,
            Remove
        }
        internal CommandType Command
        {
            get;
            private set;
        }
        internal string FolderPath
        {
            get;
            private set;
        }
        internal bool isValidCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Lines go through Logger.WriteLine, which formats them, so the literal braces in the
        /// syntax line are written doubled and print as single braces.
        /// </summary>
        internal void Usage()
        {
            var logger = Logger.Instance();

            logger.WriteLine("Syntax: WQLManagementProvider.exe [/Command] {{[/Argument]}}");
            logger.WriteLine();

            logger.WriteLine("Commands:");
            logger.WriteLine();
            logger.WriteLine("\t/Create: Create all component needed for intgration with microsoft* SCCM");
            logger.WriteLine();
            logger.WriteLine("\t/Remove: Delete all component from microsoft* SCCM created by this tool");
            logger.WriteLine();
            logger.WriteLine("\t/?: Shows this help");
            logger.WriteLine();

            logger.WriteLine("Arguments:");
            logger.WriteLine();
            logger.WriteLine("\t/Path [Packages path] : Link all the packages created to the given path");
            logger.WriteLine();
        }

        public CommandLineParser(string[] args)
        {
            // These defaults stand even for invalid input, so Command reads Create then, and
            // callers must check isValidCommand first.
            Command = CommandType.Create;
            FolderPath = "";
            if (args.Length == 1 && args[0].ToLower() == "/Remove".ToLower())
            {
                Command = CommandType.Remove;
                isValidCommand = true;
            }
            else if (args.Length == 3 &&
                     args[0].ToLower() == "/Create".ToLower() &&
                     args[1].ToLower() == "/Path".ToLower())
            {
                Command = CommandType.Create;
                // Trim strips these characters from both ends only, so an argument of "Pkgs *"
                // with its quotes becomes Pkgs.
                Char[] charsToTrim = { '*', ' ', '\'', '"' };
                FolderPath = args[2].Trim(charsToTrim);
                isValidCommand = true;
            }
        }
    }
}
