/*
 * Runs the tool: Main parses the arguments and runs either Create or Remove, and each of those
 * calls four phases in a fixed order. Every phase builds its own WQLActions, works through the
 * static package, task sequence, collection or deployment definitions, and turns any exception
 * into a logged message and a false result. A failed phase does not stop the later ones; their
 * results are combined into one flag that Main turns into the exit code. Removal runs the phases
 * in the reverse of the creation order.
 */
using System;

namespace WQLManagementProvider
{
    class Program
    {
        /// <summary>
        /// Creates the discover, install and policy packages, all linked to the same path argument.
        /// </summary>
        private static bool CreatePackages(string path = "")
        {
            Logger.Instance().WriteLine("CreatePackages started path={0}", path);
            try
            {
                // A new instance per phase; no WQLActions object is shared between phases.
                var WQLActionsInstance = new WQLActions();

                // A throw here skips the two packages after it in this phase; the catch logs it
                // and returns false, and Create still goes on to the next phase.
                WQLActionsInstance.CreatePackage(PackageData.DISCOVER_PACKAGE, path);
                WQLActionsInstance.CreatePackage(PackageData.INSTALL_PACKAGE, path);
                WQLActionsInstance.CreatePackage(PackageData.POLICY_PACKAGE, path);

                return true;
            }
            catch (Exception e)
            {
                Logger.Instance().WriteLine("Exception cought :{0}\n stackTrace: {1}", e.Message, e.StackTrace);
                return false;
            }
        }

        private static bool CreateCollections()
        {
            Logger.Instance().WriteLine(string.Format("CreateCollections started"));
            try
            {
                var WQLActionsInstance = new WQLActions();

                // All five collections get the same second argument, the ID that
                // DISCOVER_DEPLOYMENT also looks up for its collection.
                WQLActionsInstance.CreateCollection(Collection.INSALLED_NO_POLICY, "SMS00001");
                WQLActionsInstance.CreateCollection(Collection.NOT_READY_TO_INSTALL, "SMS00001");
                WQLActionsInstance.CreateCollection(Collection.NOT_SUPPORTED_COLLECTION, "SMS00001");
                WQLActionsInstance.CreateCollection(Collection.POLICY_ENFORCED, "SMS00001");
                WQLActionsInstance.CreateCollection(Collection.READY_TO_INSTALL, "SMS00001");

                return true;
            }
            catch (Exception e)
            {
                Logger.Instance().WriteLine("Exception cought :{0}\n stackTrace: {1}", e.Message, e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Runs after CreatePackages because each step in these sequences refers to one of the
        /// three packages.
        /// </summary>
        private static bool CreateTaskSequence()
        {
            Logger.Instance().WriteLine(string.Format("CreateTaskSequence started"));
            try
            {
                var WQLActionsInstance = new WQLActions();

                WQLActionsInstance.CreateTaskSequence(TaskSequence.DISCOVER_TS);
                WQLActionsInstance.CreateTaskSequence(TaskSequence.INSTALL_TS);
                WQLActionsInstance.CreateTaskSequence(TaskSequence.ENFORCE_TS);
                WQLActionsInstance.CreateTaskSequence(TaskSequence.RESET_TS);
                WQLActionsInstance.CreateTaskSequence(TaskSequence.UNINSTALL_TS);
                WQLActionsInstance.CreateTaskSequence(TaskSequence.AUTO_DEPLOYMENT_TS);

                return true;
            }
            catch (Exception e)
            {
                Logger.Instance().WriteLine("Exception cought :{0}\n stackTrace: {1}", e.Message, e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Runs last, since each deployment pairs a task sequence and a collection built by the
        /// earlier phases. This is also the first place in Create that reads
        /// TaskSequenceDeploymentPackage, so its collection lookup runs inside this try.
        /// </summary>
        private static bool CreateDeploymentPackages()
        {
            Logger.Instance().WriteLine(string.Format("CreateDeploymentPackages started"));
            try
            {
                var WQLActionsInstance = new WQLActions();

                WQLActionsInstance.CreateDeploymentPackage(TaskSequenceDeploymentPackage.DISCOVER_DEPLOYMENT);
                WQLActionsInstance.CreateDeploymentPackage(TaskSequenceDeploymentPackage.INSTALL_DEPLOYMENT);
                WQLActionsInstance.CreateDeploymentPackage(TaskSequenceDeploymentPackage.ENFORCE_DEPLOYMENT);

                return true;
            }
            catch (Exception e)
            {
                Logger.Instance().WriteLine("Exception cought :{0}\n stackTrace: {1}", e.Message, e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Runs last in Remove, after the task sequences whose steps refer to these packages are
        /// gone.
        /// </summary>
        private static bool RemovePackages()
        {
            Logger.Instance().WriteLine(string.Format("RemovePackages started"));
            try
            {
                var WQLActionsInstance = new WQLActions();
                WQLActionsInstance.DeletePackage(PackageData.DISCOVER_PACKAGE);
                WQLActionsInstance.DeletePackage(PackageData.INSTALL_PACKAGE);
                WQLActionsInstance.DeletePackage(PackageData.POLICY_PACKAGE);

                return true;
            }
            catch (Exception e)
            {
                Logger.Instance().WriteLine("Exception cought :{0}\n stackTrace: {1}", e.Message, e.StackTrace);
                return false;
            }
        }
        private static bool RemoveCollections()
        {
            Logger.Instance().WriteLine(string.Format("RemoveCollections started"));
            try
            {
                var WQLActionsInstance = new WQLActions();

                WQLActionsInstance.DeleteCollection(Collection.INSALLED_NO_POLICY);
                WQLActionsInstance.DeleteCollection(Collection.NOT_READY_TO_INSTALL);
                WQLActionsInstance.DeleteCollection(Collection.NOT_SUPPORTED_COLLECTION);
                WQLActionsInstance.DeleteCollection(Collection.POLICY_ENFORCED);
                WQLActionsInstance.DeleteCollection(Collection.READY_TO_INSTALL);

                return true;
            }
            catch (Exception e)
            {
                Logger.Instance().WriteLine("Exception cought :{0}\n stackTrace: {1}", e.Message, e.StackTrace);
                return false;
            }
        }
        /// <summary>
        /// First phase of Remove, so the deployments are deleted before the task sequences and
        /// collections they refer to, and the deployment type's collection lookup runs inside this
        /// try.
        /// </summary>
        private static bool RemoveDeploymentPackages()
        {
            Logger.Instance().WriteLine(string.Format("RemoveDeploymentPackages started"));
            try
            {
                var WQLActionsInstance = new WQLActions();
                WQLActionsInstance.DeleteDeploymentPackage(TaskSequenceDeploymentPackage.DISCOVER_DEPLOYMENT);
                WQLActionsInstance.DeleteDeploymentPackage(TaskSequenceDeploymentPackage.INSTALL_DEPLOYMENT);
                WQLActionsInstance.DeleteDeploymentPackage(TaskSequenceDeploymentPackage.ENFORCE_DEPLOYMENT);

                return true;
            }
            catch (Exception e)
            {
                Logger.Instance().WriteLine("Exception cought :{0}\n stackTrace: {1}", e.Message, e.StackTrace);
                return false;
            }
        }
        /// <summary>
        /// Deletes all six sequences, including RESET_TS and UNINSTALL_TS, which no deployment
        /// refers to.
        /// </summary>
        private static bool RemoveTaskSequences()
        {
            try
            {
                var WQLActionsInstance = new WQLActions();
                WQLActionsInstance.DeleteTaskSequence(TaskSequence.DISCOVER_TS);
                WQLActionsInstance.DeleteTaskSequence(TaskSequence.INSTALL_TS);
                WQLActionsInstance.DeleteTaskSequence(TaskSequence.ENFORCE_TS);
                WQLActionsInstance.DeleteTaskSequence(TaskSequence.RESET_TS);
                WQLActionsInstance.DeleteTaskSequence(TaskSequence.UNINSTALL_TS);
                WQLActionsInstance.DeleteTaskSequence(TaskSequence.AUTO_DEPLOYMENT_TS);

                return true;
            }
            catch (Exception e)
            {
                Logger.Instance().WriteLine("Exception cought :{0}\n stackTrace: {1}", e.Message, e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Every phase runs even after a failure; success only records it. Example: if
        /// RemoveTaskSequences returns false, collections and packages are still removed and Remove
        /// returns false, giving exit code 1.
        /// </summary>
        private static bool Remove()
        {
            bool success = true;
            if (!RemoveDeploymentPackages())
            {
                success = false;
            }
            if (!RemoveTaskSequences())
            {
                success = false;
            }
            if (!RemoveCollections())
            {
                success = false;
            }
            if (!RemovePackages())
            {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Same pattern as Remove, in the creation order packages, task sequences, collections,
        /// deployments; one failed phase makes the result false without skipping the rest.
        /// </summary>
        private static bool Create(string packegesPath)
        {
            bool success = true;
            if (!CreatePackages(packegesPath))
            {
                success = false;
            }
            if (!CreateTaskSequence())
            {
                success = false;
            }
            if (!CreateCollections())
            {
                success = false;
            }
            if (!CreateDeploymentPackages())
            {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// The exit code is 0 on success and 1 when Create or Remove failed or an exception escaped.
        /// </summary>
        static int Main(string[] args)
        {
            try
            {
                Logger.Instance().WriteLine(string.Format("WQLManagementProvider.exe started"));
                var commandLine = new CommandLineParser(args);
                // Any argument list that matches neither accepted form, including no arguments at
                // all and /?, prints usage and exits with 0, not an error code.
                if (!commandLine.isValidCommand)
                {
                    commandLine.Usage();
                    return 0;
                }
                switch (commandLine.Command)
                {
                    case CommandLineParser.CommandType.Create:
                        {
                            return Create(commandLine.FolderPath) ? 0 : 1;
                        }
                    case CommandLineParser.CommandType.Remove:
                        {
                            return Remove() ? 0 : 1;
                        }
                }
                // Reached only if Command held a value outside the two enum members, which the
                // parser never assigns.
                return 0;
            }
            catch (Exception e)
            {
                Logger.Instance().WriteLine("Exception cought :{0}\n stackTrace: {1}", e.Message, e.StackTrace);
                return 1;
            }
        }
    }
}
