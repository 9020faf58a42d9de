/*
 * Converts objects to and from XML text with DataContractSerializer, encoding the text as UTF-8.
 * Serialize takes the contract from the instance's runtime type, while Deserialize uses T, so the
 * two types must match for a round trip to work.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;

namespace Melvolin.Core.Serialization
{
    public class GenericContractSerializer : ISerializer
    {
        public T Deserialize<T>(string xml)
        {
            if (xml == null)
                throw new ArgumentNullException("could not deserialize null xml value");

            // Reading as T means the XML root must match T's data contract, or ReadObject throws.
            DataContractSerializer serializer = new DataContractSerializer(typeof(T));
            var stream = new MemoryStream(Encoding.UTF8.GetBytes(xml));
            return (T)serializer.ReadObject(stream);
        }

        public string Serialize(object instance)
        {
            if (instance == null)
                throw new ArgumentNullException("could not serialize null instance");

            DataContractSerializer serializer = new DataContractSerializer(instance.GetType());
            MemoryStream memoryStream = new MemoryStream();
            serializer.WriteObject(memoryStream, instance);

            // GetBuffer returns the whole internal buffer, which can be longer than the data, so
            // decoding stops at Position, the number of bytes written.
            return Encoding.UTF8.GetString(memoryStream.GetBuffer(), 0, (int)memoryStream.Position);
        }
    }
}
