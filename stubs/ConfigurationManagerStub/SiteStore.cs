// Part of the stand-in for the Configuration Manager SDK (see ManagementProvider.cs): the site's
// objects, kept in one XML file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.ConfigurationManagement.ManagementProvider
{
    /// <summary>
    /// The file named by the environment variable CONFIGMGR_STUB_SITE, by default
    /// configmgr-stub-site.xml in the temp folder. Every change is loaded and saved at once, so
    /// connections and processes share it.
    /// </summary>
    internal static class SiteStore
    {
        private const string SiteCode = "LAB";

        private static readonly Dictionary<string, string> Keys = new Dictionary<string, string>
        {
            { "SMS_Package", "PackageID" },
            { "SMS_TaskSequencePackage", "PackageID" },
            { "SMS_Collection", "CollectionID" },
            { "SMS_Advertisement", "AdvertisementID" }
        };

        private static string FilePath
        {
            get
            {
                return Environment.GetEnvironmentVariable("CONFIGMGR_STUB_SITE")
                    ?? Path.Combine(Path.GetTempPath(), "configmgr-stub-site.xml");
            }
        }

        /// <summary>
        /// A new site holds the built-in collection of all systems and one distribution point on
        /// the given machine.
        /// </summary>
        internal static void Open(string machineName)
        {
            if (File.Exists(FilePath))
            {
                return;
            }
            var allSystems = SiteObject.New("SMS_Collection");
            allSystems["CollectionID"].StringValue = "SMS00001";
            allSystems["Name"].StringValue = "All Systems";
            var distributionPoint = SiteObject.New("SMS_SystemResourceList");
            distributionPoint["RoleName"].StringValue = "SMS Distribution Point";
            distributionPoint["NALPath"].StringValue = string.Format("[\"Display=\\\\{0}\\\"]MSWNET:[\"SMS_SITE={1}\"]\\\\{0}\\", machineName, SiteCode);
            distributionPoint["SiteCode"].StringValue = SiteCode;
            Save(new XElement("Site", new XAttribute("NextId", 1), allSystems.Element, distributionPoint.Element));
        }

        internal static XElement Load()
        {
            return XElement.Load(FilePath);
        }

        internal static void Save(XElement site)
        {
            site.Save(FilePath);
        }

        internal static string KeyOf(string className)
        {
            string key;
            return Keys.TryGetValue(className, out key) ? key : null;
        }

        internal static string NewId(XElement site)
        {
            int next = (int)site.Attribute("NextId");
            site.SetAttributeValue("NextId", next + 1);
            return SiteCode + next.ToString("X5");
        }

        /// <summary>
        /// The stored instance of the same class with the same key, or, for a class without a key,
        /// with the same properties.
        /// </summary>
        internal static XElement Find(XElement site, XElement instance)
        {
            string className = (string)instance.Attribute("Class");
            string key = KeyOf(className);
            return site.Elements("Instance").FirstOrDefault(e => (string)e.Attribute("Class") == className
                && (key == null ? XNode.DeepEquals(e, instance) : (string)e.Element(key) == (string)instance.Element(key)));
        }
    }
}
