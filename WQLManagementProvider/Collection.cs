/*
 * Defines the device-membership rules as WQL text and the collections built from them. Each of the
 * five Query objects carries a description from the resource strings and a rule that selects the
 * same six SMS_R_System columns. Each rule joins those columns to one inventory class on
 * ResourceId and filters on a Key_Name and Value pair, and two rules also drop devices through a
 * not in subselect. Each of the five Collection objects pairs its own name and description with a
 * one-element list holding one of these queries, and the deployments refer back to two of the
 * collections.
 */
using System.Collections.Generic;
using WQLManagementProvider.Properties;

namespace WQLManagementProvider
{
    /// <summary>
    /// A rule with a description; it has no storage of its own for the WQL, which lives in the Name
    /// inherited from DisplayData.
    /// </summary>
    public class Query : DisplayData
    {
        private string Name
        {
            get;
            set;
        }
        /// <summary>
        /// Reads and writes base.Name, so setting Rule replaces the inherited Name, and reading
        /// Name through a DisplayData reference returns the WQL text.
        /// </summary>
        public virtual string Rule
        {
            get
            {
                return base.Name;
            }

            set
            {
                base.Name = value;
            }
        }

        /// <summary>
        /// Takes devices whose support key (a Key_Name matched with a leading wildcard) has the
        /// Value Supported, then removes any whose installed key reads Yes. The pattern 'Supported'
        /// has no wildcard, so it matches only the whole value: a device reporting Not Supported
        /// fails here and instead matches '%Not Supported' in AUTHENTICATE_NOT_SUPPORTED.
        /// </summary>
        public static readonly Query AUTHENTICATE_READY_TO_INSTALL = new Query
        {
            Description = Resource.READY_TO_INSTALL_COLLECTION_DESCRIPTION,
            Rule = "select SMS_R_SYSTEM.ResourceID,SMS_R_SYSTEM.ResourceType,SMS_R_SYSTEM.Name,SMS_R_SYSTEM.SMSUniqueIdentifier,SMS_R_SYSTEM.ResourceDomainORWorkgroup,SMS_R_SYSTEM.Client from SMS_R_System inner join SMS_G_System_Intel_Intel_Authenticate_System_1_0 on SMS_G_System_Intel_Intel_Authenticate_System_1_0.ResourceId = SMS_R_System.ResourceId where SMS_G_System_Intel_Intel_Authenticate_System_1_0.Key_Name like '%Authenticate Supported' and SMS_G_System_Intel_Intel_Authenticate_System_1_0.Value like 'Supported' and SMS_R_SYSTEM.ResourceID not in (select SMS_R_SYSTEM.ResourceID from SMS_R_System inner join SMS_G_System_Intel_Intel_Authenticate_System_1_0 on SMS_G_System_Intel_Intel_Authenticate_System_1_0.ResourceId = SMS_R_System.ResourceId where SMS_G_System_Intel_Intel_Authenticate_System_1_0.Key_Name = 'Intel Authenticate Installed' and SMS_G_System_Intel_Intel_Authenticate_System_1_0.Value = 'Yes')"
        };

        /// <summary>
        /// Same support key as the ready rule, but the Value only has to end in Not Supported,
        /// because the leading % accepts any prefix.
        /// </summary>
        public static readonly Query AUTHENTICATE_NOT_SUPPORTED = new Query
        {
            Description = Resource.NOT_SUPPORTED_COLLECTION_DESCRIPTION,
            Rule = "select SMS_R_SYSTEM.ResourceID,SMS_R_SYSTEM.ResourceType,SMS_R_SYSTEM.Name,SMS_R_SYSTEM.SMSUniqueIdentifier,SMS_R_SYSTEM.ResourceDomainORWorkgroup,SMS_R_SYSTEM.Client from SMS_R_System inner join SMS_G_System_Intel_Intel_Authenticate_System_1_0 on SMS_G_System_Intel_Intel_Authenticate_System_1_0.ResourceId = SMS_R_System.ResourceId where SMS_G_System_Intel_Intel_Authenticate_System_1_0.Key_Name like '%Authenticate Supported' and SMS_G_System_Intel_Intel_Authenticate_System_1_0.Value like '%Not Supported'"
        };

        /// <summary>
        /// Support key with a Value ending in Not Ready; such a value matches neither the exact
        /// Supported pattern nor the Not Supported suffix of the other two support-key rules.
        /// </summary>
        public static readonly Query AUTHENTICATE_NOT_READY = new Query
        {
            Description = Resource.NOT_READY_TO_INSTALL_COLLECTION_DESCRIPTION,
            Rule = "select SMS_R_SYSTEM.ResourceID,SMS_R_SYSTEM.ResourceType,SMS_R_SYSTEM.Name,SMS_R_SYSTEM.SMSUniqueIdentifier,SMS_R_SYSTEM.ResourceDomainORWorkgroup,SMS_R_SYSTEM.Client from SMS_R_System inner join SMS_G_System_Intel_Intel_Authenticate_System_1_0 on SMS_G_System_Intel_Intel_Authenticate_System_1_0.ResourceId = SMS_R_System.ResourceId where SMS_G_System_Intel_Intel_Authenticate_System_1_0.Key_Name like '%Authenticate Supported' and SMS_G_System_Intel_Intel_Authenticate_System_1_0.Value like '%Not Ready'"
        };

        /// <summary>
        /// Uses exact = comparisons rather than like: key Policy Applied with Value Yes.
        /// </summary>
        public static readonly Query AUTHENTICATE_POLICY_APPLIED = new Query
        {
            Description = Resource.POLICY_ENFORCED_COLLECTION_DESCRIPTION,
            Rule = "select SMS_R_SYSTEM.ResourceID,SMS_R_SYSTEM.ResourceType,SMS_R_SYSTEM.Name,SMS_R_SYSTEM.SMSUniqueIdentifier,SMS_R_SYSTEM.ResourceDomainORWorkgroup,SMS_R_SYSTEM.Client from SMS_R_System inner join SMS_G_System_Intel_Intel_Authenticate_System_1_0 on SMS_G_System_Intel_Intel_Authenticate_System_1_0.ResourceId = SMS_R_System.ResourceId where SMS_G_System_Intel_Intel_Authenticate_System_1_0.Key_Name = 'Policy Applied' and SMS_G_System_Intel_Intel_Authenticate_System_1_0.Value = 'Yes'"
        };

        /// <summary>
        /// Devices whose installed key reads Yes, minus those that also satisfy
        /// AUTHENTICATE_POLICY_APPLIED; the subselect repeats that rule's filter, so an installed
        /// device lands in this set or in that one, never both.
        /// </summary>
        public static readonly Query AUTHENTICATE_INSTALLED_POLICY_NOT_APPLIED = new Query
        {
            Description = Resource.INSTALLED_NO_POLICY_COLLECTION_DESCRIPTION,
            Rule = "select SMS_R_SYSTEM.ResourceID,SMS_R_SYSTEM.ResourceType,SMS_R_SYSTEM.Name,SMS_R_SYSTEM.SMSUniqueIdentifier,SMS_R_SYSTEM.ResourceDomainORWorkgroup,SMS_R_SYSTEM.Client from SMS_R_System inner join SMS_G_System_Intel_Intel_Authenticate_System_1_0 on SMS_G_System_Intel_Intel_Authenticate_System_1_0.ResourceId = SMS_R_System.ResourceId where SMS_G_System_Intel_Intel_Authenticate_System_1_0.Key_Name = 'Intel Authenticate Installed' and SMS_G_System_Intel_Intel_Authenticate_System_1_0.Value = 'Yes' and SMS_R_SYSTEM.ResourceID not in (select SMS_R_SYSTEM.ResourceID from SMS_R_System inner join SMS_G_System_Intel_Intel_Authenticate_System_1_0 on SMS_G_System_Intel_Intel_Authenticate_System_1_0.ResourceId = SMS_R_System.ResourceId where SMS_G_System_Intel_Intel_Authenticate_System_1_0.Key_Name = 'Policy Applied' and SMS_G_System_Intel_Intel_Authenticate_System_1_0.Value = 'Yes')"
        };
    }

    /// <summary>
    /// A named device collection whose membership comes from its Queries; the DataID in Display is
    /// left null by every initializer below.
    /// </summary>
    public class Collection
    {
        /// <summary>
        /// Uses the same description resource as its query, so the collection and its rule show the
        /// same text.
        /// </summary>
        public static readonly Collection NOT_SUPPORTED_COLLECTION = new Collection
        {
            Display = new DisplayDataAndID
            {
                Data = new DisplayData
                {
                    Name = Resource.NOT_SUPPORTED_COLLECTION_NAME,
                    Description = Resource.NOT_SUPPORTED_COLLECTION_DESCRIPTION
                }
            },
            Queries = new List<Query>()
            {
                Query.AUTHENTICATE_NOT_SUPPORTED
            }
        };

        public static readonly Collection NOT_READY_TO_INSTALL = new Collection
        {
            Display = new DisplayDataAndID
            {
                Data = new DisplayData
                {
                    Name = Resource.NOT_READY_TO_INSTALL_COLLECTION_NAME,
                    Description = Resource.NOT_READY_TO_INSTALL_COLLECTION_DESCRIPTION
                }
            },
            Queries = new List<Query>()
            {
                Query.AUTHENTICATE_NOT_READY
            },
        };

        /// <summary>
        /// Target of INSTALL_DEPLOYMENT, which pairs it with INSTALL_TS.
        /// </summary>
        public static readonly Collection READY_TO_INSTALL = new Collection
        {
            Display = new DisplayDataAndID
            {
                Data = new DisplayData
                {
                    Name = Resource.READY_TO_INSTALL_COLLECTION_NAME,
                    Description = Resource.READY_TO_INSTALL_COLLECTION_DESCRIPTION
                }
            },
            Queries = new List<Query>()
            {
                Query.AUTHENTICATE_READY_TO_INSTALL
            },
        };

        /// <summary>
        /// Target of ENFORCE_DEPLOYMENT, which pairs it with ENFORCE_TS.
        /// </summary>
        public static readonly Collection INSALLED_NO_POLICY = new Collection
        {
            Display = new DisplayDataAndID
            {
                Data = new DisplayData
                {
                    Name = Resource.INSTALLED_NO_POLICY_COLLECTION_NAME,
                    Description = Resource.INSTALLED_NO_POLICY_COLLECTION_DESCRIPTION
                }
            },
            Queries = new List<Query>()
            {
                Query.AUTHENTICATE_INSTALLED_POLICY_NOT_APPLIED
            },
        };

        public static readonly Collection POLICY_ENFORCED = new Collection
        {
            Display = new DisplayDataAndID
            {
                Data = new DisplayData
                {
                    Name = Resource.POLICY_ENFORCED_COLLECTION_NAME,
                    Description = Resource.POLICY_ENFORCED_COLLECTION_DESCRIPTION
                }
            },
            Queries = new List<Query>()
            {
                Query.AUTHENTICATE_POLICY_APPLIED
            }
        };

        public DisplayDataAndID Display
        {
            set;
            get;
        }
        /// <summary>
        /// Mutable list held by a static readonly field; readonly fixes only the reference, so
        /// adding to or clearing the list changes the collection for every caller.
        /// </summary>
        public List<Query> Queries
        {
            set;
            get;
        }
    }
}
