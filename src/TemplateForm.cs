using System.Windows.Forms;
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;

namespace JsonConfigEditor
{
    /// <summary>
    /// Base for editor windows. The ToolStrip constructor adds one button per window to the shared
    /// strip. The parameterless constructor leaves toolStrip and toolItem null, yet SetText, the
    /// Enter/Leave handlers and the closed handler all use them.
    /// </summary>
    public class TemplateForm : Form		//Родительский класс всех окон, содержащий инициализацию тулстрипа и методы события формы
    {
        protected ToolStrip toolStrip;
        protected ToolStripButton toolItem = null;
        protected ContextMenuStrip cms = null;

        private IContainer components;

		/// <summary>
        /// Пустая инициализация
        /// </summary>
        public TemplateForm()
        {
            InitializeComponent();
        }
		
        /// <summary>
        /// Инициализация
        /// </summary>
        /// <param name="ts">добавляемый тулстрип</param>
        /// <param name="toolText">текст добавляемой кнопки</param>
        public TemplateForm(ToolStrip ts, string toolText)
        {
            InitializeComponent();

            toolStrip = ts;
            toolItem = new ToolStripButton(toolText,null, toolItem_OnClick);
            cms = new ContextMenuStrip();

            cms.Items.Add("Закрыть",null, CloseForm);
            // A click first flips Checked, then toolItem_OnClick sets it back to true, so a second
            // click on the active window's button never leaves it unchecked.
            toolItem.CheckOnClick = true;
            toolItem.MouseUp += toolItem_MouseUp;
            
            toolStrip.Items.Add(toolItem);

            this.Text = toolText;
        }

        /// <summary>
        /// Инициализация с установкой размера окна
        /// </summary>
        /// <param name="text">текст на кнопке окна и заголовке</param>
        public void Initialize(string text)
        {
            // The text and button image are set before the window is maximized.
            SetText(text);
            WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Установка текста на окна
        /// </summary>
        /// <param name="text">Текст на кнопке окна и заголовке</param>
        public void SetText(string text)
        {
            this.Text = text;
            toolItem.Text = text;
            // A new bitmap is made from the form icon on every call.
            toolItem.Image = Icon.ToBitmap();
        }

        /// <summary>
        /// Закрытие окна
        /// </summary>
        protected void CloseForm(object sender, EventArgs e)
        {
            Close();
        }

        private void toolItem_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // MousePosition is in screen coordinates, which is what this Show overload
                // expects.
                cms.Show(MousePosition.X, MousePosition.Y);
            }
        }

        /// <summary>
        /// Перемещает форму наверх
        /// </summary>
        protected void toolItem_OnClick(object sender, EventArgs e)
        {
            toolItem.Checked = true;
            this.BringToFront();
        }

        /// <summary>
        /// Отмечает кнопку в панели окон
        /// </summary>
        protected void TempForm_Enter(object sender, EventArgs e)
        {
            toolItem.Checked = true;
        }

        /// <summary>
        /// Снимает отметку с кнопки в панели окон
        /// </summary>
        protected void TempForm_Leave(object sender, EventArgs e)
        {
            toolItem.Checked = false;
        }

        /// <summary>
        /// Удаляет кнопку окна из панели окон после закрытия
        /// </summary>
        protected void TempForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The button is removed only if the strip still holds it.
            if (toolStrip.Items.Contains(toolItem))
            {
                toolStrip.Items.Remove(toolItem);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TempForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Name = "TemplateForm";
            this.Text = "TemplateForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TempForm_FormClosed);
            this.Enter += new System.EventHandler(this.TempForm_Enter);
            this.Leave += new System.EventHandler(this.TempForm_Leave);
            this.ResumeLayout(false);

        }
    }
}
