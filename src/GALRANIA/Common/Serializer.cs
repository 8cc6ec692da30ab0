using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GALRANIA.Common
{
    /// <summary>
    /// Writes settings fields to a stream in a binary form that Deserializer reads back: Int32,
    /// Boolean and Single as BinaryWriter writes them, String length-prefixed in UTF-8 (null is
    /// written as ""), Guid as its 16 bytes. The stream is left open.
    /// </summary>
    public class Serializer
    {
        private readonly BinaryWriter m_Writer;

        public Serializer(Stream output)
        {
            m_Writer = new BinaryWriter(output, new UTF8Encoding(false), true);
        }

        public void Write(int value)
        {
            m_Writer.Write(value);
            m_Writer.Flush();
        }

        public void Write(bool value)
        {
            m_Writer.Write(value);
            m_Writer.Flush();
        }

        public void Write(string value)
        {
            m_Writer.Write(value ?? string.Empty);
            m_Writer.Flush();
        }

        public void Write(float value)
        {
            m_Writer.Write(value);
            m_Writer.Flush();
        }

        public void Write(Guid value)
        {
            m_Writer.Write(value.ToByteArray());
            m_Writer.Flush();
        }

        /// <summary>
        /// Writes the entry count, then each entry as its Guid, the data length and the data. A
        /// null map is written as an empty one, a null entry as empty data.
        /// </summary>
        public void WriteConnectorSettings(IDictionary<Guid, byte[]> settings)
        {
            if (null == settings)
            {
                Write(0);
                return;
            }
            Write(settings.Count);
            foreach (KeyValuePair<Guid, byte[]> entry in settings)
            {
                byte[] data = entry.Value ?? new byte[0];
                Write(entry.Key);
                Write(data.Length);
                m_Writer.Write(data);
                m_Writer.Flush();
            }
        }
    }
}
