/*
 * Integration tests that build batch folders of TIFF pages and index.txt files under a per-test
 * temporary root, serialize a ten-slot MultiSettings to settings.bin, and run the export command
 * through Program.Main with the console captured. They then read back what the sample connectors
 * wrote. The constructor points XDG_CONFIG_HOME and CB_PROGRESS_LOG into the root, and Dispose
 * restores the variables and deletes the root. Within a test the order is MakeDocument or
 * WriteMarkedPage, then Stream and Settings, then Export, then Written, Pixels, Page or Exported
 * to inspect the results, with m_Console carrying the captured output into assertion messages. The
 * last two tests call PDF helpers directly.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using BitMiracle.LibTiff.Classic;
using GALRANIA.Common;
using Kofax.Eclipse.Base;
using TaltaZa;
using Xunit;
using LibTiff = BitMiracle.LibTiff.Classic.Tiff;

namespace TaltaZa.Tests
{
    /// <summary>
    /// Exports run alone: they redirect the console and the user's configuration folder.
    /// </summary>
    [CollectionDefinition("Export", DisableParallelization = true)]
    public class ExportCollection
    {
    }

    /// <summary>
    /// Releases through the stand-in host's own export routine (KofaxExpress export SETTINGS BATCH)
    /// into the sample connectors, which write &lt;folder&gt;/&lt;batch&gt;/&lt;document&gt;/&lt;page&gt;_&lt;file&gt;
    /// and index.txt. There is no activation code, so every export runs in demonstration mode.
    /// </summary>
    [Collection("Export")]
    public class ExportTests : IDisposable
    {
        /// <summary>
        /// Connector identifier given to every padding slot that Settings fills in; those slots are
        /// created with enabled set to false.
        /// </summary>
        private static readonly Guid Unused = new Guid("{9AC3FD0C-5753-42fc-907A-587948AC9585}");
        /// <summary>
        /// Both sample connectors are shared by all tests; their Id keys both the Connector built
        /// in Stream and the byte entry that holds the output folder.
        /// </summary>
        private static readonly IScript MultiPage = new KofaxExpress.SampleMultiPageConnector();
        private static readonly IScript SinglePage = new KofaxExpress.SampleSinglePageConnector();

        /// <summary>
        /// A fresh folder per test instance, since xUnit constructs the class once per test; it
        /// holds batches, output folders, settings.bin, config and progress.log.
        /// </summary>
        private readonly string m_Root = Path.Combine(Path.GetTempPath(), "ExportTests." + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Saved before the constructor overrides the variable so Dispose can put it back; if it
        /// was unset, passing null back removes the variable.
        /// </summary>
        private readonly string m_OldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        /// <summary>
        /// Filled in Export's finally block, so it holds the output even when Main throws; tests
        /// pass it as the failure message of their exit-code assertions.
        /// </summary>
        private string m_Console;

        public ExportTests()
        {
            // A fresh configuration folder: no connector data file, no application profile left over.
            Directory.CreateDirectory(m_Root);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(m_Root, "config"));
            // The stand-in progress window logs what it is sent here.
            Environment.SetEnvironmentVariable("CB_PROGRESS_LOG", Out("progress.log"));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_OldConfig);
            Environment.SetEnvironmentVariable("CB_PROGRESS_LOG", null);
            // The recursive delete removes inputs and every connector output together; it runs
            // after both variables are reset, so a failing delete still leaves the environment
            // restored.
            Directory.Delete(m_Root, true);
        }

        /// <summary>A document folder: its index.txt ("Label=Value|...") and pages given as width, height, dpi.</summary>
        private void MakeDocument(string batch, int number, string index, params int[] pages)
        {
            // Document numbers are zero-padded to three digits, so document 1 becomes folder 001.
            string folder = Path.Combine(m_Root, batch, number.ToString("000"));
            Directory.CreateDirectory(folder);
            // The "|" separators become line breaks, so "Customer=ACME|Invoice=1001" is written as
            // two Label=Value lines.
            File.WriteAllText(Path.Combine(folder, "index.txt"), index.Replace("|", Environment.NewLine));
            // Pages come in triples, so the array length must be a multiple of three: 200, 100,
            // 200, 210, 100, 200 gives p001.tif at 200x100 and p002.tif at 210x100, both at 200
            // dpi.
            for (int i = 0; i < pages.Length; i += 3)
            {
                WritePage(Path.Combine(folder, string.Format("p{0:000}.tif", i / 3 + 1)), pages[i], pages[i + 1], pages[i + 2]);
            }
        }

        /// <summary>A 24-bit colour TIFF page of one colour, with its resolution.</summary>
        private static void WritePage(string file, int width, int height, int dpi)
        {
            using (LibTiff tif = LibTiff.Open(file, "w"))
            {
                tif.SetField(TiffTag.IMAGEWIDTH, width);
                tif.SetField(TiffTag.IMAGELENGTH, height);
                tif.SetField(TiffTag.SAMPLESPERPIXEL, 3);
                tif.SetField(TiffTag.BITSPERSAMPLE, 8);
                tif.SetField(TiffTag.PHOTOMETRIC, Photometric.RGB);
                tif.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
                // One strip covers every row of the page.
                tif.SetField(TiffTag.ROWSPERSTRIP, height);
                tif.SetField(TiffTag.XRESOLUTION, (float)dpi);
                tif.SetField(TiffTag.YRESOLUTION, (float)dpi);
                tif.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
                // Byte i belongs to channel i % 3, so each pixel is R=40, G=200, B=200; the same
                // row is written on every line, giving one uniform colour whose size and
                // resolution are what the tests check.
                byte[] row = Enumerable.Range(0, width * 3).Select(i => (byte)(i % 3 == 0 ? 40 : 200)).ToArray();
                for (int y = 0; y < height; y++)
                {
                    tif.WriteScanline(row, y);
                }
            }
        }

        /// <summary>
        /// Reads width and height into size and returns the whole image as packed RGBA ints; if
        /// ReadRGBAImage fails, the test fails here.
        /// </summary>
        private static int[] Pixels(string file, out Size size)
        {
            using (LibTiff tif = LibTiff.Open(file, "r"))
            {
                size = new Size(tif.GetField(TiffTag.IMAGEWIDTH)[0].ToInt(), tif.GetField(TiffTag.IMAGELENGTH)[0].ToInt());
                int[] raster = new int[size.Width * size.Height];
                Assert.True(tif.ReadRGBAImage(size.Width, size.Height, raster));
                return raster;
            }
        }

        /// <summary>
        /// What a sample connector wrote: per document "batch/document Invoice page:WxH ...".
        /// </summary>
        private static string[] Written(string folder)
        {
            // A stream that wrote nothing has no folder, so an empty array is returned instead of
            // throwing.
            if (!Directory.Exists(folder))
            {
                return new string[0];
            }
            // Walks output/batch/document and sorts document paths ordinally, so batches and then
            // documents come in name order, giving for example "ACME/001 1001 01:200x100
            // 02:210x100". Substring(8) drops "Invoice=", and the first two characters of each
            // file name are its page prefix. Single throws unless index.txt has exactly one
            // Invoice line.
            return Directory.GetDirectories(folder).SelectMany(Directory.GetDirectories).OrderBy(d => d, StringComparer.Ordinal)
                .Select(d => Path.GetFileName(Path.GetDirectoryName(d)) + "/" + Path.GetFileName(d) + " "
                    + File.ReadAllLines(Path.Combine(d, "index.txt")).Single(l => l.StartsWith("Invoice=")).Substring(8)
                    + string.Concat(Directory.GetFiles(d, "*.tif").OrderBy(f => f, StringComparer.Ordinal).Select(f =>
                    {
                        Size size;
                        // Only the size is used, but reading the raster also asserts that the
                        // written file decodes.
                        Pixels(f, out size);
                        return " " + Path.GetFileName(f).Substring(0, 2) + ":" + size.Width + "x" + size.Height;
                    })))
                .ToArray();
        }

        /// <summary>An enabled stream into the sample connector, writing into folder.</summary>
        private static KonnectorSettings Stream(IScript connector, string folder)
        {
            // The second argument enables the stream; the output folder goes in as UTF-8 bytes
            // under the connector's own Id.
            KonnectorSettings stream = new KonnectorSettings(new Connector(connector.Id), true);
            stream.Connector.ConnectorSettings[connector.Id] = Encoding.UTF8.GetBytes(folder);
            return stream;
        }

        /// <summary>The streams in slots 1, 2, ... (null: a disabled slot); progress off.</summary>
        private static MultiSettings Settings(bool parallel, params KonnectorSettings[] streams)
        {
            MultiSettings settings = new MultiSettings();
            // Tests that route documents by an index field overwrite ListField and set UseList
            // themselves.
            settings.ListField = string.Empty;
            settings.Parallel = parallel;
            settings.ProgressSettings = new ProgressSettings();
            settings.ProgressSettings.Enabled = false;
            // There are always ten slots: slot i takes streams[i] when it is present and not null,
            // else a disabled slot for Unused, so Settings(true, first, null, third) puts first in
            // slot 1 and third in slot 3.
            settings.Connector = Enumerable.Range(0, 10).Select(i =>
                i < streams.Length && streams[i] != null ? streams[i] : new KonnectorSettings(new Connector(Unused), false)).ToArray();
            return settings;
        }

        /// <summary>
        /// Stores the settings as the host does and runs "KofaxExpress export" on the batch folder;
        /// returns the exit code and keeps what it printed in m_Console.
        /// </summary>
        private int Export(MultiSettings settings, string batch)
        {
            // The settings file in the shared root is rewritten on every call, serialized under
            // ExportConnector.StringId.
            string settingsFile = Path.Combine(m_Root, "settings.bin");
            using (FileStream output = File.Create(settingsFile))
            {
                settings.Serialize(ExportConnector.StringId, output);
            }
            // Output and error go to one writer, so error lines and normal lines keep their
            // relative order in m_Console.
            StringWriter console = new StringWriter();
            TextWriter oldOut = Console.Out;
            TextWriter oldError = Console.Error;
            Console.SetOut(console);
            Console.SetError(console);
            try
            {
                // Main's return value is the exit code that tests compare with 0 or 1.
                return KofaxExpress.Program.Main(new[] { "export", settingsFile, Path.Combine(m_Root, batch),
                    "--serial", "S-1234-5678", "--level", "Professional" });
            }
            finally
            {
                // Restoring in finally means a throwing Main cannot leave later code writing into
                // this writer.
                Console.SetOut(oldOut);
                Console.SetError(oldError);
                m_Console = console.ToString();
            }
        }

        /// <summary>
        /// Every input, output folder and log sits directly under m_Root.
        /// </summary>
        private string Out(string name)
        {
            return Path.Combine(m_Root, name);
        }

        /// <summary>
        /// Streams run one after another. The split stream groups by Customer, so ACME documents 1
        /// and 3 land in batch ACME renumbered 001 and 002, and Globex's only document becomes 001.
        /// The list stream takes documents 2 and 3 and, with image list "-1", only their last page:
        /// 220x100 and 240x100, renumbered 001 and 002, each as page 01.
        /// </summary>
        [Fact]
        public void StreamByStreamSplitsByFieldValueAndRenumbersGatheredDocuments()
        {
            MakeDocument("S", 1, "Customer=ACME|Invoice=1001", 200, 100, 200, 210, 100, 200);
            MakeDocument("S", 2, "Customer=Globex|Invoice=1002", 220, 100, 200);
            MakeDocument("S", 3, "Customer=ACME|Invoice=1003", 230, 100, 200, 240, 100, 200);
            KonnectorSettings split = Stream(MultiPage, Out("split"));
            split.SplitBatch = true;
            split.SplitBatchField = "Customer";
            KonnectorSettings lists = Stream(SinglePage, Out("lists"));
            lists.DocumentSelection = Selection.List;
            lists.DocumentsList = "2-3";
            lists.ImageSelection = Selection.List;
            lists.ImageList = "-1";

            Assert.True(0 == Export(Settings(false, split, lists), "S"), m_Console);

            Assert.Equal(new[] { "ACME/001 1001 01:200x100 02:210x100", "ACME/002 1003 01:230x100 02:240x100", "Globex/001 1002 01:220x100" },
                Written(Out("split")));
            Assert.Equal(new[] { "S/001 1002 01:220x100", "S/002 1003 01:240x100" }, Written(Out("lists")));
            // Settings turns progress off, so the log path set in the constructor must never be
            // created.
            Assert.False(File.Exists(Out("progress.log")));
        }

        /// <summary>
        /// Streams run in parallel, routed by the Streams field: "3, 1" reaches streams 1 and 3,
        /// and "13" does not reach stream 3. Stream 1 lists documents 1, 2 and the last, 5, but
        /// document 2 is not routed to it. Only pages at 300 dpi stay, so 1001 keeps 600x640 and
        /// 1005 keeps 640x680 as page 01. Documents keep their batch numbers here.
        /// </summary>
        [Fact]
        public void DocumentByDocumentRoutesByListFieldAndFiltersPages()
        {
            MakeDocument("B", 1, "Invoice=1001|Streams=3, 1", 600, 640, 300, 150, 160, 150);
            MakeDocument("B", 2, "Invoice=1002|Streams=3", 300, 320, 300, 140, 150, 150);
            MakeDocument("B", 3, "Invoice=1003|Streams=13", 310, 330, 300);
            MakeDocument("B", 4, "Invoice=1004|Streams=1", 620, 660, 300);
            MakeDocument("B", 5, "Invoice=1005|Streams=1, 3", 130, 140, 150, 640, 680, 300);
            // Stream 1: documents 1, 2 and 5, pages at 300 dpi.
            KonnectorSettings first = Stream(MultiPage, Out("1"));
            first.DocumentSelection = Selection.List;
            first.DocumentsList = "1-2,-1";
            first.OfResolution = true;
            first.Resolution = 300;
            // Stream 3 (slot 2 unused): first page where it is at most 3 x 3 cm.
            KonnectorSettings third = Stream(SinglePage, Out("3"));
            third.ImageSelection = Selection.List;
            third.ImageList = "1";
            third.OfSize = true;
            // At 300 dpi a 600-pixel side is 2 inches, 5.08 cm, so document 1's first page is too
            // large and the document drops out. 300x320 at 300 dpi is 2.54 x 2.71 cm and 130x140
            // at 150 dpi is 2.20 x 2.37 cm, so documents 2 and 5 pass.
            third.MinimumCm = new SizeF(1f, 1f);
            third.MaximumCm = new SizeF(3f, 3f);
            MultiSettings settings = Settings(true, first, null, third);
            settings.UseList = true;
            settings.ListField = "Streams";

            Assert.True(0 == Export(settings, "B"), m_Console);

            Assert.Equal(new[] { "B/001 1001 01:600x640", "B/005 1005 01:640x680" }, Written(Out("1")));
            Assert.Equal(new[] { "B/002 1002 01:300x320", "B/005 1005 01:130x140" }, Written(Out("3")));
        }

        /// <summary>
        /// Eleven one-page documents, or one document of 101 pages, exceeds the limits quoted in
        /// the message; the export returns 1, prints the error and creates no output folder.
        /// </summary>
        [Theory]
        [InlineData(11, 1)]
        [InlineData(1, 101)]
        public void DemonstrationModeRefusesBatchesOverTheLimits(int documents, int pages)
        {
            for (int number = 1; number <= documents; number++)
            {
                // The triple 20, 10, 100 is repeated once per page and flattened, so every page is
                // 20x10 pixels at 100 dpi.
                MakeDocument("D", number, "Invoice=" + number, Enumerable.Repeat(new[] { 20, 10, 100 }, pages).SelectMany(p => p).ToArray());
            }

            Assert.Equal(1, Export(Settings(false, Stream(MultiPage, Out("out"))), "D"));

            Assert.Contains("Error: You are currently running in demonstration mode, only batches containing up to 10 documents or a total of 100 images can be exported."
                + Environment.NewLine + "Please delete some documents or images and try again." + Environment.NewLine
                + "To switch the selected export connector to production mode, click 'Activate...' in the export setup dialog.", m_Console);
            Assert.False(Directory.Exists(Out("out")));
        }

        /// <summary>
        /// Exactly 10 documents of 10 pages, 100 images, are still accepted, but every exported
        /// page keeps its size while its pixels differ from the source.
        /// </summary>
        [Fact]
        public void DemonstrationModeStampsEveryPageAtTheLimits()
        {
            for (int number = 1; number <= 10; number++)
            {
                MakeDocument("D", number, "Invoice=" + number, Enumerable.Repeat(new[] { 120, 90, 100 }, 10).SelectMany(p => p).ToArray());
            }

            Assert.True(0 == Export(Settings(false, Stream(MultiPage, Out("out"))), "D"), m_Console);

            string[] exported = Directory.GetFiles(Path.Combine(Out("out"), "D"), "*.tif", SearchOption.AllDirectories);
            Assert.Equal(100, exported.Length);
            Assert.All(exported, file =>
            {
                string name = Path.GetFileName(file);
                // Maps an exported file back to its source: the document folder name is shared,
                // and a name starting "07" points to p007.tif, which works for these two-digit
                // page numbers.
                string source = Path.Combine(m_Root, "D", Path.GetFileName(Path.GetDirectoryName(file)), "p0" + name.Substring(0, 2) + ".tif");
                Size size, sourceSize;
                int[] pixels = Pixels(file, out size);
                int[] sourcePixels = Pixels(source, out sourceSize);
                // The part of the exported name after "NN_" must differ from the source file name.
                Assert.NotEqual(name.Substring(3), Path.GetFileName(source));
                Assert.Equal(sourceSize, size);
                // Equal size but different pixels shows that the page content changed on export.
                Assert.NotEqual(sourcePixels, pixels);
            });
        }

        /// <summary>
        /// Streams 1 and 3 each get a description, and with progress enabled the log must equal
        /// texts, each expanded to "Default Job - P", the text and "----"; the serial row gives two
        /// such blocks and the parallel row four.
        /// </summary>
        [Theory]
        [InlineData(false, "1 Doc 0 of P", "3 1001")]
        [InlineData(true, "1 Doc 1 of P", "2 1001", "1 Doc 2 of P", "2 1002")]
        public void ProgressShowsEachStreamWithItsLevelAndCloses(bool parallel, params string[] texts)
        {
            MakeDocument("P", 1, "Invoice=1001", 20, 10, 100);
            MakeDocument("P", 2, "Invoice=1002", 20, 10, 100);
            KonnectorSettings first = Stream(MultiPage, Out("1"));
            // Quoted parts are literal text and angle-bracket tags are filled in, as the expected
            // "Doc 1 of P" and "Doc 2 of P" lines show for the parallel run.
            first.Description = "\"Doc \"<DocumentNumber>\" of \"<BatchName>";
            KonnectorSettings third = Stream(SinglePage, Out("3"));
            third.Description = "<IndexValue1>";
            MultiSettings settings = Settings(parallel, first, null, third);
            settings.ProgressSettings.Enabled = true;

            Assert.True(0 == Export(settings, "P"), m_Console);

            Assert.Equal(texts.SelectMany(text => new[] { "Default Job - P", text, "----" }), File.ReadAllLines(Out("progress.log")));
            // No process named CB_Progress may remain once Export has returned.
            Assert.Empty(System.Diagnostics.Process.GetProcessesByName("CB_Progress"));
        }
    
        /// <summary>A 400 x 300 page at 200 dpi: black top left, faint grey (200) bottom right, else white.</summary>
        private static void WriteMarkedPage(string file, bool bitonal)
        {
            using (LibTiff tif = LibTiff.Open(file, "w"))
            {
                tif.SetField(TiffTag.IMAGEWIDTH, 400);
                tif.SetField(TiffTag.IMAGELENGTH, 300);
                tif.SetField(TiffTag.SAMPLESPERPIXEL, bitonal ? 1 : 3);
                tif.SetField(TiffTag.BITSPERSAMPLE, bitonal ? 1 : 8);
                tif.SetField(TiffTag.PHOTOMETRIC, bitonal ? Photometric.MINISWHITE : Photometric.RGB);
                tif.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
                tif.SetField(TiffTag.ROWSPERSTRIP, 300);
                tif.SetField(TiffTag.XRESOLUTION, 200f);
                tif.SetField(TiffTag.YRESOLUTION, 200f);
                tif.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
                for (int y = 0; y < 300; y++)
                {
                    // A new row is allocated per line because bitonal bits are OR-ed in; 50 bytes
                    // hold 400 one-bit pixels and 1200 bytes hold 400 RGB pixels.
                    byte[] row = new byte[bitonal ? 50 : 1200];
                    for (int x = 0; x < 400; x++)
                    {
                        // The 80x60 block at the top left is black (0), the 80x60 block at the
                        // bottom right is grey 200, and the rest is white (255).
                        byte grey = (byte)(x < 80 && y < 60 ? 0 : x >= 320 && y >= 240 ? 200 : 255);
                        if (bitonal)
                        {
                            // With MINISWHITE a set bit is black, filled most significant bit
                            // first, so x = 9 sets 0x40 in byte 1; grey 200 is not black, so the
                            // bitonal page has only the black corner.
                            row[x / 8] |= (byte)(grey == 0 ? 0x80 >> (x % 8) : 0);
                        }
                        else
                        {
                            row[3 * x] = row[3 * x + 1] = row[3 * x + 2] = grey;
                        }
                    }
                    tif.WriteScanline(row, y);
                }
            }
        }

        /// <summary>The exported page's bits per sample, compression, resolution and pixels (top row first).</summary>
        private static int[] Page(string file, out string format)
        {
            using (LibTiff tif = LibTiff.Open(file, "r"))
            {
                int width = tif.GetField(TiffTag.IMAGEWIDTH)[0].ToInt();
                int height = tif.GetField(TiffTag.IMAGELENGTH)[0].ToInt();
                // Gives for example "400x300 1bit ... 200dpi", with the compression printed by its
                // enum name, such as JPEG.
                format = string.Format("{0}x{1} {2}bit {3} {4}dpi", width, height, tif.GetField(TiffTag.BITSPERSAMPLE)[0].ToInt(),
                    (Compression)tif.GetField(TiffTag.COMPRESSION)[0].ToInt(), tif.GetField(TiffTag.XRESOLUTION)[0].ToFloat());
                int[] raster = new int[width * height];
                // TOPLEFT orientation makes index y * width + x address row y counted from the
                // top.
                Assert.True(tif.ReadRGBAImageOriented(width, height, raster, Orientation.TOPLEFT));
                // The mask drops the alpha byte, leaving black as 0 and white as 0xFFFFFF.
                return raster.Select(p => p & 0xFFFFFF).ToArray();
            }
        }

        private string Exported(string stream, int page)
        {
            // Page 1 matches "01_*.tif" in document 001 of batch W, and Single demands exactly one
            // such file.
            return Directory.GetFiles(Path.Combine(Out(stream), "W", "001"), page.ToString("00") + "_*.tif").Single();
        }

        /// <summary>
        /// One document with a colour page and a bitonal page goes to four streams: a plain copy,
        /// black and white with FaintText 0, black and white with FaintText 2, and a rescaled copy.
        /// </summary>
        [Fact]
        public void ColourPagesAreConvertedToBlackAndWhiteOrRescaled()
        {
            Directory.CreateDirectory(Path.Combine(m_Root, "W", "001"));
            File.WriteAllText(Path.Combine(m_Root, "W", "001", "index.txt"), "Invoice=1");
            WriteMarkedPage(Path.Combine(m_Root, "W", "001", "p1.tif"), false);
            WriteMarkedPage(Path.Combine(m_Root, "W", "001", "p2.tif"), true);
            KonnectorSettings low = Stream(MultiPage, Out("low"));
            low.ConvertToBw = true;
            low.FaintText = 0;
            KonnectorSettings high = Stream(MultiPage, Out("high"));
            high.ConvertToBw = true;
            high.FaintText = 2;
            KonnectorSettings half = Stream(MultiPage, Out("half"));
            half.Rescale = true;
            half.Scale = 3;
            half.Quality = 75;

            Assert.True(0 == Export(Settings(true, Stream(MultiPage, Out("plain")), low, high, half), "W"), m_Console);

            string format;
            int[] lowPixels = Page(Exported("low", 1), out format);
            Assert.Matches("^400x300 1bit .* 200dpi$", format);
            int[] highPixels = Page(Exported("high", 1), out format);
            // Pixel (20, 20) lies in the black block and (380, 280) in the faint block: at
            // FaintText 0 the faint grey turns white, at 2 it turns black, and black stays black
            // in both.
            Assert.Equal(0, lowPixels[20 * 400 + 20]);
            Assert.Equal(0xFFFFFF, lowPixels[280 * 400 + 380]);
            Assert.Equal(0, highPixels[20 * 400 + 20]);
            Assert.Equal(0, highPixels[280 * 400 + 380]);
            Page(Exported("half", 1), out format);
            // With these settings 400x300 at 200 dpi comes out as 200x150 at 100 dpi, stored as
            // 8-bit JPEG.
            Assert.Equal("200x150 8bit JPEG 100dpi", format);
            // Bitonal pages are neither converted nor rescaled.
            byte[] bitonal = File.ReadAllBytes(Exported("plain", 2));
            Assert.Equal(bitonal, File.ReadAllBytes(Exported("low", 2)));
            Assert.Equal(bitonal, File.ReadAllBytes(Exported("half", 2)));
        }

        [Fact]
        public void BitonalRenderingOfAMissingPdfFails()
        {
            // The temporary directory is opened before the conversion and closed in finally, even
            // when the assertion fails.
            TempDirectory.Open(ExportConnector.StringId, 769999999);
            try
            {
                // Assert.Throws needs the exact type, so a missing file must surface as a plain
                // Exception carrying this message.
                Assert.Equal("Unable to process the image.",
                    Assert.Throws<Exception>(() => GALRANIA.Common.PdfLib.PdfFile.ToBitonal(Out("missing.pdf"))).Message);
            }
            finally
            {
                TempDirectory.Close();
            }
        }

        [Fact]
        public void PdfTextOutsideAsciiIsBigEndianBehindItsMark()
        {
            Assert.Equal(new byte[] { 0xFE, 0xFF, 0x30, 0xA2, 0, 0x41 }, GALRANIA.Common.PdfLib.EncodingPdfText.GetBytes("\u30A2A"));
        }
    }
}
