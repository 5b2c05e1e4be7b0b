// Stand-in for the FastColoredTextBox control: its find and replace dialog.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FastColoredTextBoxNS
{
    /// <summary>
    /// Here one form serves both find and replace and shows the replace row only when asked,
    /// whereas the library opens separate FindForm and ReplaceForm windows.
    /// </summary>
    public class FindDialog : Form
    {
        private readonly FastColoredTextBox tb;
        private readonly TextBox findBox = new TextBox();
        private readonly TextBox replaceBox = new TextBox();
        private readonly Label replaceLabel = new Label();
        private readonly Button replaceButton = new Button();
        private readonly Button replaceAllButton = new Button();

        public FindDialog(FastColoredTextBox tb)
        {
            this.tb = tb;
            Text = "Поиск";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 100);

            Label findLabel = new Label { Text = "Найти:", Location = new Point(8, 11), AutoSize = true };
            findBox.SetBounds(80, 8, 170, 20);
            replaceLabel.Text = "Заменить:";
            replaceLabel.Location = new Point(8, 41);
            replaceLabel.AutoSize = true;
            replaceBox.SetBounds(80, 38, 170, 20);

            Button findButton = new Button { Text = "Найти далее" };
            findButton.SetBounds(258, 6, 95, 24);
            findButton.Click += (s, e) => { if (!tb.FindNext(findBox.Text)) MessageBox.Show(this, "Текст не найден: " + findBox.Text, Text); };
            replaceButton.Text = "Заменить";
            replaceButton.SetBounds(258, 36, 95, 24);
            replaceButton.Click += (s, e) => tb.ReplaceSelected(findBox.Text, replaceBox.Text);
            replaceAllButton.Text = "Заменить все";
            replaceAllButton.SetBounds(258, 66, 95, 24);
            replaceAllButton.Click += (s, e) => MessageBox.Show(this, "Заменено: " + tb.ReplaceAll(findBox.Text, replaceBox.Text), Text);

            Controls.AddRange(new Control[] { findLabel, findBox, replaceLabel, replaceBox, findButton, replaceButton, replaceAllButton });
            AcceptButton = findButton;
        }

        internal void Prepare(string findText, bool replace)
        {
            if (findText.Length > 0)
                findBox.Text = findText;
            Text = replace ? "Поиск и замена" : "Поиск";
            replaceLabel.Visible = replaceBox.Visible = replaceButton.Visible = replaceAllButton.Visible = replace;
        }
    }
}
