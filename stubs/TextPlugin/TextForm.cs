// Stand-in plug-in: its window, a text box over the file's text.
using System;
using System.IO;
using System.Windows.Forms;
using JsonConfigEditor;

namespace TextPlugin
{
    public class TextForm : TemplateForm, ISaveableForm
    {
        private readonly TextBox textBox = new TextBox();
        private string path;
        private bool edited;

        public bool Edited { get { return edited; } }
        public bool CanUndo { get { return false; } }
        public bool CanRedo { get { return false; } }
        public bool WasOpen { get; private set; }

        public TextForm(ToolStrip ts, string text) : base(ts, text)
        {
            textBox.Multiline = true;
            textBox.ScrollBars = ScrollBars.Both;
            textBox.Dock = DockStyle.Fill;
            textBox.TextChanged += (s, e) => SetEdited(true);
            Controls.Add(textBox);
        }

        public void Open(string filename)
        {
            path = filename;
            textBox.Text = File.ReadAllText(filename);
            WasOpen = true;
            SetEdited(false);
            Initialize(Path.GetFileName(filename));
        }

        public void Save()
        {
            File.WriteAllText(path, textBox.Text);
            SetEdited(false);
        }

        private void SetEdited(bool value)
        {
            if (!WasOpen || edited == value)
                return;
            edited = value;
            SetText(Path.GetFileName(path) + (value ? "*" : ""));
            MainForm.Instance.EditedCheck();
        }
    }
}
