/*
 * Checks that the connector's stored settings survive a save and load unchanged, that older
 * layouts written by hand load with defaults for the fields they lack, and that cut-off data falls
 * back to defaults. Load passes bytes through the connector's DeserializeSettings and
 * SerializeSettings and reads the result into a new MultiSettings, so each test sees what the
 * connector kept rather than what it was given. Bytes and WriteConnector build raw streams with
 * Serializer field by field, so their order must match what the reader expects.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using GALRANIA.Common;
using TaltaZa;
using Xunit;

// The connector keeps process-wide state (licence, temp folder, progress window): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TaltaZa.Tests
{
    /// <summary>
    /// The connector's settings as the host stores them: SerializeSettings / DeserializeSettings.
    /// </summary>
    public class SettingsTests
    {
        /// <summary>
        /// Connector Guid that every stream slot not filled from the data carries after loading.
        /// </summary>
        private static readonly Guid Unused = new Guid("{9AC3FD0C-5753-42fc-907A-587948AC9585}");

        private static byte[] Bytes(Action<Serializer> write)
        {
            MemoryStream stream = new MemoryStream();
            write(new Serializer(stream));
            return stream.ToArray();
        }

        /// <summary>Loads bytes through the connector and reads back what it keeps.</summary>
        private static MultiSettings Load(byte[] data)
        {
            // Going through the connector rather than MultiSettings directly means any defaults
            // and upgrades the connector applies show up in the returned object.
            ExportConnector connector = new ExportConnector();
            connector.DeserializeSettings(new MemoryStream(data));
            MemoryStream output = new MemoryStream();
            connector.SerializeSettings(output);
            return (MultiSettings)new MultiSettings().Deserialize(new Deserializer(new MemoryStream(output.ToArray())));
        }

        private static byte[] Save(MultiSettings settings)
        {
            MemoryStream stream = new MemoryStream();
            settings.Serialize("Multi Export", stream);
            return stream.ToArray();
        }

        [Fact]
        public void RoundTripKeepsEveryField()
        {
            // Empty data yields the default settings, with a full set of streams to fill in.
            MultiSettings settings = Load(new byte[0]);
            settings.UseList = true;
            settings.ListField = "Streams";
            settings.Parallel = true;
            settings.ProgressSettings.Enabled = true;
            settings.ProgressSettings.MaxLines = 7;
            settings.ProgressSettings.CloseDuringValidation = false;
            settings.ProgressSettings.Location = ProgressSettings.PopupLocation.TopLeft;
            settings.ProgressSettings.TopMargin = 1;
            settings.ProgressSettings.LeftMargin = 2;
            settings.ProgressSettings.BottomMargin = 3;
            settings.ProgressSettings.RightMargin = 4;
            // Values depend on i so a mix-up between slots shows; for stream 9 this gives the
            // description "Stream 9" in quotes followed by <BatchName>, and a maximum of 30 by
            // 40.25 + 9 = 49.25 cm.
            for (int i = 0; i < settings.Connector.Length; i++)
            {
                KonnectorSettings k = settings.Connector[i];
                k.Enabled = i % 2 == 0;
                k.Description = "\"Stream " + i + "\"<BatchName>";
                k.SplitBatch = true;
                k.SplitBatchField = "Customer" + i;
                k.DocumentSelection = Selection.List;
                k.DocumentsList = "1-" + (i + 1);
                k.DocumentsField = "Docs" + i;
                k.ImageSelection = Selection.Field;
                k.OfSize = true;
                k.ImageList = "-1";
                k.MinimumCm = new SizeF(1.5f + i, 2.5f);
                k.MaximumCm = new SizeF(30f, 40.25f + i);
                k.OfResolution = true;
                k.Resolution = 300 + i;
                k.Rescale = true;
                k.Scale = i % 5;
                k.Quality = 60 + i;
                k.ConvertToBw = true;
                k.FaintText = i % 3;
                k.Connector.Guid = Guid.NewGuid();
                // Connector settings are keyed by the stream's own Guid and exporter settings by a
                // fresh one, so each dictionary holds exactly one entry.
                k.Connector.ConnectorSettings[k.Connector.Guid] = new byte[] { 1, 2, (byte)i };
                k.Connector.ExporterSettings[Guid.NewGuid()] = new byte[] { 9, (byte)i };
            }
            byte[] saved = Save(settings);

            MultiSettings loaded = Load(saved);

            // Equal bytes on a second save show nothing was lost or changed; the checks after it
            // spot-check fields by value.
            Assert.Equal(saved, Save(loaded));
            KonnectorSettings last = loaded.Connector[9];
            Assert.Equal("Streams", loaded.ListField);
            Assert.True(loaded.Parallel);
            Assert.Equal(ProgressSettings.PopupLocation.TopLeft, loaded.ProgressSettings.Location);
            Assert.False(loaded.ProgressSettings.CloseDuringValidation);
            Assert.Equal("\"Stream 9\"<BatchName>", last.Description);
            Assert.Equal(new SizeF(30f, 49.25f), last.MaximumCm);
            Assert.Equal(new byte[] { 1, 2, 9 }, last.Connector.ConnectorSettings[last.Connector.Guid]);
            Assert.Equal(new byte[] { 9, 9 }, last.Connector.ExporterSettings.Values.Single());
        }

        /// <summary>
        /// Writes a stream's connector part: its Guid, its connector settings with one entry under
        /// that Guid, then empty exporter settings.
        /// </summary>
        private static void WriteConnector(Serializer w, Guid guid)
        {
            w.Write(guid);
            w.WriteConnectorSettings(new System.Collections.Generic.Dictionary<Guid, byte[]> { { guid, new byte[] { 5 } } });
            w.WriteConnectorSettings(new System.Collections.Generic.Dictionary<Guid, byte[]>());
        }

        [Fact]
        public void OlderFormatsLoadWithTheirDefaults()
        {
            Guid first = Guid.NewGuid();
            Guid second = Guid.NewGuid();
            byte[] data = Bytes(w =>
            {
                w.Write(4);                 // MultiSettings version 4
                w.Write(true);              // UseList
                w.Write("Streams");
                w.Write(true);              // Parallel
                w.Write(true);              // progress enabled
                w.Write(2);                 // location, then top, left, bottom, right, max lines
                w.Write(11); w.Write(12); w.Write(13); w.Write(14);
                w.Write(5);
                w.Write(2);                 // two streams
                // KonnectorSettings version 0: no enabled flag, description converted
                w.Write(0);
                // Version 0 keeps the description as plain text; the loader turns it into the
                // quoted form, so Inv"oice becomes "Inv"<Quote>"oice".
                w.Write("Inv\"oice");
                // The selection and list written here land on the images, as asserted below, while
                // the document selection keeps its default of All.
                w.Write((int)Selection.List); w.Write(true); w.Write("1-2");
                // Of these four sizes only the last two are checked, as MaximumCm.
                w.Write(1f); w.Write(2f); w.Write(3f); w.Write(4f);
                w.Write(true); w.Write(150);
                WriteConnector(w, first);
                // KonnectorSettings version 6: scale and quality but no rescale flag
                w.Write(6);
                // From version 6 the stream starts with its enabled flag, here false.
                w.Write(false);
                w.Write("\"x\"");
                w.Write(true); w.Write("Customer");
                w.Write((int)Selection.Field); w.Write("2"); w.Write("Docs");
                w.Write((int)Selection.All); w.Write(false); w.Write("");
                w.Write(5f); w.Write(6f); w.Write(7f); w.Write(8f);
                w.Write(false); w.Write(300);
                // Scale 3 and quality 70; with no rescale flag in this version, Rescale loads as
                // false.
                w.Write(3); w.Write(70);
                w.Write(true); w.Write(2);
                WriteConnector(w, second);
            });

            MultiSettings loaded = Load(data);

            Assert.True(loaded.UseList);
            Assert.True(loaded.Parallel);
            ProgressSettings progress = loaded.ProgressSettings;
            Assert.Equal(new[] { 2, 11, 12, 13, 14, 5 }, new[] { (int)progress.Location, progress.TopMargin, progress.LeftMargin, progress.BottomMargin, progress.RightMargin, progress.MaxLines });
            // Only two streams were written, yet ten come back: the rest are padded with disabled
            // slots.
            Assert.Equal(10, loaded.Connector.Length);

            // Fields a version 0 stream lacks come out as Enabled true, ConvertToBw false,
            // FaintText 1 and Quality 82.
            KonnectorSettings v0 = loaded.Connector[0];
            Assert.True(v0.Enabled);
            Assert.Equal("\"Inv\"<Quote>\"oice\"", v0.Description);
            Assert.Equal(Selection.All, v0.DocumentSelection);
            Assert.Equal(Selection.List, v0.ImageSelection);
            Assert.Equal("1-2", v0.ImageList);
            Assert.Equal(new SizeF(3f, 4f), v0.MaximumCm);
            Assert.Equal(150, v0.Resolution);
            Assert.False(v0.ConvertToBw);
            Assert.Equal(1, v0.FaintText);
            Assert.Equal(82, v0.Quality);
            Assert.Equal(first, v0.Connector.Guid);

            KonnectorSettings v6 = loaded.Connector[1];
            Assert.False(v6.Enabled);
            Assert.Equal("\"x\"", v6.Description);
            Assert.True(v6.SplitBatch);
            Assert.Equal(Selection.Field, v6.DocumentSelection);
            Assert.Equal("Docs", v6.DocumentsField);
            Assert.False(v6.Rescale);
            Assert.Equal(3, v6.Scale);
            Assert.Equal(70, v6.Quality);
            Assert.True(v6.ConvertToBw);
            Assert.Equal(2, v6.FaintText);
            Assert.Equal(second, v6.Connector.Guid);

            Assert.All(loaded.Connector.Skip(2), k => { Assert.False(k.Enabled); Assert.Equal(Unused, k.Connector.Guid); });
        }

        [Fact]
        public void TruncatedSettingsFallBackToDefaults()
        {
            // Version 5 followed only by UseList, then the data ends.
            byte[] data = Bytes(w => { w.Write(5); w.Write(true); });

            MultiSettings loaded = Load(data);

            // UseList comes back false although true was written, so the partly read values are
            // dropped and every field takes its default, not just the missing tail.
            Assert.False(loaded.UseList);
            Assert.False(loaded.Parallel);
            Assert.True(loaded.ProgressSettings.Enabled);
            // Defaults: progress window on with 20 lines, and ten streams with only the first
            // enabled.
            Assert.Equal(20, loaded.ProgressSettings.MaxLines);
            Assert.Equal(10, loaded.Connector.Length);
            Assert.True(loaded.Connector[0].Enabled);
            Assert.All(loaded.Connector.Skip(1), k => Assert.False(k.Enabled));
            Assert.All(loaded.Connector, k => Assert.Equal(Unused, k.Connector.Guid));
        }
    }
}
