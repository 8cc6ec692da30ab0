/*
 * Drives the connector's setup, progress and activation dialogs, and a demonstration-mode batch
 * start, through their own controls. The controls are reached by reflection on private designer
 * fields. Each test opens the setup dialog modeless with OpenSetup, sets controls and clicks
 * buttons. Any modal form that a click opens is caught by Answer's timer and handed to a callback,
 * which inspects and closes it. The tests then check what OK wrote into the shared MultiSettings
 * and release data. The constructor points XDG_CONFIG_HOME at a new temporary folder, and Dispose
 * closes leftover forms, restores the variable and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using GALRANIA.Common;
using Kofax.Eclipse.Base;
using TaltaZa.Dialog;
using Xunit;

namespace TaltaZa.Tests
{
    /// <summary>
    /// Dialogs run alone: they open windows, use the clipboard and redirect the user's configuration folder.
    /// </summary>
    [CollectionDefinition("Dialogs", DisableParallelization = true)]
    public class DialogCollection
    {
    }

    /// <summary>
    /// The connector's dialogs as the host's setup start opens them (MultiSettings.Setup), shown
    /// modeless and driven through their own handlers; the modal dialogs that a handler opens are
    /// answered from a timer. There is no activation code: the connector is in demonstration mode.
    /// </summary>
    [Collection("Dialogs")]
    public class DialogTests : IDisposable
    {
        /// <summary>
        /// A non-empty serial enables the activation button. The activation test opens the dialog
        /// once with an empty serial to show that it is disabled then.
        /// </summary>
        private const string Serial = "S-1234-5678";
        private const string Level = "Professional";
        /// <summary>
        /// An activation code that the connector refuses. It is typed into the activation dialog
        /// and also written into the connector's data file.
        /// </summary>
        private const string InvalidCode = "ABCDE-12345-ABCDE-12345-ABCDE-12345-ABCDE";
        /// <summary>
        /// The job's index field labels, in the order in which every setup field list is expected
        /// to show them.
        /// </summary>
        private static readonly string[] Fields = { "Customer", "Invoice" };
        /// <summary>
        /// The single-page sample connector's Guid, compared with what stream 1 stores after the
        /// setup test picks that connector.
        /// </summary>
        private static readonly Guid SinglePage = new KofaxExpress.SampleSinglePageConnector().Id;

        /// <summary>
        /// A folder unique to each test instance, since xUnit builds a new instance for every test.
        /// Dispose deletes it.
        /// </summary>
        private readonly string m_Root = Path.Combine(Path.GetTempPath(), "DialogTests." + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept so that Dispose can restore the variable for the tests that follow.
        /// </summary>
        private readonly string m_OldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        /// <summary>The host's settings: the defaults, as from an empty stream.</summary>
        private readonly MultiSettings m_Settings = (MultiSettings)new MultiSettings().Deserialize(new Deserializer(new MemoryStream()));
        /// <summary>
        /// OpenSetup sets this. The setup test reads from it the progress settings that OK writes.
        /// </summary>
        private Dictionary<string, string> m_ReleaseData;

        public DialogTests()
        {
            // A fresh configuration folder: no connector data file, no application profile left over.
            Directory.CreateDirectory(m_Root);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(m_Root, "config"));
        }

        public void Dispose()
        {
            // ToArray copies the list first, because closing a form removes it from
            // Application.OpenForms while the loop runs.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                form.Close();
            }
            // Restored before the folder is deleted, so no later test is left pointing at a folder
            // that no longer exists.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_OldConfig);
            Directory.Delete(m_Root, true);
        }

        /// <summary>Opens the setup dialog as MultiSettings.Setup does (fresh release data), but modeless.</summary>
        private SetupDialog OpenSetup(string serial)
        {
            // The connector's settings instance is rebuilt for this serial and level and saved
            // before the dialog is constructed, so each dialog sees the serial of its own call.
            ExportConnectorSettings.CreateInstance(ExportConnector.StringId, serial, Level);
            ExportConnectorSettings.Instance.Save();
            KofaxExpress.Job job = new KofaxExpress.Job("Default Job", Fields.Select(f => (IIndexField)new KofaxExpress.IndexField(f)).ToArray());
            // A new dictionary for each dialog, kept in the field so that tests can read what OK
            // writes into it.
            m_ReleaseData = new Dictionary<string, string>();
            SetupDialog dialog = new SetupDialog(m_Settings, new ExportConnector(), job, m_ReleaseData, new KofaxExpress.LicenseData(serial, Level));
            // Show rather than ShowDialog: the test thread keeps running and drives the controls
            // itself.
            dialog.Show();
            return dialog;
        }

        /// <summary>A designer control of a form.</summary>
        private static T Get<T>(object form, string name)
        {
            // GetField returns null for a wrong name, so a misspelt control name fails here with a
            // NullReferenceException.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static string[] Items(ComboBox list)
        {
            return list.Items.Cast<object>().Select(item => item.ToString()).ToArray();
        }

        /// <summary>The entries of a popped-up menu (it pops up as a context menu strip).</summary>
        private static ToolStripItem[] Popped(PopupMenu menu)
        {
            // PopupMenu keeps its strip in a non-public field. Single requires exactly one field
            // of type ContextMenuStrip and throws if there are none or several.
            ContextMenuStrip strip = (ContextMenuStrip)typeof(PopupMenu).GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                .Single(f => f.FieldType == typeof(ContextMenuStrip)).GetValue(menu);
            // Confirms that the preceding click really popped the menu up before its items are
            // read.
            Assert.True(strip.Visible);
            return strip.Items.Cast<ToolStripItem>().ToArray();
        }

        private static void Pick(IEnumerable<ToolStripItem> items, string text)
        {
            // Single throws unless exactly one item carries this text, so a missing or duplicated
            // entry fails the test.
            items.Single(i => i.Text == text).PerformClick();
        }

        /// <summary>A message box's caption and text.</summary>
        private static string Message(Form box)
        {
            // The caption and all label texts of the box. For example, the activation test expects
            // "Activate Export Connector: Invalid activation code.".
            return box.Text + ": " + string.Join(" ", box.Controls.OfType<Label>().Select(l => l.Text));
        }

        /// <summary>
        /// Runs action while a timer hands the first form that it opens to answer (which closes it);
        /// without answer, a form that opens is closed and fails the test. Returns what action threw.
        /// </summary>
        private static Exception Answer(Action action, Action<Form> answer = null)
        {
            // Only a form that is not in this snapshot counts as opened by action.
            Form[] before = Application.OpenForms.Cast<Form>().ToArray();
            Form opened = null;
            Exception failed = null;
            Exception thrown = null;
            using (Timer timer = new Timer())
            {
                // A Windows Forms timer ticks through the message loop, and a modal dialog runs
                // its own loop. So the timer fires even while action is blocked inside ShowDialog.
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    opened = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !before.Contains(f));
                    if (null != opened)
                    {
                        // Stopped before answer runs, so a form that answer itself opens is not
                        // handed to this timer a second time. A nested Click sets up its own
                        // timer.
                        timer.Stop();
                        try
                        {
                            // With no answer given, any dialog fails here. The catch below then
                            // closes that dialog so that action can return.
                            Assert.True(null != answer, "Unexpected dialog " + Message(opened));
                            answer(opened);
                        }
                        catch (Exception exception)
                        {
                            // Kept and rethrown after action returns, so the failure reaches the
                            // test with its original stack trace.
                            failed = exception;
                            opened.Close();
                        }
                    }
                };
                timer.Start();
                try
                {
                    // Whatever action throws is returned rather than thrown, so a caller can check
                    // the message, as the batch-start test does.
                    action();
                }
                catch (Exception exception)
                {
                    thrown = exception;
                }
            }
            if (null != failed)
            {
                ExceptionDispatchInfo.Capture(failed).Throw();
            }
            // When an answer was given, a click that opened no form also fails.
            Assert.True(null != opened || null == answer, "No dialog opened.");
            return thrown;
        }

        private static void Click(object form, string button, Action<Form> answer = null)
        {
            // Also requires that the click itself throws nothing.
            Assert.Null(Answer(Get<Button>(form, button).PerformClick, answer));
        }

        [Fact]
        public void SetupShowsTheJobAndKeepsEveryStreamUntilOK()
        {
            string folder = Path.Combine(m_Root, "out");
            SetupDialog dialog = OpenSetup(Serial);
            ComboBoxEdit current = Get<ComboBoxEdit>(dialog, "lstCurrent");
            ComboBoxEdit connector = Get<ComboBoxEdit>(dialog, "lstConnector");
            TextEdit description = Get<TextEdit>(dialog, "txtDescription");
            // The caption carries the connector assembly's version and ends with the
            // demonstration-mode marker, since no activation code has been set.
            Assert.Equal("Multi Export - " + typeof(ExportConnector).Assembly.GetName().Version + " - Setup - Demonstration mode", dialog.Text);
            Assert.All(new[] { "lstSplitBatch", "lstListField", "lstDocumentsField" }, list => Assert.Equal(Fields, Items(Get<ComboBoxEdit>(dialog, list))));
            // Sorted ordinally, so only the set of connectors offered is checked, not their order
            // in the list.
            Assert.Equal(new[] { "Multi Export", "Sample Multi-Page Connector", "Sample Single-Page Connector" }, Items(connector).OrderBy(n => n, StringComparer.Ordinal));
            // Ten streams. The star marks enabled ones, and at first only stream 1 has it.
            Assert.Equal(new[] { "1 *", "2", "3", "4", "5", "6", "7", "8", "9", "10" }, Items(current));
            Assert.Equal("Sample Multi-Page Connector", connector.Text);

            // Stream 1: description, lists, size filter, and the single-page connector with its own setup.
            description.Text = "Invoices {Batch Name}";
            // Radio group indices are set and read as Selection values cast to int.
            Get<RadioGroup>(dialog, "radDocuments").SelectedIndex = (int)Selection.List;
            Get<TextEdit>(dialog, "txtDocuments").Text = "1-2";
            // Only the image list text is typed. The later assertions still expect stream 1's
            // image radio group to show List.
            Get<TextEdit>(dialog, "txtImages").Text = "-1";
            Get<CheckEdit>(dialog, "chkOfSize").Checked = true;
            // The value is in the local unit. The stored width is compared later through
            // Utilities.LocalToCm.
            Get<SpinEdit>(dialog, "txtWidthMax").Value = 30;
            connector.SelectedIndex = connector.FindStringExact("Sample Single-Page Connector");
            string setupCaption = null;
            // The sample connector's own setup form opens modally. The answer types the folder
            // into its only text box and accepts it.
            Click(dialog, "btnConnectorSetup", form =>
            {
                setupCaption = form.Text;
                form.Controls.OfType<TextBox>().Single().Text = folder;
                form.AcceptButton.PerformClick();
            });
            Assert.Equal("Sample Single-Page Connector Setup", setupCaption);

            // Stream 2 shows its own values; enabling it stars it.
            current.SelectedIndex = 1;
            // The untouched stream 2 shows the defaults: an empty description, all images, no size
            // filter and the multi-page sample connector.
            Assert.Equal(new object[] { "", (int)Selection.All, false, "Sample Multi-Page Connector" }, new object[] { description.Text,
                Get<RadioGroup>(dialog, "radImages").SelectedIndex, Get<CheckEdit>(dialog, "chkOfSize").Checked, connector.Text });
            Get<CheckEdit>(dialog, "chkEnabled").Checked = true;
            // Enabling the stream adds the star to its entry straight away.
            Assert.Equal("2 *", current.Items[1]);
            Get<CheckEdit>(dialog, "chkSplitBatch").Checked = true;
            Get<ComboBoxEdit>(dialog, "lstSplitBatch").SelectedItem = "Customer";

            // Back to stream 1: its values again.
            current.SelectedIndex = 0;
            // Switching back restores every value set for stream 1, including the single-page
            // connector chosen for it.
            Assert.Equal(new object[] { "Invoices {Batch Name}", "1-2", (int)Selection.List, true, 30m, "Sample Single-Page Connector" }, new object[] {
                description.Text, Get<TextEdit>(dialog, "txtDocuments").Text, Get<RadioGroup>(dialog, "radImages").SelectedIndex,
                Get<CheckEdit>(dialog, "chkOfSize").Checked, Get<SpinEdit>(dialog, "txtWidthMax").Value, connector.Text });

            Get<CheckEdit>(dialog, "chkUseList").Checked = true;
            Get<ComboBoxEdit>(dialog, "lstListField").SelectedItem = "Invoice";
            // Index 1 of this list is checked after OK as Parallel being true.
            Get<ComboBoxEdit>(dialog, "lstParallel").SelectedIndex = 1;
            // No answer is given, so OK must open no form. It writes the dialog into m_Settings
            // and sets DialogResult.OK.
            Click(dialog, "btnOK");

            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Assert.Equal(new object[] { true, "Invoice", true }, new object[] { m_Settings.UseList, m_Settings.ListField, m_Settings.Parallel });
            KonnectorSettings first = m_Settings.Connector[0];
            // The description is stored in its normalized form, and the maximum width of 30 local
            // units is stored in cm.
            Assert.Equal(new object[] { "\"Invoices \"<BatchName>", Selection.List, "1-2", Selection.List, "-1", true, Utilities.LocalToCm(30), SinglePage },
                new object[] { first.Description, first.DocumentSelection, first.DocumentsList, first.ImageSelection, first.ImageList, first.OfSize, first.MaximumCm.Width, first.Connector.Guid });
            // Each connector's own settings are kept in the stream under its Guid. The sample
            // connector's bytes are the folder as UTF-8.
            Assert.Equal(folder, Encoding.UTF8.GetString(first.Connector.ConnectorSettings[SinglePage]));
            KonnectorSettings second = m_Settings.Connector[1];
            Assert.Equal(new object[] { true, true, "Customer" }, new object[] { second.Enabled, second.SplitBatch, second.SplitBatchField });
            // Stream 3 was never enabled in this test.
            Assert.False(m_Settings.Connector[2].Enabled);
            // OK also copies the progress settings into the release data under this key.
            Assert.Equal(m_Settings.ProgressSettings.ToString(), m_ReleaseData["CB_Progress.Settings"]);
        }

        [Fact]
        public void OKRefusesInvalidListsAndSizesWithFocusOnTheField()
        {
            SetupDialog dialog = OpenSetup(Serial);
            string message = null;
            Get<RadioGroup>(dialog, "radDocuments").SelectedIndex = (int)Selection.List;
            Get<CheckEdit>(dialog, "chkOfSize").Checked = true;
            // The default size filter is in the local unit (cm or in); the minimum width is made its maximum.
            decimal widthMax = Get<SpinEdit>(dialog, "txtWidthMax").Value;

            // Each row holds the field, a value that is refused, the message expected after the
            // dialog caption, and a value that is then accepted.
            foreach (string[] refusal in new[]
            {
                new[] { "txtDocuments", "1,,2", "This is an invalid list.", "1,2" },
                new[] { "txtImages", "3-1", "Invalid range: 3 - 1", "1" },
                new[] { "txtWidthMin", widthMax.ToString(), "The minimum width must be smaller than the maximum width.", (widthMax - 1).ToString() },
            })
            {
                Control field = Get<Control>(dialog, refusal[0]);
                Set(field, refusal[1]);
                // Each refusal shows a message box. The answer records its text and closes it with
                // its accept button.
                Click(dialog, "btnOK", box =>
                {
                    message = Message(box);
                    box.AcceptButton.PerformClick();
                });

                Assert.Equal(dialog.Text + ": " + refusal[2], message);
                // After a refusal, focus is on the refused field and the dialog stays open with no
                // result.
                Assert.Same(field, dialog.ActiveControl);
                Assert.Equal(DialogResult.None, dialog.DialogResult);
                Assert.True(dialog.Visible);
                // Stream 1 still has its default document selection, so a refused OK wrote nothing
                // into m_Settings.
                Assert.Equal(Selection.All, m_Settings.Connector[0].DocumentSelection);
                // The accepted value is set before the next row, so each later OK fails only
                // because of that row's own field.
                Set(field, refusal[3]);
            }
            Click(dialog, "btnOK");

            KonnectorSettings first = m_Settings.Connector[0];
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            // The minimum width of widthMax - 1 local units is stored in cm.
            Assert.Equal(new object[] { "1,2", "1", Utilities.LocalToCm(widthMax - 1) }, new object[] { first.DocumentsList, first.ImageList, first.MinimumCm.Width });
        }

        [Fact]
        public void SwitchingStreamsKeepsAConnectorThatIsNotInstalledAndTheResolutionForText()
        {
            Guid missing = Guid.NewGuid();
            // A new Guid, which no installed connector has, so stream 1 names a connector that is
            // not installed.
            m_Settings.Connector[0].Connector.Guid = missing;
            SetupDialog dialog = OpenSetup(Serial);
            ComboBoxEdit current = Get<ComboBoxEdit>(dialog, "lstCurrent");
            // The connector list shows nothing for a connector that is not installed.
            Assert.Equal("", Get<ComboBoxEdit>(dialog, "lstConnector").Text);
            // Connector setup for such a connector opens no form, since no answer is given.
            Click(dialog, "btnConnectorSetup");
            current.SelectedIndex = 1;
            // Text that is not a number. After switching away and pressing OK, stream 2 is
            // expected to hold 200.
            Get<ComboBoxEdit>(dialog, "lstResolution").Text = "abc";
            current.SelectedIndex = 0;
            Click(dialog, "btnOK");

            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            // Switching streams and OK leave the missing connector's Guid as it was.
            Assert.Equal(missing, m_Settings.Connector[0].Connector.Guid);
            Assert.Equal(200, m_Settings.Connector[1].Resolution);
        }

        /// <summary>Types a value into a text editor or sets a spin editor's value.</summary>
        private static void Set(Control field, string value)
        {
            // Spin editors receive the string parsed as a decimal Value. Any other control
            // receives the string as its text.
            if (field is SpinEdit)
            {
                ((SpinEdit)field).Value = decimal.Parse(value);
            }
            else
            {
                field.Text = value;
            }
        }

        [Fact]
        public void SettingsMenuCopiesAStreamIntoAnotherAndDescriptionMenuInsertsOptions()
        {
            Guid exporter = Guid.NewGuid();
            // Exporter settings under a random exporter Guid. They are expected to travel with
            // stream 1 when it is copied.
            m_Settings.Connector[0].Connector.ExporterSettings[exporter] = new byte[] { 1, 2, 3 };
            // Clipboard text that is not a stream, so Paste stream starts disabled.
            Clipboard.SetText("not a stream");
            try
            {
                SetupDialog dialog = OpenSetup(Serial);
                TextEdit description = Get<TextEdit>(dialog, "txtDescription");
                LabelControl sample = Get<LabelControl>(dialog, "txtSampleDescription");
                PopupMenu settingsMenu = Get<PopupMenu>(dialog, "popupMenuSettings");
                Click(dialog, "btnSettings");
                Assert.Equal(new[] { "Copy stream", "Paste stream" }, Popped(settingsMenu).Select(i => i.Text));
                Assert.False(Popped(settingsMenu)[1].Enabled);

                // The option goes in at the caret; the sample evaluates it for stream by stream.
                description.Text = "Batch  done";
                // The caret sits between the two spaces of "Batch  done" (index 6), so the
                // inserted option gives "Batch {@Invoice} done".
                description.SelectionStart = 6;
                Click(dialog, "btnDescriptionSetup");
                // With lstParallel at its first entry, the batch option menu is shown. Its four
                // entries hold no document options.
                ToolStripItem[] options = Popped(Get<PopupMenu>(dialog, "popupMenuDescriptionBatch"));
                Assert.Equal(new[] { "Batch Name", "Date", "Time", "Index Values" }, options.Select(i => i.Text));
                ToolStripItem[] values = ((ToolStripMenuItem)options[3]).DropDownItems.Cast<ToolStripItem>().ToArray();
                Assert.Equal(Fields, values.Select(i => i.Text));
                Pick(values, "Invoice");
                // The sample shows the index value tag as the label with its at sign, and the text
                // is not red because the entry is valid.
                Assert.Equal(new object[] { "Batch {@Invoice} done", "Batch @Invoice done", false },
                    new object[] { description.Text, sample.Text, Color.Red == description.Properties.Appearance.ForeColor });

                // A document option is malformed stream by stream, and evaluated document by document.
                description.Text = "No {Document Number}";
                // A document tag in a batch description empties the sample and turns the text red.
                Assert.Equal(new object[] { "", true }, new object[] { sample.Text, Color.Red == description.Properties.Appearance.ForeColor });
                Get<ComboBoxEdit>(dialog, "lstParallel").SelectedIndex = 1;
                // Once evaluation is document by document, the same entry is valid, and the sample
                // gives the document number as 12345.
                Assert.Equal(new object[] { "No 12345", false }, new object[] { sample.Text, Color.Red == description.Properties.Appearance.ForeColor });

                // Stream 1 copied and pasted into stream 3.
                Get<TextEdit>(dialog, "txtImages").Text = "2-3";
                Click(dialog, "btnSettings");
                Pick(Popped(settingsMenu), "Copy stream");
                Get<ComboBoxEdit>(dialog, "lstCurrent").SelectedIndex = 2;
                // Stream 3 still has an empty description before the paste.
                Assert.Equal("", description.Text);
                Click(dialog, "btnSettings");
                // Copy stream put stream 1 on the clipboard, which enables Paste stream.
                Assert.True(Popped(settingsMenu)[1].Enabled);
                Pick(Popped(settingsMenu), "Paste stream");
                // The paste brings in stream 1's values and enables stream 3, which gains its
                // star.
                Assert.Equal(new object[] { "No {Document Number}", "2-3", "3 *" }, new object[] {
                    description.Text, Get<TextEdit>(dialog, "txtImages").Text, Get<ComboBoxEdit>(dialog, "lstCurrent").Items[2] });
                Click(dialog, "btnOK");

                KonnectorSettings third = m_Settings.Connector[2];
                Assert.Equal(new object[] { true, "\"No \"<DocumentNumber>", "2-3" }, new object[] { third.Enabled, third.Description, third.ImageList });
                // The hidden exporter settings are pasted too, not only the visible fields.
                Assert.Equal(new byte[] { 1, 2, 3 }, third.Connector.ExporterSettings[exporter]);
                // After OK, the copy and stream 1 hold the same stored description.
                Assert.Equal(third.Description, m_Settings.Connector[0].Description);
            }
            finally
            {
                // Cleared even after a failure, so later tests do not find a copied stream on the
                // clipboard.
                Clipboard.Clear();
            }
        }

        [Fact]
        public void ProgressSetupShowsTheSettingsAndWritesThemBackOnOKOnly()
        {
            ProgressSettings progress = m_Settings.ProgressSettings;
            progress.Settings = "1 7 8 11 12 13 14 1 0"; // bottom right, margins top 11, left 12, bottom 13, right 14
            SetupDialog dialog = OpenSetup(Serial);
            // Clearing the progress check disables the progress button. The check is set again
            // before the button is clicked.
            Get<CheckEdit>(dialog, "chkProgress").Checked = false;
            Assert.False(Get<Button>(dialog, "btnProgress").Enabled);
            Get<CheckEdit>(dialog, "chkProgress").Checked = true;
            string[] margins = { "txtMarginTop", "txtMarginLeft", "txtMarginBottom", "txtMarginRight" };

            Click(dialog, "btnProgress", form =>
            {
                Assert.IsType<ProgressSetupDialog>(form);
                RadioGroup location = Get<RadioGroup>(form, "radLocation");
                // The setting's bottom right location shows as radio index 3.
                Assert.Equal(3, location.SelectedIndex);
                Assert.Equal(new[] { 7m, 11m, 12m, 13m, 14m }, new[] { "txtLines" }.Concat(margins).Select(n => Get<SpinEdit>(form, n).Value));
                Assert.False(Get<CheckEdit>(form, "chkCloseDuringValidation").Checked);
                // At this location only the bottom and right margins can be edited. At index 0,
                // only the top and left ones can.
                Assert.Equal(new[] { false, false, true, true }, margins.Select(n => Get<SpinEdit>(form, n).Enabled));
                location.SelectedIndex = 0;
                Assert.Equal(new[] { true, true, false, false }, margins.Select(n => Get<SpinEdit>(form, n).Enabled));
                Get<SpinEdit>(form, "txtLines").Value = 9;
                Get<SpinEdit>(form, "txtMarginTop").Value = 21;
                Get<CheckEdit>(form, "chkCloseDuringValidation").Checked = true;
                Click(form, "btnOK");
            });
            // Compared with the setting above: the lines went from 7 to 9, the location from 8 to
            // 0, the top margin from 11 to 21, and the last number from 0 to 1 with the
            // close-during-validation check. The rest is unchanged.
            Assert.Equal("1 9 0 21 12 13 14 1 1", progress.ToString());

            Click(dialog, "btnProgress", form =>
            {
                Assert.Equal(0, Get<RadioGroup>(form, "radLocation").SelectedIndex);
                Get<RadioGroup>(form, "radLocation").SelectedIndex = 1;
                Get<SpinEdit>(form, "txtLines").Value = 30;
                Click(form, "btnCancel");
            });
            // Cancel leaves the shared ProgressSettings exactly as the first dialog's OK wrote
            // them.
            Assert.Equal("1 9 0 21 12 13 14 1 1", progress.ToString());
        }

        [Fact]
        public void ActivationShowsTheExpressIdAndRefusesAnInvalidCode()
        {
            // An empty serial leaves the activation button disabled.
            Assert.False(Get<Button>(OpenSetup(""), "btnActivate").Enabled);
            SetupDialog dialog = OpenSetup(Serial);
            string message = null;

            Click(dialog, "btnActivate", form =>
            {
                Assert.IsType<ActivationDialog>(form);
                Assert.Equal(ExportConnectorSettings.Instance.ExpressId, Get<TextEdit>(form, "txtExpressID").Text);
                Get<TextEdit>(form, "txtActivationCode").Text = InvalidCode;
                Click(form, "btnActivate", box =>
                {
                    message = Message(box);
                    box.AcceptButton.PerformClick();
                });
                // The refused code keeps the activation dialog open, and Cancel then closes it.
                Assert.True(form.Visible);
                Click(form, "btnCancel");
            });

            Assert.Equal("Activate Export Connector: Invalid activation code.", message);
            // Nothing was activated, so the setup caption keeps the demonstration-mode marker.
            Assert.False(ExportConnectorSettings.Instance.IsActivated);
            Assert.EndsWith(" - Demonstration mode", dialog.Text);
        }

        [Fact]
        public void StartBatchAsksBeforeADemonstrationExportAndNoCancelsIt()
        {
            // The connector's data file holds an activation code that does not pass; the host has its profile.
            File.WriteAllText(Utilities.GetSpecialName(Utilities.SpecialName.ConnectorDataFileName, ExportConnector.StringId),
                "<SerializedRoot><ExportConnector><Version>1</Version><Members><Connector>Multi Export</Connector><ActivationCode>"
                + InvalidCode + "</ActivationCode><StartTime /><GenerateLog>False</GenerateLog><DeleteBySize>False</DeleteBySize></Members></ExportConnector></SerializedRoot>");
            // The profile path comes from the same Utilities lookup, with an empty id.
            File.WriteAllText(Utilities.GetSpecialName(Utilities.SpecialName.ExpressAppProfileName, ""),
                "<SerializedRoot><AppSettings><Members><ThemeName>Office 2013</ThemeName></Members></AppSettings></SerializedRoot>");
            // A batch named B with one document folder, 001, holding one index value and an empty
            // page file.
            string document = Path.Combine(m_Root, "B", "001");
            Directory.CreateDirectory(document);
            File.WriteAllText(Path.Combine(document, "index.txt"), "Invoice=1001");
            File.WriteAllBytes(Path.Combine(document, "p1.tif"), new byte[0]);
            KofaxExpress.Batch batch = new KofaxExpress.Batch(Path.Combine(m_Root, "B"));
            IApplication license = new KofaxExpress.LicenseData(Serial, Level);
            IList<IExporter> exporters = new List<IExporter> { new KofaxExpress.ImageToPdfConverter() };
            ExportConnector connector = new ExportConnector();
            // An empty stream gives the default settings.
            connector.DeserializeSettings(new MemoryStream());
            connector.CustomizeSettings(exporters, new KofaxExpress.Job("Default Job", batch.IndexFields), license);
            // The release is started before StartBatch. Its handle is not kept, and EndRelease
            // later receives null.
            connector.StartRelease(exporters, batch.IndexFields, new Dictionary<string, string>(), license);
            string question = null;
            DialogResult preselected = DialogResult.None;
            try
            {
                // StartBatch asks through a message box. The answer records the text and the
                // preselected button, then clicks No.
                Exception cancelled = Answer(() => connector.StartBatch(batch), box =>
                {
                    Assert.IsType<SupraMessageBox>(box);
                    question = Message(box);
                    preselected = ((Button)box.AcceptButton).DialogResult;
                    box.Controls.OfType<Button>().Single(b => DialogResult.No == b.DialogResult).PerformClick();
                });

                // Answering No makes StartBatch throw, and Answer returns that exception instead
                // of throwing it.
                Assert.Equal("Export cancelled by user.", cancelled.Message);
            }
            finally
            {
                // The started release is ended with Failure even when an assertion above fails.
                connector.EndRelease(null, ReleaseResult.Failure);
            }
            Assert.Equal("Multi Export: You are currently running in demonstration mode, a stamp may be applied to some or all images."
                + Environment.NewLine + Environment.NewLine + "Do you want to export batch B?", question);
            // No is the box's accept button, so pressing Enter would cancel the export as well.
            Assert.Equal(DialogResult.No, preselected);
        }
    }
}
