/*
 * Stores a multi-export setup: a list flag and field name, a parallel flag, progress popup
 * settings and an array of connector settings. Deserialize reads versions 0 to 5, each adding
 * fields to the one before. In every path it ends with ten connector slots, filling those not read
 * with default connectors. Serialize always writes version 5, which hands the progress values to
 * ProgressSettings' own versioned format. Setup creates and saves the ExportConnectorSettings
 * instance for the given id and license data, then shows the setup dialog over this object.
 */
namespace TaltaZa
{
    using GALRANIA.Common;
    using Kofax.Eclipse.Base;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Deserialize fills this same instance and returns it rather than building a new one.
    /// </summary>
    internal class MultiSettings : ISerializable
    {
        /// <summary>
        /// Deserialize leaves ten entries here on every path, while Serialize writes however many
        /// the array holds.
        /// </summary>
        internal KonnectorSettings[] Connector = null;
        internal string ListField;
        internal bool Parallel;
        internal ProgressSettings ProgressSettings;
        internal bool UseList;

        public ISerializable Deserialize(Deserializer reader)
        {
            try
            {
                // The fresh ProgressSettings starts disabled. Versions 0 to 2 keep it that way,
                // version 3 reads only the enabled flag, version 4 reads more values inline, and
                // version 5 reads a full ProgressSettings record.
                this.ProgressSettings = new ProgressSettings();
                this.ProgressSettings.Enabled = false;
                // This is the version tag Serialize writes first; any value outside 0 to 5 throws
                // below and is handled by the catch.
                switch (reader.ReadInt32())
                {
                    case 0:
                        {
                            // Version 0 stores only the connectors, so the list, parallel and
                            // progress options are all off.
                            this.UseList = false;
                            this.ListField = string.Empty;
                            this.Parallel = false;
                            this.ProgressSettings.Enabled = false;
                            // Ten slots are made whatever the stored count; a count above ten
                            // throws IndexOutOfRangeException in the loop and drops into the
                            // catch, which replaces every field.
                            this.Connector = new KonnectorSettings[10];
                            int count = reader.ReadInt32();
                            for (int i = 0; i < count; i++)
                            {
                                this.Connector[i] = (KonnectorSettings)new KonnectorSettings().Deserialize(reader);
                            }
                            // Pads the slots after the ones read; for example, count 3 fills
                            // indexes 3 to 9 with default connectors whose second argument is
                            // false.
                            for (int j = count; j < this.Connector.Length; j++)
                            {
                                this.Connector[j] = new KonnectorSettings(new Connector(new Guid("{9AC3FD0C-5753-42fc-907A-587948AC9585}")), false);
                            }
                            return this;
                        }
                    case 1:
                        {
                            // Version 1 adds the list flag and field name ahead of the connector
                            // count.
                            this.UseList = reader.ReadBoolean();
                            this.ListField = reader.ReadString();
                            this.Parallel = false;
                            this.ProgressSettings.Enabled = false;
                            this.Connector = new KonnectorSettings[10];
                            int count = reader.ReadInt32();
                            for (int i = 0; i < count; i++)
                            {
                                this.Connector[i] = (KonnectorSettings)new KonnectorSettings().Deserialize(reader);
                            }
                            for (int j = count; j < this.Connector.Length; j++)
                            {
                                this.Connector[j] = new KonnectorSettings(new Connector(new Guid("{9AC3FD0C-5753-42fc-907A-587948AC9585}")), false);
                            }
                            return this;
                        }
                    case 2:
                        {
                            this.UseList = reader.ReadBoolean();
                            this.ListField = reader.ReadString();
                            // Version 2 adds the parallel flag after the list field.
                            this.Parallel = reader.ReadBoolean();
                            this.ProgressSettings.Enabled = false;
                            this.Connector = new KonnectorSettings[10];
                            int count = reader.ReadInt32();
                            for (int i = 0; i < count; i++)
                            {
                                this.Connector[i] = (KonnectorSettings)new KonnectorSettings().Deserialize(reader);
                            }
                            for (int j = count; j < this.Connector.Length; j++)
                            {
                                this.Connector[j] = new KonnectorSettings(new Connector(new Guid("{9AC3FD0C-5753-42fc-907A-587948AC9585}")), false);
                            }
                            return this;
                        }
                    case 3:
                        {
                            this.UseList = reader.ReadBoolean();
                            this.ListField = reader.ReadString();
                            this.Parallel = reader.ReadBoolean();
                            // Version 3 adds only the progress enabled flag; the other progress
                            // values stay at their ProgressSettings defaults.
                            this.ProgressSettings.Enabled = reader.ReadBoolean();
                            this.Connector = new KonnectorSettings[10];
                            int count = reader.ReadInt32();
                            for (int i = 0; i < count; i++)
                            {
                                this.Connector[i] = (KonnectorSettings)new KonnectorSettings().Deserialize(reader);
                            }
                            for (int j = count; j < this.Connector.Length; j++)
                            {
                                this.Connector[j] = new KonnectorSettings(new Connector(new Guid("{9AC3FD0C-5753-42fc-907A-587948AC9585}")), false);
                            }
                            return this;
                        }
                    case 4:
                        {
                            this.UseList = reader.ReadBoolean();
                            this.ListField = reader.ReadString();
                            this.Parallel = reader.ReadBoolean();
                            this.ProgressSettings.Enabled = reader.ReadBoolean();
                            // Version 4 reads location, then margins, then MaxLines, unlike
                            // ProgressSettings' own layout, which has MaxLines second. The close
                            // flag is not stored here and stays true.
                            this.ProgressSettings.Location = (ProgressSettings.PopupLocation)reader.ReadInt32();
                            this.ProgressSettings.TopMargin = reader.ReadInt32();
                            this.ProgressSettings.LeftMargin = reader.ReadInt32();
                            this.ProgressSettings.BottomMargin = reader.ReadInt32();
                            this.ProgressSettings.RightMargin = reader.ReadInt32();
                            this.ProgressSettings.MaxLines = reader.ReadInt32();
                            this.Connector = new KonnectorSettings[10];
                            int count = reader.ReadInt32();
                            for (int i = 0; i < count; i++)
                            {
                                this.Connector[i] = (KonnectorSettings)new KonnectorSettings().Deserialize(reader);
                            }
                            for (int j = count; j < this.Connector.Length; j++)
                            {
                                this.Connector[j] = new KonnectorSettings(new Connector(new Guid("{9AC3FD0C-5753-42fc-907A-587948AC9585}")), false);
                            }
                            return this;
                        }
                    case 5:
                        {
                            this.UseList = reader.ReadBoolean();
                            this.ListField = reader.ReadString();
                            this.Parallel = reader.ReadBoolean();
                            // Version 5 hands the reader to ProgressSettings, which reads its own
                            // version tag and fields. On failure that constructor falls back to
                            // its defaults without throwing, so this method goes on to read the
                            // connector count.
                            this.ProgressSettings = new ProgressSettings(reader);
                            this.Connector = new KonnectorSettings[10];
                            int count = reader.ReadInt32();
                            for (int i = 0; i < count; i++)
                            {
                                this.Connector[i] = (KonnectorSettings)new KonnectorSettings().Deserialize(reader);
                            }
                            for (int j = count; j < this.Connector.Length; j++)
                            {
                                this.Connector[j] = new KonnectorSettings(new Connector(new Guid("{9AC3FD0C-5753-42fc-907A-587948AC9585}")), false);
                            }
                            return this;
                        }
                }
                // Jumps to the catch for an unknown version, like any read failure.
                throw new Exception("Deserialization: Unexpected version.");
            }
            catch (Exception)
            {
                // Any failure, such as an unknown version, a short stream or a failed connector
                // read, replaces every field. Unlike versions 0 to 2, the new progress settings
                // here are enabled, since the ProgressSettings defaults are used unchanged.
                this.UseList = false;
                this.ListField = string.Empty;
                this.Parallel = false;
                this.ProgressSettings = new ProgressSettings();
                // Unlike the padding in the version branches, the first default connector here
                // gets true and the other nine get false.
                this.Connector = new KonnectorSettings[] { 
                    new KonnectorSettings(new Connector(new Guid("{9AC3FD0C-5753-42fc-907A-587948AC9585}")), true), new KonnectorSettings(new Connector(new Guid("{9AC3FD0C-5753-42fc-907A-587948AC9585}")), false), new KonnectorSettings(new Connector(new Guid("{9AC3FD0C-5753-42fc-907A-587948AC9585}")), false), new KonnectorSettings(new Connector(new Guid("{9AC3FD0C-5753-42fc-907A-587948AC9585}")), false), new KonnectorSettings(new Connector(new Guid("{9AC3FD0C-5753-42fc-907A-587948AC9585}")), false), new KonnectorSettings(new Connector(new Guid("{9AC3FD0C-5753-42fc-907A-587948AC9585}")), false), new KonnectorSettings(new Connector(new Guid("{9AC3FD0C-5753-42fc-907A-587948AC9585}")), false), new KonnectorSettings(new Connector(new Guid("{9AC3FD0C-5753-42fc-907A-587948AC9585}")), false), new KonnectorSettings(new Connector(new Guid("{9AC3FD0C-5753-42fc-907A-587948AC9585}")), false), 
                    new KonnectorSettings(new Connector(new Guid("{9AC3FD0C-5753-42fc-907A-587948AC9585}")), false)
                 };
            }
            // Only the catch path reaches this line; every successful branch returns inside the
            // switch.
            return this;
        }

        /// <summary>
        /// Wraps the stream in a new Serializer and writes the version 5 layout to it.
        /// </summary>
        internal void Serialize(string stringId, Stream output)
        {
            this.Serialize(new Serializer(output));
        }

        public void Serialize(Serializer writer)
        {
            // The field order must match case 5 of Deserialize: list flag, list field, parallel
            // flag, progress record, connector count, then each connector.
            writer.Write(5);
            writer.Write(this.UseList);
            writer.Write(this.ListField);
            writer.Write(this.Parallel);
            this.ProgressSettings.Serialize(writer);
            // Writes the actual array length. Deserialize accepts at most ten entries, so a longer
            // array written here would not read back and would be replaced by defaults.
            writer.Write(this.Connector.Length);
            for (int i = 0; i < this.Connector.Length; i++)
            {
                this.Connector[i].Serialize(writer);
            }
        }

        /// <summary>
        /// The settings singleton is created for this id, serial number and license level and saved
        /// before the dialog opens. The dialog then receives this object and is disposed once its
        /// modal run ends.
        /// </summary>
        internal void Setup(ExportConnector connector, string stringId, IList<IExporter> exporters, IJob job, IDictionary<string, string> releaseData, IApplication licenseData)
        {
            ExportConnectorSettings.CreateInstance(stringId, licenseData.SerialNumber, licenseData.LicenseLevel);
            ExportConnectorSettings.Instance.Save();
            using (Dialog.SetupDialog setupDialog = new Dialog.SetupDialog(this, connector, job, releaseData, licenseData))
            {
                setupDialog.ShowDialog();
            }
        }

        public Guid TypeId
        {
            get
            {
                // This fixed GUID identifies the settings type; a new Guid is built on each read,
                // but its value never changes.
                return new Guid(0x5c1a7d36, 0x53b7, 0x49dd, 0xa6, 0x10, 0x2c, 0x1a, 0xcc, 0xad, 0xf0, 0x14);
            }
        }

        public string Label
        {
            get
            {
                return "Multi";
            }
        }
    }
}
