// Stand-in plug-in: opens .txt files in a plain text window and counts the files it has opened.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using JsonConfigEditor;
using JsonConfigEditor.Plugins;
using PNetJson;

namespace TextPlugin
{
    public class TextPlugin : IPlugin
    {
        private TextSettings settings = new TextSettings();
        private readonly ToolStripMenuItem countItem = new ToolStripMenuItem();

        public string GetFullName()
        {
            return "TextPlugin";
        }

        public IEnumerable<ToolStripMenuItem> GetMenuItems()
        {
            return new[] { countItem };
        }

        public IEnumerable<string> GetMasks()
        {
            return new[] { "txt" };
        }

        public TemplateForm OpenFile(string filename)
        {
            TextForm form = (TextForm)MainForm.Instance.MakeNewChildForm(typeof(TextForm), Path.GetFileName(filename));
            form.Open(filename);
            settings.Opened++;
            ShowCount();
            return form;
        }

        public ISettings GetEmptySettings()
        {
            return new TextSettings();
        }

        public void RestoreSettings(ISettings settings)
        {
            this.settings = (TextSettings)settings;
            ShowCount();
        }

        private void ShowCount()
        {
            countItem.Text = "Открыто текстовых файлов: " + settings.Opened;
        }
    }

    /// <summary>
    /// The plug-in's settings: how many files it has opened, kept as {"opened": n}.
    /// </summary>
    public class TextSettings : ISettings
    {
        public int Opened;

        public void ImportSettings(JSONValue settings)
        {
            if (settings.Type == JSONValueType.OBJECT && settings.Obj.ContainsKey("opened"))
                Opened = (int)settings["opened"].Number;
        }

        public JSONValue ExportSettings()
        {
            return new JSONValue(new JSONObject(new JOPair("opened", Opened)));
        }
    }
}
