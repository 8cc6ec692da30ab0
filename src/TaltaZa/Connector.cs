/*
 * Holds a GUID with two GUID-keyed byte-array settings maps and round-trips all three through
 * Serializer and Deserializer; the read order in the deserializing constructor must match the
 * write order in Serialize.
 */
using System;
using System.Collections.Generic;
using GALRANIA.Common;

namespace TaltaZa
{
  class Connector
  {
    internal Guid Guid = Guid.Empty;
    internal IDictionary<Guid, byte[]> ConnectorSettings = new Dictionary<Guid, byte[]>();
    internal IDictionary<Guid, byte[]> ExporterSettings = new Dictionary<Guid, byte[]>();

    internal Connector(Guid guid)
    {
      Guid = guid;
      // Replaces the dictionaries from the field initializers, so each instance starts with its
      // own empty maps.
      ConnectorSettings = new Dictionary<Guid, byte[]>();
      ExporterSettings = new Dictionary<Guid, byte[]>();
    }
    internal Connector(Deserializer reader)
    {
      Guid = reader.ReadGuid();
      ConnectorSettings = reader.ReadConnectorSettings();
      ExporterSettings = reader.ReadConnectorSettings();
    }
    internal void Serialize(Serializer writer)
    {
      writer.Write(Guid);
      writer.WriteConnectorSettings(ConnectorSettings);
      writer.WriteConnectorSettings(ExporterSettings);
    }
  }
}
