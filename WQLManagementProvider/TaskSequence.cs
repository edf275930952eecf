/*
 * Declares six task sequences, each with resource-based display text and an ordered list of shared
 * step objects. Every list ends with the discover step followed by the hardware inventory step, so
 * each sequence reruns discovery and inventory after its main action. The same step instances
 * appear in several lists, so changing a step's fields changes every sequence that holds it.
 */
using System.Collections.Generic;
using WQLManagementProvider.Properties;

namespace WQLManagementProvider
{
    public class TaskSequence
    {
        /// <summary>
        /// Deployed by DISCOVER_DEPLOYMENT to the collection it looks up by ID; it has only the two
        /// reporting steps.
        /// </summary>
        public static readonly TaskSequence DISCOVER_TS = new TaskSequence
        {
            Display = new DisplayDataAndID
            {
                Data = new DisplayData
                {
                    Name = Resource.DESCOVER_TS_NAME,
                    Description = Resource.DESCOVER_TS_DESCRIPTION,
                }
            },
            Steps = new List<TaskSequenceStep>()
            {
                TaskSequenceStep.RUN_DISCOVER_STEP,
                TaskSequenceStep.RUN_HW_INV_STEP
            }
        };

        /// <summary>
        /// Deployed by INSTALL_DEPLOYMENT to the READY_TO_INSTALL collection.
        /// </summary>
        public static readonly TaskSequence INSTALL_TS = new TaskSequence
        {
            Display = new DisplayDataAndID
            {
                Data = new DisplayData
                {
                    Name = Resource.INSTALL_TS_NAME,
                    Description = Resource.INSTALL_TS_DESCRIPTION,
                }
            },
            Steps = new List<TaskSequenceStep>()
            {
                TaskSequenceStep.RUN_INSTALL_STEP,
                TaskSequenceStep.RUN_DISCOVER_STEP,
                TaskSequenceStep.RUN_HW_INV_STEP
            }
        };

        /// <summary>
        /// Deployed by ENFORCE_DEPLOYMENT to the INSALLED_NO_POLICY collection.
        /// </summary>
        public static readonly TaskSequence ENFORCE_TS = new TaskSequence
        {
            Display = new DisplayDataAndID
            {
                Data = new DisplayData
                {
                    Name = Resource.ENFORCE_POLICY_TS_NAME,
                    Description = Resource.ENFORCE_POLICY_TS_DESCRIPTION,
                }
            },
            Steps = new List<TaskSequenceStep>()
            {
                TaskSequenceStep.RUN_ENFORCE_POLICY_STEP,
                TaskSequenceStep.RUN_DISCOVER_STEP,
                TaskSequenceStep.RUN_HW_INV_STEP
            }
        };

        /// <summary>
        /// None of the three deployments in TaskSequenceDeploymentPackage uses this sequence;
        /// Program only creates and deletes it.
        /// </summary>
        public static readonly TaskSequence RESET_TS = new TaskSequence
        {
            Display = new DisplayDataAndID
            {
                Data = new DisplayData
                {
                    Name = Resource.RESET_TS_NAME,
                    Description = Resource.RESET_TS_DESCRIPTION,
                }
            },
            Steps = new List<TaskSequenceStep>()
            {
                TaskSequenceStep.RUN_RESET_POLICY_STEP,
                TaskSequenceStep.RUN_DISCOVER_STEP,
                TaskSequenceStep.RUN_HW_INV_STEP
            }
        };

        /// <summary>
        /// Like RESET_TS, created and deleted but not used by any of the three deployments.
        /// </summary>
        public static readonly TaskSequence UNINSTALL_TS = new TaskSequence
        {
            Display = new DisplayDataAndID
            {
                Data = new DisplayData
                {
                    Name = Resource.UNINSTALL_TS_NAME,
                    Description = Resource.UNINSTALL_TS_DESCRIPTION,
                }
            },
            Steps = new List<TaskSequenceStep>()
            {
                TaskSequenceStep.RUN_UNINSTALL_STEP,
                TaskSequenceStep.RUN_DISCOVER_STEP,
                TaskSequenceStep.RUN_HW_INV_STEP
            }
        };
        /// <summary>
        /// The discover, install and enforce sequences laid end to end in eight entries, with
        /// RUN_DISCOVER_STEP and RUN_HW_INV_STEP each listed three times as the same objects.
        /// ContinueOnError is false on every step, so a failing install step ends the run before
        /// enforcement.
        /// </summary>
        public static readonly TaskSequence AUTO_DEPLOYMENT_TS = new TaskSequence
        {
            Display = new DisplayDataAndID
            {
                Data = new DisplayData
                {
                    Name = Resource.AUTO_DEPLOYMENT_TS_NAME,
                    Description = Resource.AUTO_DEPLOYMENT_TS_DESCRIPTION,
                }
            },
            Steps = new List<TaskSequenceStep>()
            {
                // DISCOVER
                TaskSequenceStep.RUN_DISCOVER_STEP,
                TaskSequenceStep.RUN_HW_INV_STEP,
                // INSTALL
                TaskSequenceStep.RUN_INSTALL_STEP,
                TaskSequenceStep.RUN_DISCOVER_STEP,
                TaskSequenceStep.RUN_HW_INV_STEP,
                // ENFORCE
                TaskSequenceStep.RUN_ENFORCE_POLICY_STEP,
                TaskSequenceStep.RUN_DISCOVER_STEP,
                TaskSequenceStep.RUN_HW_INV_STEP
            }
        };

        /// <summary>
        /// DataID is not set in any initializer here, so it starts null.
        /// </summary>
        public DisplayDataAndID Display
        {
            set;
            get;
        }
        /// <summary>
        /// Reassigning or editing this list affects only this sequence, but its elements are shared
        /// TaskSequenceStep instances.
        /// </summary>
        public List<TaskSequenceStep> Steps
        {
            set;
            get;
        }
    }
}
