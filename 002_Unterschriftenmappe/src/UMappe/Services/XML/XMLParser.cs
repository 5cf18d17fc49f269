/*
 * Deserializes a UTF-8 encoded XML string into T with XmlSerializer, creating a new serializer on
 * each call.
 */
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace UMappe.Services.XML
{
    public static class XMLParser<T>
    {
        public static T Parse(string xml)
        {
            var ser = new XmlSerializer(typeof(T));
            return (T)ser.Deserialize(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
        }
    }
}
