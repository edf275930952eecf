/*
 * Declares the three packages that task sequence steps point at, each with resource-based display
 * text, an empty DataID and a fixed folder name. The steps hold references to these same objects.
 */
using WQLManagementProvider.Properties;

namespace WQLManagementProvider
{
    public class PackageData
    {
        /// <summary>
        /// DataID starts empty for every package; only a successful CreatePackage fills it, so it
        /// must not be relied on as set.
        /// </summary>
        public static readonly PackageData DISCOVER_PACKAGE = new PackageData
        {
            Display = new DisplayDataAndID()
            {
                Data = new DisplayData()
                {
                    Description = Resource.DISCOVER_PACKAGE_DESCRIPTION,
                    Name = Resource.DISCOVER_PACKAGE_NAME
                },
                DataID = string.Empty
            },
            FolderPath = "Discovery Package"
        };

        /// <summary>
        /// Shared by the install and uninstall steps.
        /// </summary>
        public static readonly PackageData INSTALL_PACKAGE = new PackageData
        {
            Display = new DisplayDataAndID()
            {
                Data = new DisplayData()
                {
                    Description = Resource.INSTALL_PACKAGE_DESCRIPTION,
                    Name = Resource.INSTALL_PACKAGE_NAME
                },
                DataID = string.Empty
            },
            FolderPath = "Install Package"
        };

        /// <summary>
        /// Shared by the enforce and reset steps.
        /// </summary>
        public static readonly PackageData POLICY_PACKAGE = new PackageData
        {
            Display = new DisplayDataAndID()
            {
                Data = new DisplayData()
                {
                    Description = Resource.POLICY_PACKAGE_DESCRIPTION,
                    Name = Resource.POLICY_PACKAGE_NAME
                },
                DataID = string.Empty
            },
            FolderPath = "Enforce Package"
        };

        /// <summary>
        /// Every step using a package holds this same DisplayDataAndID object, so a DataID stored
        /// here is visible through each of those steps.
        /// </summary>
        public DisplayDataAndID Display
        {
            set;
            get;
        }
        /// <summary>
        /// Fixed per package; the /Path value reaches CreatePackage as a separate argument, not
        /// through this property.
        /// </summary>
        public string FolderPath
        {
            set;
            get;
        }
    }
}
