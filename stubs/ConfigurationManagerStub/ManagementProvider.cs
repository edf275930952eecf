// Stand-in for the Configuration Manager SDK's management provider (the site server's WMI
// provider, which commands other machines and is not served by any registry). Written from what
// WQLActions calls, it keeps the site's objects in one plain XML file (see SiteStore), so that
// separate runs of WQLManagementProvider.exe see the same site.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.ConfigurationManagement.ManagementProvider
{
    /// <summary>
    /// The two bits whose sum is the ProgramFlags value that WQLActions writes.
    /// </summary>
    public enum ProgramFlags : long
    {
        Disabled = 0x00001000,
        AnyPlatform = 0x08000000
    }

    /// <summary>
    /// Connection settings; the stand-in needs none.
    /// </summary>
    public class SmsNamedValuesDictionary : Dictionary<string, object>
    {
    }

    /// <summary>
    /// One instance of a site class, an embedded object, a method's output, or a query's result
    /// (enumerating its records).
    /// </summary>
    public interface IResultObject : IEnumerable
    {
        ResultProperty this[string name] { get; }
        Dictionary<string, string> PropertyList { get; }
        void Put();
        void Get();
        void Delete();
        IResultObject ExecuteMethod(string methodName, Dictionary<string, object> parameters);
        List<IResultObject> GetArrayItems(string name);
        void SetArrayItems(string name, List<IResultObject> items);
    }

    /// <summary>
    /// One property of an instance, kept as the text of a child element; unset reads as null.
    /// </summary>
    public class ResultProperty
    {
        private readonly XElement owner;
        private readonly string name;

        internal ResultProperty(XElement owner, string name)
        {
            this.owner = owner;
            this.name = name;
        }

        public string StringValue
        {
            get { return (string)owner.Element(name); }
            set { owner.SetElementValue(name, value); }
        }

        public int IntegerValue
        {
            get { return int.Parse(StringValue); }
            set { StringValue = value.ToString(); }
        }

        public long LongValue
        {
            get { return long.Parse(StringValue); }
            set { StringValue = value.ToString(); }
        }

        public bool BooleanValue
        {
            get { return bool.Parse(StringValue); }
            set { StringValue = value.ToString(); }
        }
    }

    /// <summary>
    /// An instance as an element &lt;Instance Class="..."&gt; with a child element a property; an
    /// array property is one child element, named by it, for each of its items.
    /// </summary>
    internal class SiteObject : IResultObject
    {
        internal readonly XElement Element;

        internal SiteObject(XElement element)
        {
            Element = element;
        }

        internal static SiteObject New(string className)
        {
            return new SiteObject(new XElement("Instance", new XAttribute("Class", className)));
        }

        internal static SiteObject Output(string name, string value)
        {
            var output = New("__PARAMETERS");
            output[name].StringValue = value;
            return output;
        }

        private string ClassName
        {
            get { return (string)Element.Attribute("Class"); }
        }

        public ResultProperty this[string name]
        {
            get { return new ResultProperty(Element, name); }
        }

        public Dictionary<string, string> PropertyList
        {
            get { return Element.Elements().ToDictionary(e => e.Name.LocalName, e => e.Value); }
        }

        public IEnumerator GetEnumerator()
        {
            return Element.Elements("Instance").Select(e => new SiteObject(e)).GetEnumerator();
        }

        public List<IResultObject> GetArrayItems(string name)
        {
            return Element.Elements(name).Select(e => (IResultObject)new SiteObject(e)).ToList();
        }

        public void SetArrayItems(string name, List<IResultObject> items)
        {
            Element.Elements(name).Remove();
            Element.Add(items.Select(i => ArrayItem(name, i)));
        }

        private static XElement ArrayItem(string name, object item)
        {
            XElement element = ((SiteObject)item).Element;
            return new XElement(name, element.Attributes(), element.Nodes());
        }

        /// <summary>
        /// Stores the instance, replacing the stored one with the same key; a keyed class whose key
        /// is empty gets a new ID first.
        /// </summary>
        public void Put()
        {
            XElement site = SiteStore.Load();
            string key = SiteStore.KeyOf(ClassName);
            if (key != null && string.IsNullOrEmpty(this[key].StringValue))
            {
                this[key].StringValue = SiteStore.NewId(site);
            }
            XElement stored = SiteStore.Find(site, Element);
            if (stored != null)
            {
                stored.Remove();
            }
            site.Add(new XElement(Element));
            SiteStore.Save(site);
        }

        public void Get()
        {
            Element.ReplaceNodes(Stored(SiteStore.Load()).Nodes());
        }

        /// <summary>
        /// Removes the instance and what refers to it by its key (a package's distribution points,
        /// a collection's deployments).
        /// </summary>
        public void Delete()
        {
            XElement site = SiteStore.Load();
            XElement stored = Stored(site);
            string key = SiteStore.KeyOf(ClassName);
            if (key != null)
            {
                site.Elements("Instance").Where(e => (string)e.Element(key) == this[key].StringValue).Remove();
            }
            else
            {
                stored.Remove();
            }
            SiteStore.Save(site);
        }

        public IResultObject ExecuteMethod(string methodName, Dictionary<string, object> parameters)
        {
            XElement site = SiteStore.Load();
            XElement stored = Stored(site);
            switch (methodName)
            {
                case "RefreshPkgSource":
                    break;
                case "AddMembershipRule":
                    stored.Add(ArrayItem("CollectionRules", parameters["collectionRule"]));
                    break;
                case "DeleteMembershipRules":
                    foreach (IResultObject rule in (IEnumerable<IResultObject>)parameters["collectionRules"])
                    {
                        stored.Elements("CollectionRules").Where(r => XNode.DeepEquals(r, ArrayItem("CollectionRules", rule))).Remove();
                    }
                    break;
                default:
                    throw new NotSupportedException(methodName);
            }
            SiteStore.Save(site);
            Element.ReplaceNodes(stored.Nodes());
            return Output("ReturnValue", "0");
        }

        private XElement Stored(XElement site)
        {
            XElement stored = SiteStore.Find(site, Element);
            if (stored == null)
            {
                throw new InvalidOperationException(ClassName + " instance not found");
            }
            return stored;
        }
    }
}
