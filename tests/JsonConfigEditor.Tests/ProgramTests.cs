/*
 * Drives the whole editor through its main window on Ui's thread, reaching private fields and
 * handlers by reflection through Ui.Get and Ui.Call. MainWindow builds a workspace under Ui.Root
 * on its first call: config files, schemes and a plugins folder. It answers the first-start
 * workspace dialog and keeps the form in a static field, so every test shares one main window and
 * its state. Tests therefore close their child windows with CloseAll and put back any file or
 * setting they change. Open loads a config through FileOpen and returns only once its text is
 * parsed. The last two tests work on Settings objects directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using JsonConfigEditor.Plugins;
using PNetJson;
using Xunit;

namespace JsonConfigEditor.Tests
{
    public class ProgramTests
    {
        static readonly string Configs = Path.Combine(Ui.Root, "configs");
        static readonly string Schemes = Path.Combine(Ui.Root, "schemes");
        /// <summary>
        /// The same schema is saved under both config names. bad.json breaks it three ways, which
        /// gives the three error rows expected later: port is above 65535, "extra" is not allowed,
        /// and the required "host" is missing.
        /// </summary>
        const string Schema = "{\"type\": \"object\", \"properties\": {\"port\": {\"type\": \"integer\", \"maximum\": 65535}, \"host\": {\"type\": \"string\"}}, \"required\": [\"host\"], \"additionalProperties\": false}";
        /// <summary>
        /// This one main window is shared by every test in the class and by ExtensionTests.
        /// </summary>
        static MainForm main;

        /// <summary>
        /// The main window as a first start shows it, with the first-workspace dialog answered.
        /// </summary>
        internal static MainForm MainWindow()
        {
            if (main != null)
                return main;
            Directory.CreateDirectory(Path.Combine(Configs, "a"));
            Directory.CreateDirectory(Schemes);
            // The whole setup runs once per test run, because later calls return the stored window
            // above.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "meta-schema.json"), Path.Combine(Schemes, "meta-schema.json"));
            foreach (string name in new[] { "b.json", "bad.json" })
                File.WriteAllText(Path.Combine(Schemes, name), Schema);
            File.WriteAllText(Path.Combine(Configs, "b.json"), "{\n    \"host\": \"h\",\n    \"port\": 80\n}");
            File.WriteAllText(Path.Combine(Configs, "bad.json"), "{\n    \"port\": 70000,\n    \"extra\": 1\n}");
            File.WriteAllText(Path.Combine(Configs, "notes.txt"), "text");
            File.WriteAllText(Path.Combine(Configs, "a", "inner.json"), "[]");
            // The plugins folder is created here so ExtensionTests can copy its plug-in into it.
            Directory.CreateDirectory(Car.Glob.PluginsPath);

            // The answer is queued before the window is shown. Its timer fires inside the modal
            // loop of the first-workspace dialog, fills the three boxes and accepts the dialog.
            // For any other modal form it returns false and keeps waiting.
            Ui.AnswerNextDialog(f =>
            {
                if (!(f is EditWorkspaceForm))
                    return false;
                Ui.Get<TextBox>(f, "nameBox").Text = "t";
                Ui.Get<TextBox>(f, "configBox").Text = Configs;
                Ui.Get<TextBox>(f, "schemesBox").Text = Schemes;
                f.AcceptButton.PerformClick();
                return true;
            });
            main = new MainForm();
            main.Show();
            // The window is ready once workspace "t" is stored and the files tree has been filled.
            Ui.Pump(() => Car.Glob.Set.WorkSpaces.ContainsKey("t") && Ui.Get<TreeView>(main, "filesTree").Nodes.Count > 0);
            return main;
        }

        static JsonForm Open(string name)
        {
            // The new window is taken as the last MDI child. Parsed turns true only as messages
            // are pumped, so Open returns after the parse has finished.
            Ui.Call(MainWindow(), "FileOpen", Path.Combine(Configs, name), false);
            JsonForm form = (JsonForm)main.MdiChildren.Last();
            Ui.Pump(() => Ui.Get<bool>(form, "Parsed"));
            return form;
        }

        /// <summary>
        /// For each edited window, a "No" is queued for the save prompt before closing it.
        /// MdiChildren gives an array, so closing windows inside the loop is fine. DoEvents lets
        /// the closes finish.
        /// </summary>
        static void CloseAll()
        {
            foreach (Form f in main.MdiChildren)
            {
                if (((ISaveableForm)f).Edited)
                    Ui.AnswerNextDialog(d => { d.DialogResult = DialogResult.No; return true; });
                f.Close();
            }
            Application.DoEvents();
        }

        [Fact]
        public void StartShowsTheVersionAndItsChanges()
        {
            Ui.Run(() =>
            {
                Assert.Equal("Json Config Editor v1.0.0.0", MainWindow().Text);
                JSONValue whatsnew = JSONValue.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "whatsnew.json"));
                // whatsnew.json must list the running version with at least one change.
                Assert.Contains(whatsnew.Array, w => (string)w["version"] == Car.CurrentVersion && w["changes"].Array.Count > 0);
            });
        }

        [Fact]
        public void FirstStartStoresTheWorkspaceFromTheDialog()
        {
            Ui.Run(() =>
            {
                MainWindow();
                Assert.Equal("t", Car.Glob.Set.WSpace);
                Assert.Equal(Configs, Car.Glob.Set.WS.ConfigJsonPath);
                Assert.False(Car.Glob.Set.WorkSpaces.ContainsKey("default"));
                // The settings file lands under Root/appdata because Ui points XDG_CONFIG_HOME
                // there.
                Assert.True(File.Exists(Path.Combine(Ui.Root, "appdata", "JsonConfigEditor", "settings.json")));
            });
        }

        [Fact]
        public void FilesTreeListsFoldersFirstThenJsonFiles()
        {
            Ui.Run(() =>
            {
                TreeNode root = Ui.Get<TreeView>(MainWindow(), "filesTree").Nodes[0];
                // Folders come before files, and notes.txt is left out, because only .json files
                // are expected in the tree.
                Assert.Equal(new[] { "a", "b.json", "bad.json" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
                Assert.Equal("inner.json", root.Nodes[0].Nodes[0].Text);
                Assert.Equal(Path.Combine(Configs, "a", "inner.json"), ((FileTreeNode)root.Nodes[0].Nodes[0]).FullObjectPath);
            });
        }

        [Fact]
        public void FileCreatedOutsideShowsInTheTree()
        {
            Ui.Run(() =>
            {
                TreeView tree = Ui.Get<TreeView>(MainWindow(), "filesTree");
                File.WriteAllText(Path.Combine(Configs, "new.json"), "{}");
                // The file is created outside the editor, so the tree has to pick it up by itself;
                // Pump waits up to ten seconds.
                Ui.Pump(() => tree.Nodes[0].Nodes.Cast<TreeNode>().Any(n => n.Text == "new.json"));
                File.Delete(Path.Combine(Configs, "new.json"));
                Ui.Pump(() => !tree.Nodes[0].Nodes.Cast<TreeNode>().Any(n => n.Text == "new.json"));

                JsonForm inner = Open(Path.Combine("a", "inner.json"));
                // The Yes answers the prompt about the outside change, and the editor is then
                // expected to show the appended text "[][1]".
                Ui.AnswerNextDialog(f => { f.DialogResult = DialogResult.Yes; return true; });
                // One append raises one Changed event, so one prompt.
                File.AppendAllText(Path.Combine(Configs, "a", "inner.json"), "[1]");
                Ui.Pump(() => inner.JSON == "[][1]");
                CloseAll();
                // inner.json is put back to "[]" for later tests.
                File.WriteAllText(Path.Combine(Configs, "a", "inner.json"), "[]");
            });
        }

        [Fact]
        public void OpeningAConfigShowsItsStructureAndOneRowPerSchemaError()
        {
            Ui.Run(() =>
            {
                JsonForm bad = Open("bad.json");
                DataGridView grid = Ui.Get<DataGridView>(bad, "errorsGrid");
                Assert.Equal(3, grid.Rows.Count);
                Assert.Equal(new object[] { 1, 2, 0 }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value).ToArray());
                // Row -1 is the column header. The handler only has to run without throwing before
                // the structure tree is read.
                Ui.Call(bad, "errorsGrid_CellDoubleClick", grid, new DataGridViewCellEventArgs(0, -1));
                JSONTreeNode node = (JSONTreeNode)main.structTree.Nodes[0];
                // Structure nodes read "key : value" in the order the keys appear in the file.
                Assert.Equal(new[] { "port : 70000", "extra : 1" }, node.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());

                JsonForm good = Open("b.json");
                Assert.Equal(0, Ui.Get<DataGridView>(good, "errorsGrid").Rows.Count);
                // The root node's text is the file name after a three-character prefix.
                Assert.Equal("b.json", main.structTree.Nodes[0].Text.Substring(3));
                CloseAll();
            });
        }

        [Fact]
        public void CaretSelectsTheNodeAndANodeSelectsItsValue()
        {
            Ui.Run(() =>
            {
                JsonForm form = Open("b.json");
                var box = Ui.Get<FastColoredTextBoxNS.FastColoredTextBox>(form, "jsonBox");
                box.Selection = new FastColoredTextBoxNS.Range(box, 6, 2, 6, 2);
                Application.DoEvents();
                Assert.Equal("port : 80", main.structTree.SelectedNode.Text);
                // Picking the host node selects its value in the text, quotes included.
                form.jsonTreeNodeSelected(((JSONTreeNode)form.JsonNode.Nodes[0]).JValue);
                Assert.Equal("\"h\"", box.SelectedText);
                CloseAll();
            });
        }

        [Fact]
        public void NewFileIsWrittenBySaveAs()
        {
            Ui.Run(() =>
            {
                // A new window has no file yet: its title is "NewFile" and WasOpen is false.
                Ui.Call(MainWindow(), "NewFile", null, null);
                JsonForm form = (JsonForm)main.ActiveMdiChild;
                Assert.Equal("NewFile", form.Text);
                Assert.False(form.WasOpen);
                form.SetJText("{\"host\": \"n\"}");
                Assert.True(form.Edited);
                // Answering Yes to the save question queues a second answer that cancels whatever
                // modal dialog comes next. With that cancelled, the window is expected to stay
                // open.
                Ui.AnswerNextDialog(f =>
                {
                    Ui.AnswerNextDialog(d => { d.DialogResult = DialogResult.Cancel; return true; });
                    f.DialogResult = DialogResult.Yes;
                    return true;
                });
                form.Close();
                Assert.Contains(form, main.MdiChildren);
                string path = Path.Combine(Ui.Root, "saved-as.json");
                // SaveFileAs writes the text as it is and renames the window after the new file.
                form.SaveFileAs(path);
                Assert.Equal("{\"host\": \"n\"}", File.ReadAllText(path));
                Assert.Equal("saved-as.json", form.Text);
                CloseAll();
            });
        }

        [Fact]
        public void SaveWritesLfLineEndsThatCheckTextMatches()
        {
            Ui.Run(() =>
            {
                // A copy, c.json, is edited so that b.json stays as other tests expect it.
                File.Copy(Path.Combine(Configs, "b.json"), Path.Combine(Configs, "c.json"), true);
                JsonForm form = Open("c.json");
                form.SetJText("{\r\n    \"host\": \"x\"\r\n}");
                Assert.True(form.Edited);
                Assert.True(Ui.Get<ToolStripMenuItem>(main, "saveMenuItem").Enabled);
                // The editor holds CRLF, but the saved file gets LF. CheckText still reports a
                // match afterwards.
                Ui.Call(main, "SaveFile", null, null);
                Assert.False(form.Edited);
                Assert.True(form.CheckText());
                Assert.Equal("{\n    \"host\": \"x\"\n}", File.ReadAllText(Path.Combine(Configs, "c.json")));
                CloseAll();
                File.Delete(Path.Combine(Configs, "c.json"));
            });
        }

        [Fact]
        public void ClosingAnEditedWindowAsksAndCancelKeepsItOpen()
        {
            Ui.Run(() =>
            {
                JsonForm form = Open("b.json");
                form.SetJText("{}");
                // Cancel keeps the window open. No then closes it without saving, so b.json keeps
                // its text.
                Ui.AnswerNextDialog(f => { f.DialogResult = DialogResult.Cancel; return true; });
                form.Close();
                Assert.Contains(form, main.MdiChildren);
                Ui.AnswerNextDialog(f => { f.DialogResult = DialogResult.No; return true; });
                form.Close();
                Assert.DoesNotContain(form, main.MdiChildren);
                Assert.Equal("{\n    \"host\": \"h\",\n    \"port\": 80\n}", File.ReadAllText(Path.Combine(Configs, "b.json")));
            });
        }

        [Fact]
        public void EditCommandsFormatUndoRedoAndIndent()
        {
            Ui.Run(() =>
            {
                JsonForm form = Open("b.json");
                string original = form.JSON;
                form.SetJText("{\"a\":[1]}");
                Ui.Call(main, "autoJsonFormatToolStripMenuItem_Click", null, null);
                Assert.Equal("{\r\n    \"a\": [\r\n        1\r\n    ]\r\n}", form.JSON);
                // The first Undo takes back the formatting and the second takes back SetJText, so
                // each is one undo step. Redo re-applies SetJText.
                Ui.Call(main, "Undo", null, null);
                Assert.Equal("{\"a\":[1]}", form.JSON);
                Ui.Call(main, "Undo", null, null);
                Assert.Equal(original, form.JSON);
                Ui.Call(main, "Redo", null, null);
                Assert.Equal("{\"a\":[1]}", form.JSON);

                form.SetJText("{\r\n\"a\": [\r\n1\r\n]\r\n}");
                form.AutoIndent();
                Assert.Equal("{\r\n    \"a\": [\r\n        1\r\n    ]\r\n}", form.JSON);
                var box = Ui.Get<FastColoredTextBoxNS.FastColoredTextBox>(form, "jsonBox");
                box.Selection = new FastColoredTextBoxNS.Range(box, 0, 1, 0, 2);
                Ui.Call(main, "IndentIncrease", null, null);
                Assert.Equal("{\r\n        \"a\": [\r\n            1\r\n    ]\r\n}", form.JSON);
                Ui.Call(main, "IndentDecrease", null, null);
                Assert.Equal("{\r\n    \"a\": [\r\n        1\r\n    ]\r\n}", form.JSON);
                CloseAll();
            });
        }

        [Fact]
        public void WindowBarHasAButtonPerWindow()
        {
            Ui.Run(() =>
            {
                ToolStrip bar = Ui.Get<ToolStrip>(MainWindow(), "toolStrip1");
                JsonForm b = Open("b.json");
                JsonForm bad = Open("bad.json");
                // There is one button per window, in the order the windows were opened. Closing a
                // window removes its button.
                Assert.Equal(new[] { "b.json", "bad.json" }, bar.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
                bar.Items[0].PerformClick();
                Assert.True(((ToolStripButton)bar.Items[0]).Checked);
                bad.Close();
                Assert.Equal(new[] { "b.json" }, bar.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
                CloseAll();
            });
        }

        [Fact]
        public void ToolStripTagsFollowTheActiveChild()
        {
            Ui.Run(() =>
            {
                // With no child window, Cut is off. An edited child turns Cut and Undo on, and
                // once all children are closed Cut, Undo and Save are off again.
                ToolStripMenuItem cut = Ui.Get<ToolStripMenuItem>(MainWindow(), "cutMenuItem");
                CloseAll();
                Assert.False(cut.Enabled);
                Open("b.json").SetJText("{}");
                Assert.True(cut.Enabled);
                Assert.IsType<ToolStripTag>(cut.Tag);
                Assert.True(Ui.Get<ToolStripMenuItem>(main, "undoMenuItem").Enabled);
                CloseAll();
                Assert.False(cut.Enabled);
                Assert.False(Ui.Get<ToolStripMenuItem>(main, "undoMenuItem").Enabled);
                Assert.False(Ui.Get<ToolStripMenuItem>(main, "saveMenuItem").Enabled);
            });
        }

        [Fact]
        public void SettingsDialogSwitchesBracketsInOpenEditors()
        {
            Ui.Run(() =>
            {
                JsonForm form = Open("b.json");
                var box = Ui.Get<FastColoredTextBoxNS.FastColoredTextBox>(form, "jsonBox");
                Assert.True(box.AutoCompleteBrackets);
                Ui.AnswerNextDialog(f =>
                {
                    // Unchecking the box and accepting should change the open editor at once and
                    // write false under auto_complete_brackets in settings.json.
                    Ui.Get<CheckBox>(f, "autoCompleteBox").Checked = false;
                    f.AcceptButton.PerformClick();
                    return true;
                });
                Ui.Call(main, "Settings", null, null);
                Assert.False(box.AutoCompleteBrackets);
                Assert.False((bool)JSONValue.Load(Car.Glob.AppDataPath + @"\settings.json")["auto_complete_brackets"]);
                // Setting the property directly is also expected to reach the open editor.
                Car.Glob.Set.AutoCompleteBrackets = true;
                Assert.True(box.AutoCompleteBrackets);
                // Typed closing chars step over the ones the pairs put there
                box.Text = "";
                Control input = box.Controls[0];
                foreach (char c in "{\"k\": [1, 2]}")
                    Ui.Call(input, "WndProc", Message.Create(input.Handle, 0x102, (IntPtr)c, IntPtr.Zero));
                Assert.Equal("{\"k\": [1, 2]}", box.Text);
                CloseAll();
            });
        }

        [Fact]
        public void AboutShowsTheVersion()
        {
            Ui.Run(() =>
            {
                string shown = null;
                // The dialog's text is gathered from all of its top-level controls before the
                // timer closes it.
                Ui.AnswerNextDialog(f =>
                {
                    shown = string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text));
                    f.Close();
                    return true;
                });
                Ui.Call(MainWindow(), "aboutMenuItem_Click", null, null);
                Assert.Contains("Версия 1.0.0.0", shown);
            });
        }

        [Fact]
        public void RestructureMakesNameAndDescriptionAndALocaleWindow()
        {
            Ui.Run(() =>
            {
                JsonForm form = Open("b.json");
                form.SetJText("{\"srv\": {\"name\": \"old\", \"port\": 1}}");
                // The new text has to be parsed before restructuring.
                Ui.Pump(() => Ui.Get<bool>(form, "Parsed"));
                // For each object holding "name", the config gets "srv::name" and a new
                // "srv::description". A new "locale*" window holds the matching "srv_name" and
                // "srv_description". The expected texts are printed by JSONValue so both use the
                // same formatting.
                Ui.Call(main, "toolStripButton1_Click", null, null);
                Assert.Equal(JSONValue.Parse("{\"srv\": {\"name\": \"srv::name\", \"description\": \"srv::description\", \"port\": 1}}").ToString(), form.JSON);
                JsonForm locale = (JsonForm)main.MdiChildren.Last();
                Assert.Equal("locale*", locale.Text);
                Assert.Equal(JSONValue.Parse("{\"srv\": {\"name\": \"srv_name\", \"description\": \"srv_description\"}}").ToString(), locale.JSON);
                CloseAll();
            });
        }

        [Fact]
        public void SettingsAreSavedWhenTheMainWindowCloses()
        {
            Ui.Run(() =>
            {
                MainWindow();
                Car.Glob.Set.Localization = LocalizationEnum.en;
                // The closing handler is called directly, so the settings are saved while the
                // shared window stays open. The locale is set back afterwards.
                Ui.Call(main, "MainForm_FormClosing", main, new FormClosingEventArgs(CloseReason.UserClosing, false));
                Assert.Equal("en", (string)JSONValue.Load(Car.Glob.AppDataPath + @"\settings.json")["localization"]);
                Car.Glob.Set.Localization = LocalizationEnum.Default;
            });
        }

        [Fact]
        public void SettingsExportAndImportKeepWorkspacesAndPluginSettings()
        {
            Settings settings = new Settings();
            // The trailing backslash of "/c\\" is expected to be gone after the round trip.
            WorkSpace ws = new WorkSpace { Name = "w", ConfigJsonPath = "/c\\", SchemesJsonPath = "/s" };
            ws.Plugins.Add("p", true);
            ws.PluginsSettings.Add("p", new SettingsKeeper(JSONValue.Parse("{\"opened\": 3}")));
            settings.WorkSpaces.Add("w", ws);
            settings.WSpace = "w";
            settings.AutoCompleteBrackets = false;

            Settings read = new Settings();
            // Going through the printed text tests writing and reading together.
            read.ImportSettings(JSONValue.Parse(settings.ExportSettings().ToString()));
            Assert.Equal("w", read.WS.Name);
            Assert.Equal("/c", read.WS.ConfigJsonPath);
            Assert.True(read.WS.Plugins["p"]);
            Assert.Equal(3, read.WS.PluginsSettings["p"].ExportSettings()["opened"].Number);
            Assert.False(read.AutoCompleteBrackets);
        }

        [Fact]
        public void OldSettingsXmlIsImportedAndReplacedByJson()
        {
            Ui.Run(() =>
            {
                string dir = Path.Combine(Ui.Root, "appdata", "JsonConfigEditor");
                Directory.CreateDirectory(dir);
                // settings.json is removed so the old XML is the only file LoadSettings can read.
                File.Delete(Path.Combine(dir, "settings.json"));
                new XElement("settings", new XAttribute("first_start", "false"), new XAttribute("work_space", "x"),
                    new XElement("work_spaces", new XElement("ws", new XAttribute("name", "x"), new XAttribute("config_json_path", "/cfg"),
                        new XElement("plugins", new XElement("plugin", new XAttribute("name", "p"), new XAttribute("load", "true"))))))
                    .Save(Path.Combine(dir, "settings.xml"));
                Settings settings = new Settings();
                settings.LoadSettings();
                Assert.False(settings.FirstStart);
                Assert.Equal("/cfg", settings.WS.ConfigJsonPath);
                Assert.True(settings.WS.Plugins["p"]);
                // Saving writes settings.json and is expected to delete the XML.
                settings.SaveSettings();
                Assert.False(File.Exists(Path.Combine(dir, "settings.xml")));
                Assert.Equal("x", (string)JSONValue.Load(Path.Combine(dir, "settings.json"))["work_space"]);
            });
        }
    }
}
