/*
 * A dialog that edits a workspace's name, two folder paths and plugin switches, and writes the
 * changes into the same WorkSpace object only when OK is clicked. The plugin list comes from the
 * keys of Car.Glob.Plugins.LoadedPlugins, and each entry is checked when the workspace marks that
 * plugin true. Cancel closes the dialog and leaves the object as it was.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JsonConfigEditor
{
    /// <summary>
    /// Окно редактирования воркспейса: имя, папки конфигураций и схем, включенные плагины
    /// </summary>
    public class EditWorkspaceForm : Form
    {
        public WorkSpace WS { get; private set; }

        private Label nameLabel;
        private TextBox nameBox;
        private Label configLabel;
        private TextBox configBox;
        private Button configButton;
        private Label schemesLabel;
        private TextBox schemesBox;
        private Button schemesButton;
        private Label pluginsLabel;
        private CheckedListBox pluginsList;
        private Button okButton;
        private Button cancelButton;

        public EditWorkspaceForm(WorkSpace ws)
        {
            InitializeComponent();
            WS = ws;
            nameBox.Text = ws.Name;
            configBox.Text = ws.ConfigJsonPath;
            schemesBox.Text = ws.SchemesJsonPath;
            foreach (string plugin in Car.Glob.Plugins.LoadedPlugins.Keys)
            {
                // A plugin missing from ws.Plugins starts unchecked.
                pluginsList.Items.Add(plugin, ws.Plugins.ContainsKey(plugin) && ws.Plugins[plugin]);
            }
        }

        /// <summary>
        /// Записывает поля в воркспейс
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            WS.Name = nameBox.Text;
            WS.ConfigJsonPath = configBox.Text;
            WS.SchemesJsonPath = schemesBox.Text;
            for (int i = 0; i < pluginsList.Items.Count; i++)
            {
                // Each listed plugin gets an explicit true or false; entries for plugins outside
                // the list stay as they were.
                WS.Plugins[(string)pluginsList.Items[i]] = pluginsList.GetItemChecked(i);
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Выбор папки для поля
        /// </summary>
        private void Browse(TextBox box)
        {
            // Opens at the box's current path and replaces the path only if the user confirms.
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.SelectedPath = box.Text;
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                box.Text = dialog.SelectedPath;
            }
        }

        private void InitializeComponent()
        {
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameBox = new System.Windows.Forms.TextBox();
            this.configLabel = new System.Windows.Forms.Label();
            this.configBox = new System.Windows.Forms.TextBox();
            this.configButton = new System.Windows.Forms.Button();
            this.schemesLabel = new System.Windows.Forms.Label();
            this.schemesBox = new System.Windows.Forms.TextBox();
            this.schemesButton = new System.Windows.Forms.Button();
            this.pluginsLabel = new System.Windows.Forms.Label();
            this.pluginsList = new System.Windows.Forms.CheckedListBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(12, 15);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Text = "Имя:";
            // 
            // nameBox
            // 
            this.nameBox.Location = new System.Drawing.Point(130, 12);
            this.nameBox.Name = "nameBox";
            this.nameBox.Size = new System.Drawing.Size(300, 20);
            // 
            // configLabel
            // 
            this.configLabel.AutoSize = true;
            this.configLabel.Location = new System.Drawing.Point(12, 45);
            this.configLabel.Name = "configLabel";
            this.configLabel.Text = "Папка конфигураций:";
            // 
            // configBox
            // 
            this.configBox.Location = new System.Drawing.Point(130, 42);
            this.configBox.Name = "configBox";
            this.configBox.Size = new System.Drawing.Size(300, 20);
            // 
            // configButton
            // 
            this.configButton.Location = new System.Drawing.Point(436, 40);
            this.configButton.Name = "configButton";
            this.configButton.Size = new System.Drawing.Size(30, 23);
            this.configButton.Text = "...";
            this.configButton.Click += (s, e) => Browse(this.configBox);
            // 
            // schemesLabel
            // 
            this.schemesLabel.AutoSize = true;
            this.schemesLabel.Location = new System.Drawing.Point(12, 75);
            this.schemesLabel.Name = "schemesLabel";
            this.schemesLabel.Text = "Папка схем:";
            // 
            // schemesBox
            // 
            this.schemesBox.Location = new System.Drawing.Point(130, 72);
            this.schemesBox.Name = "schemesBox";
            this.schemesBox.Size = new System.Drawing.Size(300, 20);
            // 
            // schemesButton
            // 
            this.schemesButton.Location = new System.Drawing.Point(436, 70);
            this.schemesButton.Name = "schemesButton";
            this.schemesButton.Size = new System.Drawing.Size(30, 23);
            this.schemesButton.Text = "...";
            this.schemesButton.Click += (s, e) => Browse(this.schemesBox);
            // 
            // pluginsLabel
            // 
            this.pluginsLabel.AutoSize = true;
            this.pluginsLabel.Location = new System.Drawing.Point(12, 105);
            this.pluginsLabel.Name = "pluginsLabel";
            this.pluginsLabel.Text = "Плагины:";
            // 
            // pluginsList
            // 
            this.pluginsList.CheckOnClick = true;
            this.pluginsList.Location = new System.Drawing.Point(130, 102);
            this.pluginsList.Name = "pluginsList";
            this.pluginsList.Size = new System.Drawing.Size(300, 94);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(274, 210);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(355, 210);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Отмена";
            // 
            // EditWorkspaceForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(478, 245);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.nameLabel, this.nameBox, this.configLabel, this.configBox, this.configButton,
            this.schemesLabel, this.schemesBox, this.schemesButton, this.pluginsLabel, this.pluginsList,
            this.okButton, this.cancelButton});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditWorkspaceForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Воркспейс";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
