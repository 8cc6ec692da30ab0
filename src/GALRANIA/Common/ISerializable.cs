using System;

namespace GALRANIA.Common
{
    /// <summary>
    /// Implementations identify their type by TypeId and read or write their own fields through the
    /// given reader and writer.
    /// </summary>
    public interface ISerializable
    {
        Guid TypeId { get; }

        string Label { get; }

        /// <summary>
        /// Construct a new instance of class from data read by the given reader.
        /// </summary>
        /// <returns>An event object of the current type.</returns>
        /// <exception cref="System.Exception">Deserialization error.</exception>
        ISerializable Deserialize(Deserializer reader);

        /// <summary>
        /// Write the all data fields to the given writer in order to allow serialization.
        /// </summary>
        /// <exception cref="System.Exception">Serialization error.</exception>
        void Serialize(Serializer writer);
    }
}
