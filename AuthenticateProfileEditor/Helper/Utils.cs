/*
 * Wraps XmlSerializer so an object of type T can become an XmlDocument and back again. Serialize
 * writes through an XmlWriter into a StringWriter that reports UTF-8, then parses that text into a
 * new document. Deserialize reads the document's InnerXml back into T. AddRange appends items to
 * an ObservableCollection one at a time.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.ObjectModel;

namespace AuthenticateProfileEditor.Helper
{
    public static class Utils
    {
        /// <summary>
        /// StringWriter reports UTF-16 by default, so overriding Encoding makes the XML declaration
        /// say utf-8 instead.
        /// </summary>
        private class UTF8StringWriter : StringWriter
        {
            public override Encoding Encoding { get { return Encoding.UTF8; } }
        }

        private class ASCIIStringWriter : StringWriter
        {
            public override Encoding Encoding { get { return Encoding.ASCII; } }
        }

        public static XmlDocument Serialize<T>(T objectToSerialize) where T : class
        {
            var x = new XmlSerializer(typeof(T));
            var xmlDoc = new XmlDocument();
            using (StringWriter sw = new UTF8StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(sw))
                {
                    x.Serialize(writer, objectToSerialize);
                    xmlDoc.LoadXml(sw.ToString());
                    return xmlDoc;
                }
            }
        }

        /// <summary>
        /// Each Add raises its own CollectionChanged event, so adding n items gives n
        /// notifications.
        /// </summary>
        public static void AddRange<T>(this ObservableCollection<T> oCollection, IEnumerable<T> collection)
        {
            foreach (var temp in collection)
            {
                oCollection.Add(temp);
            }
        }

        public static T Deserialize<T>(XmlDocument xmlDoc) where T : class
        {
            var serializer = new XmlSerializer(typeof(T));

            using (XmlReader reader = XmlReader.Create(new StringReader(xmlDoc.InnerXml)))
            {
                return (T)serializer.Deserialize(reader);
            }
        }
    }
}
