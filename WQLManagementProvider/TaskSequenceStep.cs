/*
 * Defines the command-line steps that task sequences are built from. Each static step names the
 * command to run, the package it takes files from, whether it is enabled and which exit codes
 * count as success. SuccessCodes renders those codes as one space-separated string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WQLManagementProvider
{
    public class TaskSequenceStep
    {
        /// <summary>
        /// Values are fixed explicitly from 0 to 7, so reordering the members does not change a
        /// value's number.
        /// </summary>
        enum StepType
        {
            RunCommandLine = 0,
            RunPowerShellScript = 1,
            SetDynamicVariable = 2,
            JoinDomainOrWorkgroup = 3,
            ConnectToNetworkFolder = 4,
            RestartComputer = 5,
            SetTaskSequenceVariable = 6,
            CheckReadiness = 7
        }

        /// <summary>
        /// Accepts exit code 0 and the thirteen powers of two from 1 to 4096, which SuccessCodes
        /// renders as "0 1 2 4 8 ... 4096". Only the listed values count, so an exit code of 3 is
        /// not among them.
        /// </summary>
        public static readonly TaskSequenceStep RUN_DISCOVER_STEP = new TaskSequenceStep
        {
            Type = StepType.RunCommandLine,
            Display = new DisplayData
            {
                Name = "Discover Step",
                Description = ""
            },
            BatchFilePath = "\"Authenticate_Check.exe\" \"/SCCM\"",
            WorkingDirectory = "",
            Enabled = true,
            Package = PackageData.DISCOVER_PACKAGE,
            TSSuccessCodes = new List<long>
            {
                0,
                1,
                2,
                4,
                8,
                16,
                32,
                64,
                128,
                256,
                512,
                1024,
                2048,
                4096
            }
        };

        /// <summary>
        /// Also uses the discover package, and only exit code 0 counts as success.
        /// </summary>
        public static readonly TaskSequenceStep RUN_HW_INV_STEP = new TaskSequenceStep
        {
            Type = StepType.RunCommandLine,
            Display = new DisplayData
            {
                Name = "Hardware Inventory Step",
                Description = ""
            },
            BatchFilePath = "\"RunHWInv.bat\"",
            WorkingDirectory = "",
            Enabled = true,
            Package = PackageData.DISCOVER_PACKAGE,
            TSSuccessCodes = new List<long>
            {
                0
            }
        };

        /// <summary>
        /// Two codes are accepted, so SuccessCodes yields "0 3010".
        /// </summary>
        public static readonly TaskSequenceStep RUN_INSTALL_STEP = new TaskSequenceStep
        {
            Type = StepType.RunCommandLine,
            Display = new DisplayData
            {
                Name = "Install Step",
                Description = ""
            },
            BatchFilePath = "\"powershell.exe\" -ExecutionPolicy Bypass -File \".\\RunInstaller.ps1\"",
            WorkingDirectory = "",
            Enabled = true,
            Package = PackageData.INSTALL_PACKAGE,
            TSSuccessCodes = new List<long>
            {
                0,
                3010
            }
        };

        /// <summary>
        /// The script path and its Policy.xml argument are both relative, and the step's package is
        /// POLICY_PACKAGE.
        /// </summary>
        public static readonly TaskSequenceStep RUN_ENFORCE_POLICY_STEP = new TaskSequenceStep
        {
            Type = StepType.RunCommandLine,
            Display = new DisplayData
            {
                Name = "Enforce Step",
                Description = ""
            },
            BatchFilePath = "\"powershell.exe\" -ExecutionPolicy Bypass -File \".\\EnforcePolicy.ps1\" \".\\Policy.xml\"",
            WorkingDirectory = "",
            Enabled = true,
            Package = PackageData.POLICY_PACKAGE,
            TSSuccessCodes = new List<long>
            {
                0
            }
        };

        /// <summary>
        /// Runs its script from INSTALL_PACKAGE, the same package the install step uses.
        /// </summary>
        public static readonly TaskSequenceStep RUN_UNINSTALL_STEP = new TaskSequenceStep
        {
            Type = StepType.RunCommandLine,
            Display = new DisplayData
            {
                Name = "Uninstall Step",
                Description = ""
            },
            BatchFilePath = "\"powershell.exe\" -ExecutionPolicy Bypass -File \".\\Uninstall.ps1\"",
            WorkingDirectory = "",
            Enabled = true,
            Package = PackageData.INSTALL_PACKAGE,
            TSSuccessCodes = new List<long>
            {
                0
            }
        };

        /// <summary>
        /// Uses POLICY_PACKAGE, the same package as the enforce step.
        /// </summary>
        public static readonly TaskSequenceStep RUN_RESET_POLICY_STEP = new TaskSequenceStep
        {
            Type = StepType.RunCommandLine,
            Display = new DisplayData
            {
                Name = "Reset Step",
                Description = ""
            },
            BatchFilePath = "\"powershell.exe\" -ExecutionPolicy Bypass -File \".\\ResetIA.ps1\"",
            WorkingDirectory = "",
            Enabled = true,
            Package= PackageData.POLICY_PACKAGE,
            TSSuccessCodes = new List<long>
            {
                0
            }
        };

        /// <summary>
        /// Private and never read; all steps use RunCommandLine.
        /// </summary>
        private StepType Type
        {
            set;
            get;
        }
        /// <summary>
        /// Holds a whole command line, program plus arguments, each quoted where the definitions
        /// above quote it, not just a file path.
        /// </summary>
        public string BatchFilePath
        {
            set;
            get;
        }
        public DisplayData Display
        {
            set;
            get;
        }
        /// <summary>
        /// A reference to one of the shared PackageData objects, not a copy.
        /// </summary>
        public PackageData Package
        {
            set;
            get;
        }
        public string WorkingDirectory
        {
            set;
            get;
        }

        /// <summary>
        /// Set to true by every step above.
        /// </summary>
        public bool Enabled
        {
            set;
            get;
        }
        /// <summary>
        /// Left false in every step, so a failing step stops the sequence.
        /// </summary>
        public bool ContinueOnError
        {
            set;
            get;
        }

        /// <summary>
        /// Each initializer builds its own List, so no two steps share one list instance.
        /// </summary>
        public List<long> TSSuccessCodes
        {
            set;
            get;
        }

        public string SuccessCodes
        {
            get
            {
                // A null list means only 0 counts; an empty list is not null and yields an empty
                // string instead.
                if (TSSuccessCodes == null)
                {
                    return "0";
                }

                // Joins the codes in list order with single spaces and no trailing separator, for
                // example {0, 1, 2} gives "0 1 2".
                return string.Join(" ", TSSuccessCodes.ToArray());
            }
        }
    }
}
