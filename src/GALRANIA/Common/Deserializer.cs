using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GALRANIA.Common
{
    /// <summary>
    /// Reads back what Serializer wrote, field by field. A read past the end of the stream throws
    /// EndOfStreamException, so the caller's settings fall back to their defaults. The stream is
    /// left open.
    /// </summary>
    public class Deserializer
    {
        private readonly BinaryReader m_Reader;

        public Deserializer(Stream input)
        {
            m_Reader = new BinaryReader(input, new UTF8Encoding(false), true);
        }

        public int ReadInt32()
        {
            return m_Reader.ReadInt32();
        }

        public bool ReadBoolean()
        {
            return m_Reader.ReadBoolean();
        }

        public string ReadString()
        {
            return m_Reader.ReadString();
        }

        public float ReadSingle()
        {
            return m_Reader.ReadSingle();
        }

        public Guid ReadGuid()
        {
            return new Guid(ReadBytes(16));
        }

        /// <summary>
        /// Reads a map written by Serializer.WriteConnectorSettings.
        /// </summary>
        public IDictionary<Guid, byte[]> ReadConnectorSettings()
        {
            int count = ReadInt32();
            if (0 > count)
            {
                throw new InvalidDataException("Deserialization: Invalid settings count.");
            }
            IDictionary<Guid, byte[]> settings = new Dictionary<Guid, byte[]>();
            for (int i = 0; i < count; i++)
            {
                Guid key = ReadGuid();
                int length = ReadInt32();
                if (0 > length)
                {
                    throw new InvalidDataException("Deserialization: Invalid settings length.");
                }
                settings[key] = ReadBytes(length);
            }
            return settings;
        }

        /// <summary>
        /// BinaryReader.ReadBytes returns fewer bytes at the end of the stream; this throws instead.
        /// </summary>
        private byte[] ReadBytes(int count)
        {
            byte[] data = m_Reader.ReadBytes(count);
            if (data.Length != count)
            {
                throw new EndOfStreamException();
            }
            return data;
        }
    }
}
