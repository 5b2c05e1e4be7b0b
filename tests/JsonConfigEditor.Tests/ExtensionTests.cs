/*
 * Tests the plug-in and update-check paths of the editor on Ui's shared UI thread. The first test
 * copies the TextPlugin assembly from the test output folder into the plugins folder, then loads
 * and registers it, and opens a .txt file through it. The second test serves the update address
 * with a local HttpListener and counts Updater's UpdateChecked and UpdateError events. Both tests
 * first call ProgramTests.MainWindow, which builds the workspace, the config files and the plugins
 * folder on its first call and then reuses one main window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using JsonConfigEditor.Plugins;
using PNetJson;
using Xunit;

namespace JsonConfigEditor.Tests
{
    public class ExtensionTests
    {
        [Fact]
        public void PluginIsLoadedRegisteredAndOpensItsFiles()
        {
            Ui.Run(() =>
            {
                MainForm main = ProgramTests.MainWindow();
                // The copy overwrites any earlier copy, so a rerun in the same folder does not
                // fail on an existing file.
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TextPlugin.dll"), Path.Combine(Car.Glob.PluginsPath, "TextPlugin.dll"), true);
                PluginManager plugins = Car.Glob.Plugins;
                plugins.LoadPlugins();
                Assert.Contains("TextPlugin", plugins.LoadedPlugins.Keys);

                var need = new Dictionary<string, bool>();
                ToolStripMenuItem menu = new ToolStripMenuItem();
                // With an empty choice dictionary, the test expects the loaded plug-in to be added
                // as switched off (false) and no submenu to be built for it.
                plugins.RegisterPlugins(need, new Dictionary<string, ISettings>(), menu);
                Assert.False(need["TextPlugin"]);
                Assert.Equal(0, menu.DropDownItems.Count);

                // "Gone" names no loaded plug-in, and the test expects RegisterPlugins to drop
                // that key. The stored settings {"opened": 2} should reach the plug-in, which is
                // why its count item ends in ": 2".
                need = new Dictionary<string, bool> { { "TextPlugin", true }, { "Gone", true } };
                var sets = new Dictionary<string, ISettings> { { "TextPlugin", new SettingsKeeper(JSONValue.Parse("{\"opened\": 2}")) } };
                plugins.RegisterPlugins(need, sets, menu);
                Assert.False(need.ContainsKey("Gone"));
                // The plug-in gets one submenu, titled with its full name, and the plug-in's own
                // items sit under it.
                ToolStripMenuItem item = (ToolStripMenuItem)menu.DropDownItems[0];
                Assert.Equal("TextPlugin", item.Text);
                Assert.EndsWith(": 2", item.DropDownItems[0].Text);
                // Only the names passed in are asked for their masks, and TextPlugin claims only
                // "txt".
                Assert.Equal(new[] { "txt" }, plugins.GetMasks(new[] { "TextPlugin" }).ToArray());

                string notes = Path.Combine(Ui.Root, "configs", "notes.txt");
                // GetForm picks the plug-in by the file's extension. Opening notes.txt raises the
                // count from 2 to 3, both in the menu text and in the settings entry held in sets.
                // That entry is the object the plug-in now updates.
                TemplateForm form = plugins.GetForm(notes);
                Assert.Equal("notes.txt", form.Text);
                Assert.Contains(form, main.MdiChildren);
                // "text" is the content MainWindow wrote to notes.txt.
                Assert.Equal("text", form.Controls.OfType<TextBox>().Single().Text);
                Assert.EndsWith(": 3", item.DropDownItems[0].Text);
                Assert.Equal(3, sets["TextPlugin"].ExportSettings()["opened"].Number);
                // An extension that no plug-in claims, or a file with no extension at all, gives
                // no form.
                Assert.Null(plugins.GetForm(Path.Combine(Ui.Root, "configs", "b.xml")));
                Assert.Null(plugins.GetForm(Path.Combine(Ui.Root, "configs", "README")));
                form.Close();
                File.Delete(Path.Combine(Car.Glob.PluginsPath, "TextPlugin.dll"));
            });
        }

        [Fact]
        public void UpdateCheckReportsCheckedOrError()
        {
            Ui.Run(() =>
            {
                MainForm main = ProgramTests.MainWindow();
                // The check MainForm_Shown started must end first: Updater's results share static fields.
                Ui.Pump(() => Car.Glob.Status.Items[1].Text != "Проверка обновления");
                // An extra second of pumping lets late events from the start-up check run before
                // the counting handlers are attached.
                DateTime settled = DateTime.Now.AddSeconds(1);
                Ui.Pump(() => DateTime.Now > settled);
                // The app config has to point UpdateUri at the listener below. Checking it here
                // makes a wrong config fail plainly instead of as a timeout.
                Assert.Equal("http://127.0.0.1:8766/jsonconfigeditor/", System.Configuration.ConfigurationManager.AppSettings["UpdateUri"]);
                int checkedCount = 0, errors = 0;
                EventHandler onChecked = (s, e) => checkedCount++, onError = (s, e) => errors++;
                Updater.UpdateChecked += onChecked;
                Updater.UpdateError += onError;
                HttpListener server = new HttpListener();
                server.Prefixes.Add("http://127.0.0.1:8766/jsonconfigeditor/");
                server.Start();
                // The listener answers exactly one request, on a pool thread. A path ending in
                // "/version" gets the running version, so the check should find nothing newer; any
                // other path gets an empty body.
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    HttpListenerContext context = server.GetContext();
                    byte[] body = System.Text.Encoding.ASCII.GetBytes(context.Request.Url.AbsolutePath.EndsWith("/version") ? Car.CurrentVersion : "");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                });
                // Update runs as Pump's condition, so Pump calls it again after each round of
                // messages until it returns true.
                Ui.Pump(() => Updater.Update(main));
                Ui.Pump(() => checkedCount + errors > 0);
                Assert.Equal(1, checkedCount);
                Assert.Equal(0, errors);
                // With the listener stopped, nothing answers at the address. The second check
                // should raise exactly one UpdateError and no further UpdateChecked.
                server.Stop();

                Ui.Pump(() => Updater.Update(main));
                Ui.Pump(() => errors > 0);
                // Pumping one more second lets a late duplicate event show up before the counts
                // are checked.
                settled = DateTime.Now.AddSeconds(1);
                Ui.Pump(() => DateTime.Now > settled);
                Assert.Equal(1, errors);
                Assert.Equal(1, checkedCount);
                // The events are static, so the handlers are removed to keep this test's counters
                // out of later checks.
                Updater.UpdateChecked -= onChecked;
                Updater.UpdateError -= onError;
            });
        }
    }
}
