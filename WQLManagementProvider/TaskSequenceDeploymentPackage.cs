namespace WQLManagementProvider
{
    /// <summary>
    /// Binds a task sequence to the device group it is deployed to.
    /// </summary>
    public class TaskSequenceDeploymentPackage
    {
        /// <summary>
        /// Uses the existing built-in group by id rather than one created by this tool; the lookup
        /// happens during static initialisation.
        /// </summary>
        public static readonly TaskSequenceDeploymentPackage DISCOVER_DEPLOYMENT = new TaskSequenceDeploymentPackage
        {
            Collection = WQLManagementProvider.WQLActions.GetCollectionById("SMS00001"),
            TaskSequence = TaskSequence.DISCOVER_TS,
            Comment = ""
        };

        public static readonly TaskSequenceDeploymentPackage INSTALL_DEPLOYMENT = new TaskSequenceDeploymentPackage
        {
            Collection = WQLManagementProvider.Collection.READY_TO_INSTALL,
            TaskSequence = TaskSequence.INSTALL_TS,
            Comment = ""
        };

        /// <summary>
        /// The group name is spelled INSALLED here and in Program, so any rename must cover every
        /// use.
        /// </summary>
        public static readonly TaskSequenceDeploymentPackage ENFORCE_DEPLOYMENT = new TaskSequenceDeploymentPackage
        {
            Collection = WQLManagementProvider.Collection.INSALLED_NO_POLICY,
            TaskSequence = TaskSequence.ENFORCE_TS,
            Comment = ""
        };

        /// <summary>
        /// Declared so that the lookup above runs when a deployment is first read, inside the
        /// caller's try, and not as early as the runtime likes, before that try starts.
        /// </summary>
        static TaskSequenceDeploymentPackage()
        {
        }

        public TaskSequence TaskSequence
        {
            set;
            get;
        }
        public Collection Collection
        {
            set;
            get;
        }
        public string Comment
        {
            set;
            get;
        }
    }
}
