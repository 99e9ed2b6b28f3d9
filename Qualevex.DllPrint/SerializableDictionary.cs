/*
 * Dictionary that XmlSerializer can write and read, used for Template.Items. Each entry becomes an
 * item element holding a key element and a value element, each filled by an XmlSerializer for TKey
 * or TValue. ReadXml reads the same layout back and adds each pair to this instance.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Qualevex.DllPrint
{
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey,TValue>,  IXmlSerializable
    {
        #region IXmlSerializable 成员

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// The reader starts on the dictionary's own element. After that element, items are
        /// consumed until its closing tag, and each is added to whatever the dictionary already
        /// holds; a repeated key throws from Add.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            bool wasEmpty = reader.IsEmptyElement;

            // An empty element means an empty dictionary: it is read past and has no end tag to
            // consume.
            if (!reader.Read() || wasEmpty)
                return;

            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("item");

                reader.ReadStartElement("key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadEndElement();

                // Skips whitespace between items, so the loop's end test sees the closing tag.
                reader.MoveToContent();

                this.Add(key, value);
            }

            // Consumes the dictionary's end tag, so the outer serializer continues at the next
            // element.
            reader.ReadEndElement();
        }

        /// <summary>
        /// Only the entries are written; the enclosing element comes from the serializer that calls
        /// this method, which matches where ReadXml starts.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            foreach (TKey key in this.Keys)
            {
                writer.WriteStartElement("item");

                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement("value");
                valueSerializer.Serialize(writer, this[key]);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }

        #endregion
    }
}
