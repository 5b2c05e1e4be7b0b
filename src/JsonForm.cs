/*
 * An MDI child window that edits one JSON file in a FastColoredTextBox, checks it against a schema
 * and shows the result as trees and an error list. Every text change marks the file edited,
 * restyles the changed range and hands the text to the asynchronous parser AP. When a parse
 * completes, the parsed value becomes the new structure node, is validated, and each error is
 * painted red and listed with its line. OpenFile picks the schema by mirroring the file's path
 * from the config folder into the schemes folder, or uses meta-schema.json for files inside the
 * schemes folder. The flags FileOpened, Parsed and Edited decide when saving, tree lookup and
 * title updates happen, and changes are reported to the MainForm parent.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using FastColoredTextBoxNS;
using System.Collections.Generic;
using PNetJson;
using System.Text;
using System.ComponentModel;
using System.IO;
using System.Text.RegularExpressions;

namespace JsonConfigEditor
{
    /// <summary>
    /// Класс формы, работающий с файлом JSON конфигурации
    /// </summary>
    public class JsonForm : TemplateForm, ISaveableForm
    {
        /// <summary>
        /// Raised after each completed parse, and on Enter while the last parse is still current;
        /// subscribers read JsonValue and JsonNode then.
        /// </summary>
        public event EventHandler JSONChanged;
        //Свойство, содержащее в себе исходный текст файла
        public string JSON { get { return jsonBox.Text; } }
        //Параметры текста
        public JSONTreeNode JsonNode { get; private set; }
        /// <summary>
        /// Stays null until the first parse completes.
        /// </summary>
        public JSONValue JsonValue { get; private set; }
        /// <summary>
        /// Holds a NULL-typed value when the schema fails the meta-schema check, and is null for a
        /// new file that never went through OpenFile.
        /// </summary>
        public JSONValue JsonSchema { get; private set; }
        public FilePath File { get; private set; }
        /// <summary>
        /// Null for a new file; the Edited setter relies on that to update the title before any
        /// file is loaded.
        /// </summary>
        public FilePath Schema { get; private set; }

        private bool _Edited;    //Параметр для хранения состояния сохранения файла
        /// <summary>
        /// SaveFile writes only while this is true; a new file or a path that doesn't exist on disk
        /// leaves it false until SaveFileAs.
        /// </summary>
        private bool FileOpened;
        /// <summary>
        /// True from a completed parse until the next edit; tree lookups by text position are only
        /// valid while the tree matches the text.
        /// </summary>
        private bool Parsed;
        public bool CanUndo { get { return jsonBox.UndoEnabled; } }
        public bool CanRedo { get { return jsonBox.RedoEnabled; } }
        /// <summary>
        /// Set after an existing file is read or after SaveFileAs; FormClosing uses it to choose
        /// between SaveFile and a save-as dialog.
        /// </summary>
        public bool WasOpen { get; protected set; }
        //Свойства кодировки и параметра сохранения файла
        public bool Edited
        {
            get { return _Edited; }
            protected set
            {
                
                // Ignored while OpenFile loads a file; a new file, never loaded, has no Schema. The
                // title changes only on a real change. The owner is cast to MainForm, so this form
                // must be an MDI child of MainForm.
                if ((FileOpened || Schema == null) && value != _Edited)
                {
                    if (value)
                    {
                        // The star marks unsaved changes in both the title and the tool strip
                        // button.
                        SetText(File.Name + '*');
                    }
                    else
                    {
                        SetText(File.Name);
                    }
                    _Edited = value;
                    ((MainForm)MdiParent).EditedCheck();
                }
            }
        }
        
        //Конструктор класса по умолчанию, используется для расширения класса SaveableForm
        public JsonForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Конструктор класса формы при открытии файла
        /// </summary>
        /// <param name="ts">Панель окон главного окна, используется в конструкторе родительского класса</param>
        /// <param name="fileName">Полный путь файла, используется как для инициализации окна, так и для открытия файла</param>
        public JsonForm(ToolStrip ts, string fileName, bool newfile = false) : base(ts, newfile ? fileName : new FilePath(fileName).Name)
        {
            InitializeComponent();
            // A new file gets a path under the config folder but is not read, and the base button
            // shows the bare name passed in.
            if (!newfile)
                File = new FilePath(fileName);
            else 
                File = new FilePath(Car.Glob.Set.WS.ConfigJsonPath + "\\" + fileName);

            jsonBox.AddStyle(RedStyle);

            jsonBox.AutoCompleteBrackets = Car.Glob.Set.AutoCompleteBrackets;
            // Unsubscribed in JsonForm_FormClosed so the global settings object stops calling into
            // a closed form.
            Car.Glob.Set.AutoCompleteBracketsChanged+=Set_AutoCompleteBracketsChanged;

            FileOpened = !newfile;
        }

        /// <summary>
        /// Действия, производимые после открытия формы
        /// </summary>
        private void JsonForm_Shown(object sender, EventArgs e)
        {
            // OpenFile calls into the MainForm parent, so the file is loaded here and not in the
            // constructor.
            if (FileOpened)
                OpenFile(File.FullPath);    //Открытие файла прл возможности

            // Placeholder root so AP_ParseCompleted can clear its children before the first parse
            // result replaces it.
            JsonNode = new JSONTreeNode(File.Name, new JSONValue(JSONValueType.NULL), this);

            try
            {
                // Starts the first parse of the loaded text; the trees and error list are filled
                // when AP_ParseCompleted runs.
                AP.Parse(this.JSON, true);
            }
            catch (Exception eb)
            {
                MessageBox.Show("Ошибка старта потока:\r\n" + eb.Message);
            }
        }

        private void JsonForm_Enter(object sender, EventArgs e)
        {
            // Re-announces the current tree when the window is activated, but only if no edit has
            // made it stale.
            if (JSONChanged!=null&&Parsed)
                JSONChanged(this, new EventArgs());
        }

        /// <summary>
        /// Проверка закрытия файла
        /// </summary>
        private void JsonForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Проверка на факт сохранения файла
            if (Edited)
            {
                DialogResult dr = MessageBox.Show("Файл " + File.FullPath + " был изменен. Сохранить изменения?", "Сохранение", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                // No closes without saving; Cancel keeps the window open.
                switch (dr)
                {
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                    case DialogResult.Yes:
                        // A new file has no path yet; cancelling its save dialog keeps the window.
                        if (!WasOpen)
                        {
                            SaveFileDialog saveFileDialog = new SaveFileDialog();
                            // The dialog starts in the folder of the path planned for the new
                            // file.
                            saveFileDialog.InitialDirectory = File.Path;
                            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                                this.SaveFileAs(saveFileDialog.FileName);
                            else
                                e.Cancel = true;
                        }
                        else
                            this.SaveFile();
                        break;
                }
            }
            // A cancelled close keeps the structure node and skips the parent's recounts.
            if (e.Cancel)
                return;
            // Removes this file's node from the structure tree before the parent recounts edited
            // and undo state.
            JsonNode.Remove();
            ((MainForm)MdiParent).EditedCheck();
            ((MainForm)MdiParent).UndoRedoCheck();
        }

        private void JsonForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Car.Glob.Set.AutoCompleteBracketsChanged -= Set_AutoCompleteBracketsChanged;
        }

        private void Set_AutoCompleteBracketsChanged(object sender, EventArgs e)
        {
            jsonBox.AutoCompleteBrackets = Car.Glob.Set.AutoCompleteBrackets;
        }

        /// <summary>
        /// Открывает файл по полному пути
        /// </summary>
        /// <param name="filePath">Полный путь файла</param>
        public void OpenFile(string filePath)
        {
            // While false, the Edited setter only acts if no schema has been set yet, so Edited =
            // false below may be ignored on a reload.
            FileOpened = false;
            Edited = false;
            this.File = new FilePath(filePath);
            Initialize(this.File.Name);
            try
            {
                // The schema path mirrors the config path: <config>\a\b.json becomes
                // <schemes>\a\b.json. Errors from FilePath are swallowed, which leaves the
                // previous Schema in place.
                this.Schema = new FilePath(Car.Glob.Set.WS.SchemesJsonPath + filePath.Replace(Car.Glob.Set.WS.ConfigJsonPath, ""));
            }
            catch (Exception)
            {

            }
            string schemaFilePath = Car.Glob.Set.WS.SchemesJsonPath + "\\meta-schema.json";
            // A file inside the schemes folder is itself a schema, so it is shown and checked with
            // the meta-schema instead.
            if (this.File.FullPath.Contains(Car.Glob.Set.WS.SchemesJsonPath))
            {
                this.Schema = new FilePath(schemaFilePath);
            }
            JsonSchema = PNetJson.JSONValue.Load(Schema.FullPath);
            
            //Мета схема, используемая для проверки схемы
            JSONValue metaSchema = PNetJson.JSONValue.Load(schemaFilePath);
            // A schema that breaks the meta-schema is replaced by a NULL value, which collapses
            // the schema panel below.
            List<JsonValidateError> errs = JsonValidater.Validate(JsonSchema, metaSchema); //Валидация схемы мета схемой

            if(errs.Count>0)
                JsonSchema = new JSONValue(JSONValueType.NULL); //Установка пустой схемы

            if (JsonSchema.Type == JSONValueType.NULL)
            {
                splitContainer1.Panel2Collapsed = true;
            }
            JSONTreeNode tempNode = new JSONTreeNode("schema", JsonSchema, this);
            tempNode.Expand();
            schemaTree.Nodes.Clear();
            schemaTree.Nodes.Add(tempNode);
            //Чтение файла
            if (System.IO.File.Exists(File.FullPath))
            {
                jsonBox.OpenFile(File.FullPath, Encoding.UTF8);
                FileOpened = true;
                WasOpen = true;
            }
            // Undo history starts at the loaded text.
            jsonBox.ClearUndo();
            ((MainForm)MdiParent).UndoRedoCheck();
        }

        /// <summary>
        /// Сохранить
        /// </summary>
        public void Save()
        {
            this.SaveFile();
        }

        /// <summary>
        /// Сохраняет файл по открытому пути
        /// </summary>
        public void SaveFile()
        {
            if (FileOpened)
            {
                // Written as UTF-8 without BOM; resetting Edited removes the star from the title.
                JSONValue.Save(File.FullPath, jsonBox.Text, Car.Glob.UTF8WithoutBom, true);
                Edited = false;
            }
        }

        /// <summary>
        /// Сохраняет файл по полному пути
        /// </summary>
        /// <param name="filePath">Полный путь файла для сохранения</param>
        public void SaveFileAs(string filePath)
        {
            // Path and flags are set before SaveFile, since SaveFile writes nothing while
            // FileOpened is false; Initialize then retitles and maximizes the window.
            File = new FilePath(filePath);
            FileOpened = true;
            WasOpen = true;
            this.SaveFile();
            Initialize(File.Name);
        }

        /// <summary>
        /// Сравнивает текст таба с текстом файла на диске. 
        ///Используется для проверки элемента на сохранение.
        /// </summary>
        /// <returns>Возвращает false, если файл не открыт и true, если содержимое совпадает</returns>
        public bool CheckText()
        {
            // No file on disk counts as a mismatch.
            if (!System.IO.File.Exists(File.FullPath))
            {
                return false;
            }

            string curText = jsonBox.Text;
            // Line feeds from disk are widened to CR LF before the comparison, so "a\nb" on disk
            // becomes "a\r\nb".
            string savedText = System.IO.File.ReadAllText(File.FullPath,Car.Glob.UTF8WithoutBom).Replace("\n","\r\n");
            return curText == savedText;
        }

        /// <summary>
        /// Действия, выполняемые при изменении текста
        /// </summary>
        private void jsonBox_TextChanged(object sender, FastColoredTextBoxNS.TextChangedEventArgs e)
        {
            // Every edit marks the file edited and invalidates the parsed tree until
            // AP_ParseCompleted sets Parsed again.
            Edited = true;
            Parsed = false;
            JSONTextChanged();

            // Folding is rebuilt only for the changed range; the bracket patterns are escaped
            // because SetFoldingMarkers takes regular expressions.
            e.ChangedRange.ClearFoldingMarkers();

            e.ChangedRange.SetFoldingMarkers("{","}");
            e.ChangedRange.SetFoldingMarkers("\\[", "\\]");

            e.ChangedRange.ClearStyle(BlueStyle, BoldStyle, GreenStyle, BrownStyle);

            // Bold punctuation, blue quoted text before a colon for keys, brown quoted text after
            // a colon, green digits, and brown for any quoted string.
            e.ChangedRange.SetStyle(BoldStyle, @"[:\[\],{}]", RegexOptions.Multiline);
            e.ChangedRange.SetStyle(BlueStyle, "\".*\" *(?=:)", RegexOptions.Multiline);
            e.ChangedRange.SetStyle(BrownStyle, "(?<=:) *\".*\"", RegexOptions.Multiline);
            e.ChangedRange.SetStyle(GreenStyle, "[0-9]", RegexOptions.Multiline);
            // Lazy match up to a quote not preceded by a backslash, so "a\"b" stays one string.
            e.ChangedRange.SetStyle(BrownStyle, "(?<range>\".*?[^\\\\]\")", RegexOptions.Multiline);
            
        }
        
        private void JSONTextChanged()
        {
            if (MdiParent != null)
            {
                // The wait cursor is cleared here and set again by AP_ParseStarted.
                this.MdiParent.UseWaitCursor = false;
            }

            // Each edit queues a new parse; its result arrives in AP_ParseCompleted.
            AP.Parse(this.JSON, false);
        }
        /// <summary>
        /// Запуск потока
        /// </summary>
        private void AP_ParseStarted(object sender, EventArgs e)
        {
            if (this.MdiParent != null)
            {
                this.MdiParent.UseWaitCursor = true;
            }
        }

        /// <summary>
        /// Действия, выполняемые при окончании потока
        /// </summary>
        private void AP_ParseCompleted(object sender, EventArgs e)
        {

            this.JsonValue = AP.Value;

            // The old root's children are cleared before a new root is built from the parse
            // result.
            JsonNode.Nodes.Clear();
            JsonNode = new JSONTreeNode(File.Name, JsonValue, this);
            JsonNode.Expand();
            if (JSONChanged != null)
            {
                JSONChanged(this, new EventArgs());
            }

            if (MdiParent != null)
            {
                this.MdiParent.UseWaitCursor = false;
            }

            Parsed = true;

            // Covers the whole text, from (0,0) to the end of the last line, so the previous red
            // markers go away; three lines with a last line of 5 characters give (0,0)-(5,2).
            Range a = new Range(jsonBox, 0, 0, jsonBox.Lines[jsonBox.LinesCount - 1].Length, jsonBox.LinesCount - 1);
            a.ClearStyle(RedStyle);

            errorsGrid.Rows.Clear();
            List<JsonValidateError> errors = new List<JsonValidateError>();
            if (JsonSchema != null)
            {
                // Only an object at the root is validated, so an array or scalar leaves the grid
                // empty; a new file has a null schema and skips validation.
                if (this.JsonValue.Type == JSONValueType.OBJECT)
                {
                    errors.AddRange(JsonValidater.Validate(this.JsonValue, this.JsonSchema));
                }
            }

            foreach (var item in errors)
            {
                Place start, end;
                // KEY marks the key span, VALUE the value span, and any other type spans from the
                // key start to the value end.
                switch (item.ErrorType)
                {
                    case JVErrorType.KEY:
                        start = jsonBox.PositionToPlace(item.Value.KeyPos.Start);
                        end = jsonBox.PositionToPlace(item.Value.KeyPos.End);
                        break;
                    case JVErrorType.VALUE:
                        start = jsonBox.PositionToPlace(item.Value.ValPos.Start);
                        end = jsonBox.PositionToPlace(item.Value.ValPos.End);
                        break;
                    default:
                        start = jsonBox.PositionToPlace(item.Value.KeyPos.Start);
                        end = jsonBox.PositionToPlace(item.Value.ValPos.End);
                        break;
                }
                Range r = new Range(jsonBox, start.iChar, start.iLine, end.iChar, end.iLine);
                r.SetStyle(RedStyle);
                // The grid stores the zero-based line index, which the double-click handler
                // navigates back to.
                errorsGrid.Rows.Add(start.iLine, item.Message);
            }
            // The error panel is shown only while errors exist.
            if (errorsGrid.Rows.Count == 0)
            {
                splitContainer2.Panel2Collapsed = true;
            }
            else
            {
                splitContainer2.Panel2Collapsed = false;
            }
            errorsGrid.ClearSelection();
        }

        /// <summary>
        /// Действия, производящиеся при смене выделения
        /// </summary>
        private void jsonBox_SelectionChanged(object sender, EventArgs e)
        {
            Place a = jsonBox.Selection.End;
            Car.Glob.Status.Items[4].Text = "Строка " + a.iLine.ToString();
            Car.Glob.Status.Items[5].Text = "Столбец " + a.iChar.ToString();
            int pos = 0;
            for (int i = 0; i < a.iLine; i++)
            {
                pos += jsonBox.Lines[i].Length;
            }
            pos += a.iChar + a.iLine * 2;    //Абсолютная позиция выделенного символа
            Car.Glob.Status.Items[6].Text = "Знак " + pos;

            // The structure tree follows the caret only while the tree still matches the text.
            if (Parsed)
            {
                ((MainForm)MdiParent).structTree.SelectedNode = GetNode(JsonNode, jsonBox.PlaceToPosition(a));
            }

        }

        /// <summary>
        /// Действия, выполняемые при нажатии на узла коллекции json значений
        /// </summary>
        /// <param name="value">Значение выбранного узла</param>
        public void jsonTreeNodeSelected(JSONValue value)
        {
            // The value's text span is selected after scrolling to its first line.
            Place start = jsonBox.PositionToPlace(value.ValPos.Start);
            Place end = jsonBox.PositionToPlace(value.ValPos.End);

            jsonBox.Navigate(start.iLine);
            jsonBox.Selection = new Range(jsonBox, start.iChar, start.iLine, end.iChar, end.iLine);
        }

        /// <summary>
        /// Returns the deepest node whose key span [Start, End) holds pos, or whose range from key
        /// end through value end holds it. Children are tried first, and null means no match. For a
        /// key spanning 0-5 and a value ending at 20, pos 10 returns the matching child or else
        /// this node.
        /// </summary>
        private JSONTreeNode GetNode(JSONTreeNode jNode, int pos)
        {
            if (jNode.JValue.KeyPos.Start <= pos && jNode.JValue.KeyPos.End > pos)
            {
                return jNode;
            }
            
            if (jNode.JValue.KeyPos.End <= pos && jNode.JValue.ValPos.End >= pos)
            {
                foreach (JSONTreeNode item in jNode.Nodes)
                {
                    JSONTreeNode temp = GetNode(item, pos);
                    if (temp!=null)
                    {
                        return temp;
                    }
                }
                return jNode;
               
            }
            else
                foreach (JSONTreeNode item in jNode.Nodes)
                {
                    JSONTreeNode temp = GetNode(item, pos);
                    if (temp != null)
                    {
                        return temp;
                    }
                }
            return null;
        }

        private void errorsGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A header has no row.
            if (e.RowIndex < 0)
                return;
            // The cell holds the int line index written by AP_ParseCompleted.
            int row = (int)errorsGrid.Rows[e.RowIndex].Cells["jrow"].Value;
            jsonBox.Navigate(row);
            // Puts the caret at the start of that line.
            jsonBox.Selection = new Range(jsonBox,0, row, 0, row);
        }

        private void errorsGrid_Leave(object sender, EventArgs e)
        {
            errorsGrid.ClearSelection();
        }

        /// <summary>
        /// Инициализация авто-отступа в FastColoredTextBox
        /// </summary>
        public void AutoIndent()
        {
            // The selection is copied because indenting every line moves it; it is restored and
            // scrolled back afterwards.
            Range oldSel = new Range(jsonBox, jsonBox.Selection.Start, jsonBox.Selection.End);
            for (int i = 0; i < jsonBox.Lines.Count; i++)
            {
                jsonBox.DoAutoIndent(i);
            }
            jsonBox.Selection = oldSel;
            jsonBox.Navigate(oldSel.Start.iLine);
        }

        /// <summary>
        /// Устанавливает форматированный текст
        /// </summary>
        public void AutoFormat()
        {
            // Reformats by parsing and reserializing the whole text; setting Text fires
            // TextChanged, which marks the file edited and reparses.
            this.jsonBox.Text = JSONValue.Parse(this.JSON).ToString();
        }

        /// <summary>
        /// Отменяет последнее действие в контексте FastColoredTextBox
        /// </summary>
        public void Undo()
        {
            // These wrappers pass editing commands to the text box; any text they change goes
            // through jsonBox_TextChanged.
            jsonBox.Undo();
        }

        /// <summary>
        /// Повторяет последнее действие в контексте FastColoredTextBox
        /// </summary>
        public void Redo()
        {
            jsonBox.Redo();
        }

        /// <summary>
        /// Вырезает выделенный текст в контексте FastColoredTextBox
        /// </summary>
        public void Cut()
        {
            jsonBox.Cut();
        }

        /// <summary>
        /// Копирует выделенный текст в контексте FastColoredTextBox
        /// </summary>
        public void Copy()
        {
            jsonBox.Copy();
        }

        /// <summary>
        /// Вставляет текст в контексте FastColoredTextBox
        /// </summary>
        public void Paste()
        {
            jsonBox.Paste();
        }
        
        /// <summary>
        /// Удаляет текст в контексте FastColoredTextBox
        /// </summary>
        public void Delete()
        {
            jsonBox.ClearSelected();
        }

        /// <summary>
        /// Вызывает окно поиска в контексте FastColoredTextBox
        /// </summary>
        public void Find()
        {
            // The find dialog opens pre-filled with the selected text, as does the replace dialog
            // below.
            jsonBox.ShowFindDialog(jsonBox.SelectedText);
        }

        /// <summary>
        /// Вызывает окно замены в контексте FastColoredTextBox
        /// </summary>
        public void FindReplace()
        {
            jsonBox.ShowReplaceDialog(jsonBox.SelectedText);
        }

        public void IndentDecrease()
        {
            jsonBox.DecreaseIndent();
        }

        public void IndentIncrease()
        {
            jsonBox.IncreaseIndent();
        }
        
        public void SetJText(string text)
        {
            this.jsonBox.Text = text;    //Вызывает события написания текста
        }

        private void button1_Click(object sender, EventArgs e)
        {
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Text styles used by the highlighting regexes in jsonBox_TextChanged.
        /// </summary>
        TextStyle BlueStyle = new TextStyle(Brushes.Blue, null, FontStyle.Regular);
        TextStyle BoldStyle = new TextStyle(null, null, FontStyle.Bold);
        TextStyle GreenStyle = new TextStyle(Brushes.Green, null, FontStyle.Italic);
        TextStyle BrownStyle = new TextStyle(Brushes.Brown, null, FontStyle.Italic);
        /// <summary>
        /// Translucent red marker with alpha 100, added to the box in the constructor and used to
        /// paint validation errors.
        /// </summary>
        MarkerStyle RedStyle = new MarkerStyle(new SolidBrush(Color.FromArgb(100, Color.Red)));
        
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JsonForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.jsonBox = new FastColoredTextBoxNS.FastColoredTextBox();
            this.errorsGrid = new System.Windows.Forms.DataGridView();
            this.jrow = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.schemaTree = new JsonConfigEditor.JsonTreeView();
            this.AP = new PNetJson.AsyncParser();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.jsonBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorsGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.schemaTree);
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.jsonBox);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.errorsGrid);
            this.splitContainer2.Panel2Collapsed = true;
            // 
            // jsonBox
            // 
            this.jsonBox.AllowDrop = false;
            this.jsonBox.AutoCompleteBracketsList = new char[] {
        '(',
        ')',
        '{',
        '}',
        '[',
        ']',
        '\"',
        '\"',
        '\'',
        '\''};
            resources.ApplyResources(this.jsonBox, "jsonBox");
            this.jsonBox.BackBrush = null;
            this.jsonBox.CharHeight = 14;
            this.jsonBox.CharWidth = 8;
            this.jsonBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.jsonBox.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.jsonBox.IsReplaceMode = false;
            this.jsonBox.Name = "jsonBox";
            this.jsonBox.Paddings = new System.Windows.Forms.Padding(0);
            this.jsonBox.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.jsonBox.ServiceColors = ((FastColoredTextBoxNS.ServiceColors)(resources.GetObject("jsonBox.ServiceColors")));
            this.jsonBox.Zoom = 100;
            this.jsonBox.TextChanged += new System.EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.jsonBox_TextChanged);
            this.jsonBox.SelectionChanged += new System.EventHandler(this.jsonBox_SelectionChanged);
            // 
            // errorsGrid
            // 
            this.errorsGrid.AllowUserToAddRows = false;
            this.errorsGrid.AllowUserToDeleteRows = false;
            this.errorsGrid.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.errorsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.errorsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.jrow,
            this.description});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.errorsGrid.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.errorsGrid, "errorsGrid");
            this.errorsGrid.MultiSelect = false;
            this.errorsGrid.Name = "errorsGrid";
            this.errorsGrid.ReadOnly = true;
            this.errorsGrid.RowHeadersVisible = false;
            this.errorsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.errorsGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.errorsGrid_CellDoubleClick);
            this.errorsGrid.Leave += new System.EventHandler(this.errorsGrid_Leave);
            // 
            // jrow
            // 
            resources.ApplyResources(this.jrow, "jrow");
            this.jrow.Name = "jrow";
            this.jrow.ReadOnly = true;
            // 
            // description
            // 
            this.description.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.description, "description");
            this.description.Name = "description";
            this.description.ReadOnly = true;
            // 
            // schemaTree
            // 
            resources.ApplyResources(this.schemaTree, "schemaTree");
            this.schemaTree.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.schemaTree.Name = "schemaTree";
            // 
            // AP
            // 
            this.AP.WaitTick = 500;
            this.AP.ParseStarted += new System.EventHandler(this.AP_ParseStarted);
            this.AP.ParseCompleted += new System.EventHandler(this.AP_ParseCompleted);
            // 
            // JsonForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.splitContainer1);
            this.Name = "JsonForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.JsonForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.JsonForm_FormClosed);
            this.Shown += new System.EventHandler(this.JsonForm_Shown);
            this.Enter += new System.EventHandler(this.JsonForm_Enter);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.jsonBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorsGrid)).EndInit();
            this.ResumeLayout(false);
		
        }

        private FastColoredTextBox jsonBox;
        /// <summary>
        /// The parser component whose ParseStarted and ParseCompleted events are hooked in
        /// InitializeComponent, where WaitTick is set to 500.
        /// </summary>
        private AsyncParser AP;
        private SplitContainer splitContainer1;
        private JsonTreeView schemaTree;
        private SplitContainer splitContainer2;
        private DataGridView errorsGrid;
        private DataGridViewTextBoxColumn jrow;
        private DataGridViewTextBoxColumn description;

        void ISaveableForm.Close()
        {
            // Goes through Form.Close, so JsonForm_FormClosing still asks to save unsaved changes.
            this.Close();
        }
    }
}
