using System;

namespace Melvolin.Core.Serialization
{
    /// <summary>
    /// XML-string round trip; Deserialize needs the target type up front.
    /// </summary>
    public interface ISerializer
    {
        /// <summary>
        /// Deserializes the input string
        /// </summary>
        /// <typeparam name="T">Type to be deserialized</typeparam>
        /// <param name="xml">A string containing the XML element</param>
        /// <returns>Deserialized object</returns>
        T Deserialize<T>(string xml);

        /// <summary>
        /// Serializes the input object
        /// </summary>
        /// <param name="instance">Object to be serialized</param>
        /// <returns>Serialized object</returns>
        string Serialize(object instance);
    }
}
