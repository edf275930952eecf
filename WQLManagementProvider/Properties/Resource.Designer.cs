using System.Reflection;

namespace WQLManagementProvider.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("WQLManagementProvider.Properties.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string AUTO_DEPLOYMENT_TS_DESCRIPTION {
            get {
                return ResourceManager.GetString("AUTO_DEPLOYMENT_TS_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string AUTO_DEPLOYMENT_TS_NAME {
            get {
                return ResourceManager.GetString("AUTO_DEPLOYMENT_TS_NAME", resourceCulture);
            }
        }
        
        internal static string DESCOVER_TS_DESCRIPTION {
            get {
                return ResourceManager.GetString("DESCOVER_TS_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string DESCOVER_TS_NAME {
            get {
                return ResourceManager.GetString("DESCOVER_TS_NAME", resourceCulture);
            }
        }
        
        internal static string DISCOVER_PACKAGE_DESCRIPTION {
            get {
                return ResourceManager.GetString("DISCOVER_PACKAGE_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string DISCOVER_PACKAGE_NAME {
            get {
                return ResourceManager.GetString("DISCOVER_PACKAGE_NAME", resourceCulture);
            }
        }
        
        internal static string ENFORCE_POLICY_TS_DESCRIPTION {
            get {
                return ResourceManager.GetString("ENFORCE_POLICY_TS_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string ENFORCE_POLICY_TS_NAME {
            get {
                return ResourceManager.GetString("ENFORCE_POLICY_TS_NAME", resourceCulture);
            }
        }
        
        internal static string INSTALL_PACKAGE_DESCRIPTION {
            get {
                return ResourceManager.GetString("INSTALL_PACKAGE_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string INSTALL_PACKAGE_NAME {
            get {
                return ResourceManager.GetString("INSTALL_PACKAGE_NAME", resourceCulture);
            }
        }
        
        internal static string INSTALL_TS_DESCRIPTION {
            get {
                return ResourceManager.GetString("INSTALL_TS_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string INSTALL_TS_NAME {
            get {
                return ResourceManager.GetString("INSTALL_TS_NAME", resourceCulture);
            }
        }
        
        internal static string INSTALLED_NO_POLICY_COLLECTION_DESCRIPTION {
            get {
                return ResourceManager.GetString("INSTALLED_NO_POLICY_COLLECTION_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string INSTALLED_NO_POLICY_COLLECTION_NAME {
            get {
                return ResourceManager.GetString("INSTALLED_NO_POLICY_COLLECTION_NAME", resourceCulture);
            }
        }
        
        internal static string NOT_READY_TO_INSTALL_COLLECTION_DESCRIPTION {
            get {
                return ResourceManager.GetString("NOT_READY_TO_INSTALL_COLLECTION_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string NOT_READY_TO_INSTALL_COLLECTION_NAME {
            get {
                return ResourceManager.GetString("NOT_READY_TO_INSTALL_COLLECTION_NAME", resourceCulture);
            }
        }
        
        internal static string NOT_SUPPORTED_COLLECTION_DESCRIPTION {
            get {
                return ResourceManager.GetString("NOT_SUPPORTED_COLLECTION_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string NOT_SUPPORTED_COLLECTION_NAME {
            get {
                return ResourceManager.GetString("NOT_SUPPORTED_COLLECTION_NAME", resourceCulture);
            }
        }
        
        internal static string POLICY_ENFORCED_COLLECTION_DESCRIPTION {
            get {
                return ResourceManager.GetString("POLICY_ENFORCED_COLLECTION_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string POLICY_ENFORCED_COLLECTION_NAME {
            get {
                return ResourceManager.GetString("POLICY_ENFORCED_COLLECTION_NAME", resourceCulture);
            }
        }
        
        internal static string POLICY_PACKAGE_DESCRIPTION {
            get {
                return ResourceManager.GetString("POLICY_PACKAGE_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string POLICY_PACKAGE_NAME {
            get {
                return ResourceManager.GetString("POLICY_PACKAGE_NAME", resourceCulture);
            }
        }
        
        internal static string READY_TO_INSTALL_COLLECTION_DESCRIPTION {
            get {
                return ResourceManager.GetString("READY_TO_INSTALL_COLLECTION_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string READY_TO_INSTALL_COLLECTION_NAME {
            get {
                return ResourceManager.GetString("READY_TO_INSTALL_COLLECTION_NAME", resourceCulture);
            }
        }

        internal static string RESET_TS_DESCRIPTION {
            get {
                return ResourceManager.GetString("RESET_TS_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string RESET_TS_NAME {
            get {
                return ResourceManager.GetString("RESET_TS_NAME", resourceCulture);
            }
        }
        
        internal static string UNINSTALL_TS_DESCRIPTION {
            get {
                return ResourceManager.GetString("UNINSTALL_TS_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string UNINSTALL_TS_NAME {
            get {
                return ResourceManager.GetString("UNINSTALL_TS_NAME", resourceCulture);
            }
        }
    }
}
