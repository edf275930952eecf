// Part of the stand-in for the Configuration Manager SDK (see ManagementProvider.cs): the
// connection to the site and its WQL queries.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine
{
    public class WqlConnectionManager : IDisposable
    {
        public WqlConnectionManager(SmsNamedValuesDictionary namedValues)
        {
            QueryProcessor = new WqlQueryProcessor();
        }

        public WqlQueryProcessor QueryProcessor { get; private set; }

        public void Connect(string machineName)
        {
            SiteStore.Open(machineName);
        }

        public IResultObject CreateInstance(string className)
        {
            return SiteObject.New(className);
        }

        public IResultObject CreateEmbeddedObjectInstance(string className)
        {
            return SiteObject.New(className);
        }

        /// <summary>
        /// The site is kept in the file, so closing the connection has nothing to release.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Finds by a path of the form Class.Key='value': like a WMI object path, it names the
        /// class's key property.
        /// </summary>
        public IResultObject GetInstance(string objectPath)
        {
            Match path = Regex.Match(objectPath, @"^(\w+)\.(\w+)='(.*)'$");
            XElement found = SiteStore.Load().Elements("Instance").FirstOrDefault(e => (string)e.Attribute("Class") == path.Groups[1].Value
                && path.Groups[2].Value == SiteStore.KeyOf(path.Groups[1].Value) && (string)e.Element(path.Groups[2].Value) == path.Groups[3].Value);
            if (!path.Success || found == null)
            {
                throw new InvalidOperationException("No instance at " + objectPath);
            }
            return new SiteObject(found);
        }

        /// <summary>
        /// The static methods: ValidateQuery of SMS_CollectionRuleQuery and SetSequence of
        /// SMS_TaskSequencePackage.
        /// </summary>
        public IResultObject ExecuteMethod(string className, string methodName, Dictionary<string, object> parameters)
        {
            switch (methodName)
            {
                case "ValidateQuery":
                    if (!Regex.IsMatch((string)parameters["WQLQuery"], @"^\s*select\s.+\sfrom\s+\w", RegexOptions.IgnoreCase | RegexOptions.Singleline))
                    {
                        throw new ArgumentException("Invalid query");
                    }
                    return SiteObject.Output("ReturnValue", "True");
                case "SetSequence":
                    var package = (IResultObject)parameters["TaskSequencePackage"];
                    package.SetArrayItems("Sequence", new List<IResultObject> { (IResultObject)parameters["TaskSequence"] });
                    package.Put();
                    return SiteObject.Output("SavedTaskSequencePackagePath",
                        string.Format("{0}.PackageID=\"{1}\"", className, package["PackageID"].StringValue));
                default:
                    throw new NotSupportedException(methodName);
            }
        }
    }

    public class WqlQueryProcessor
    {
        private static readonly Regex Wql = new Regex(
            @"^\s*select\s+(?<select>.+?)\s+from\s+(?<class>\w+)(\s+where\s+(?<property>\w+)\s*(?<op>=|like)\s*'(?<value>(\\.|[^'\\])*)')?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// Evaluates select (a list of properties, or *) from one class, with an optional where on
        /// one property by = or like; a result's records are the matching instances.
        /// </summary>
        public IResultObject ExecuteQuery(string query)
        {
            Match wql = Wql.Match(query);
            if (!wql.Success)
            {
                throw new NotSupportedException("Unsupported query: " + query);
            }
            string className = wql.Groups["class"].Value;
            string property = wql.Groups["property"].Value;
            string pattern = "^" + Regex.Escape(Regex.Replace(wql.Groups["value"].Value, @"\\(.)", "$1")) + "$";
            if (wql.Groups["op"].Value.Equals("like", StringComparison.OrdinalIgnoreCase))
            {
                pattern = pattern.Replace("%", ".*").Replace("_", ".");
            }
            string[] select = wql.Groups["select"].Value.Trim() == "*" ? null
                : wql.Groups["select"].Value.Split(',').Select(p => p.Trim()).Distinct().ToArray();
            var records = SiteStore.Load().Elements("Instance")
                .Where(e => ((string)e.Attribute("Class")).Equals(className, StringComparison.OrdinalIgnoreCase))
                .Where(e => property == "" || Regex.IsMatch((string)e.Element(property) ?? "", pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline))
                .Select(e => select == null ? e : new XElement("Instance", e.Attribute("Class"), select.Select(p => e.Element(p))));
            return new SiteObject(new XElement("Results", records));
        }
    }
}
