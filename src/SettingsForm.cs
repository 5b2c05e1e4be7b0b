/*
 * Shows the editor settings as a dialog and writes them back to the global settings only when OK
 * is pressed. The constructor loads the bracket option, the language and a copy of every stored
 * workspace. The add and edit buttons change only that copy, through EditWorkspaceForm.
 * okButton_Click then replaces the stored workspaces with the copy, saves the settings and has the
 * main form switch workspace, while Cancel just closes the dialog and drops the copy.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace JsonConfigEditor
{
    /// <summary>
    /// Окно настроек: автодополнение скобок, локализация, текущий воркспейс
    /// </summary>
    public class SettingsForm : Form
    {
        // Копия воркспейсов: правки попадают в настройки только по OK
        private Dictionary<string, WorkSpace> workSpaces = new Dictionary<string, WorkSpace>();

        private CheckBox autoCompleteBox;
        private Label localizationLabel;
        private ComboBox localizationBox;
        private Label workspaceLabel;
        private ComboBox workspaceBox;
        private Button addWorkspaceButton;
        private Button editWorkspaceButton;
        private Button okButton;
        private Button cancelButton;

        public SettingsForm()
        {
            InitializeComponent();
            autoCompleteBox.Checked = Car.Glob.Set.AutoCompleteBrackets;
            localizationBox.DataSource = Enum.GetValues(typeof(LocalizationEnum));
            localizationBox.SelectedItem = Car.Glob.Set.Localization;
            foreach (var ws in Car.Glob.Set.WorkSpaces)
            {
                // Each entry is a new WorkSpace built from the stored one's JSON, so the edit
                // dialogs change these objects rather than the ones in the settings.
                workSpaces.Add(ws.Key, new WorkSpace(ws.Value.ToJson()));
            }
            FillWorkspaces(Car.Glob.Set.WSpace);
        }

        private void FillWorkspaces(string selected)
        {
            workspaceBox.Items.Clear();
            foreach (string name in workSpaces.Keys)
            {
                workspaceBox.Items.Add(name);
            }
            // The list was just cleared, so a name that is not among the keys leaves nothing
            // selected, and OK then keeps the saved workspace name.
            workspaceBox.SelectedItem = selected;
        }

        /// <summary>
        /// Редактирует воркспейс; при смене имени переносит его под новое имя
        /// </summary>
        private void EditWorkspace(string key, WorkSpace ws)
        {
            EditWorkspaceForm ewf = new EditWorkspaceForm(ws);
            if (ewf.ShowDialog(this) == DialogResult.OK)
            {
                if (key != null)
                {
                    // Removing the old key first lets a renamed workspace move: editing "A" into
                    // "B" leaves only "B". For a new workspace the key is null and nothing is
                    // removed. A name already in use is overwritten by the assignment below.
                    workSpaces.Remove(key);
                }
                workSpaces[ewf.WS.Name] = ewf.WS;
                FillWorkspaces(ewf.WS.Name);
            }
        }

        private void addWorkspaceButton_Click(object sender, EventArgs e)
        {
            EditWorkspace(null, new WorkSpace());
        }

        private void editWorkspaceButton_Click(object sender, EventArgs e)
        {
            string key = (string)workspaceBox.SelectedItem;
            if (key != null)
            {
                EditWorkspace(key, workSpaces[key]);
            }
        }

        /// <summary>
        /// Применяет и сохраняет настройки
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            Car.Glob.Set.AutoCompleteBrackets = autoCompleteBox.Checked;
            Car.Glob.Set.Localization = (LocalizationEnum)localizationBox.SelectedItem;
            Car.Glob.Set.WorkSpaces.Clear();
            foreach (var ws in workSpaces)
            {
                Car.Glob.Set.WorkSpaces.Add(ws.Key, ws.Value);
            }
            if (workspaceBox.SelectedItem != null)
            {
                Car.Glob.Set.WSpace = (string)workspaceBox.SelectedItem;
            }
            // Save first, then have the main form switch to the workspace now stored in WSpace;
            // setting DialogResult last closes the dialog.
            Car.Glob.Set.SaveSettings();
            MainForm.Instance.ChangeWorkspace();
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.autoCompleteBox = new System.Windows.Forms.CheckBox();
            this.localizationLabel = new System.Windows.Forms.Label();
            this.localizationBox = new System.Windows.Forms.ComboBox();
            this.workspaceLabel = new System.Windows.Forms.Label();
            this.workspaceBox = new System.Windows.Forms.ComboBox();
            this.addWorkspaceButton = new System.Windows.Forms.Button();
            this.editWorkspaceButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // autoCompleteBox
            // 
            this.autoCompleteBox.AutoSize = true;
            this.autoCompleteBox.Location = new System.Drawing.Point(12, 12);
            this.autoCompleteBox.Name = "autoCompleteBox";
            this.autoCompleteBox.Text = "Автодополнение скобок";
            // 
            // localizationLabel
            // 
            this.localizationLabel.AutoSize = true;
            this.localizationLabel.Location = new System.Drawing.Point(12, 45);
            this.localizationLabel.Name = "localizationLabel";
            this.localizationLabel.Text = "Язык:";
            // 
            // localizationBox
            // 
            this.localizationBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.localizationBox.Location = new System.Drawing.Point(100, 42);
            this.localizationBox.Name = "localizationBox";
            this.localizationBox.Size = new System.Drawing.Size(150, 21);
            // 
            // workspaceLabel
            // 
            this.workspaceLabel.AutoSize = true;
            this.workspaceLabel.Location = new System.Drawing.Point(12, 75);
            this.workspaceLabel.Name = "workspaceLabel";
            this.workspaceLabel.Text = "Воркспейс:";
            // 
            // workspaceBox
            // 
            this.workspaceBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.workspaceBox.Location = new System.Drawing.Point(100, 72);
            this.workspaceBox.Name = "workspaceBox";
            this.workspaceBox.Size = new System.Drawing.Size(150, 21);
            // 
            // addWorkspaceButton
            // 
            this.addWorkspaceButton.Location = new System.Drawing.Point(256, 71);
            this.addWorkspaceButton.Name = "addWorkspaceButton";
            this.addWorkspaceButton.Size = new System.Drawing.Size(80, 23);
            this.addWorkspaceButton.Text = "Добавить";
            this.addWorkspaceButton.Click += new System.EventHandler(this.addWorkspaceButton_Click);
            // 
            // editWorkspaceButton
            // 
            this.editWorkspaceButton.Location = new System.Drawing.Point(342, 71);
            this.editWorkspaceButton.Name = "editWorkspaceButton";
            this.editWorkspaceButton.Size = new System.Drawing.Size(80, 23);
            this.editWorkspaceButton.Text = "Изменить";
            this.editWorkspaceButton.Click += new System.EventHandler(this.editWorkspaceButton_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(266, 112);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(347, 112);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Отмена";
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(434, 147);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.autoCompleteBox, this.localizationLabel, this.localizationBox, this.workspaceLabel,
            this.workspaceBox, this.addWorkspaceButton, this.editWorkspaceButton, this.okButton, this.cancelButton});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Настройки";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
