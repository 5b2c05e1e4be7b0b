// Stand-in for the FastColoredTextBox control: a RichTextBox that does the work the editor asks of it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace FastColoredTextBoxNS
{
    /// <summary>
    /// A multiline text box whose Text joins its lines with CRLF; positions count each line break as 2.
    /// </summary>
    public class FastColoredTextBox : UserControl, ISupportInitialize
    {
        public new event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler SelectionChanged;

        public bool AutoCompleteBrackets { get; set; }
        public char[] AutoCompleteBracketsList { get; set; }
        /// <summary>
        /// These properties only hold their values, because nothing in this stub reads BackBrush,
        /// CharHeight, CharWidth, DisabledColor, IsReplaceMode, Paddings, SelectionColor,
        /// ServiceColors or Zoom. In the library, Zoom scales the font, CharHeight sets the line
        /// height and IsReplaceMode makes typing overwrite.
        /// </summary>
        public Brush BackBrush { get; set; }
        public int CharHeight { get; set; }
        public int CharWidth { get; set; }
        public Color DisabledColor { get; set; }
        public bool IsReplaceMode { get; set; }
        public Padding Paddings { get; set; }
        public Color SelectionColor { get; set; }
        public ServiceColors ServiceColors { get; set; }
        public int Zoom { get; set; }

        private readonly RichTextBox box = new RichTextBox();
        private readonly List<string> undo = new List<string>();
        private readonly List<string> redo = new List<string>();
        private string lastText = "";
        private bool restoring, wholeText, painting;
        private FindDialog findForm;
        // The styles of each character, kept in step with the text
        private readonly List<TextStyle> textLayer = new List<TextStyle>();
        private readonly List<MarkerStyle> markLayer = new List<MarkerStyle>();

        public FastColoredTextBox()
        {
            // The list starts empty here, so no bracket completes until the editor sets one. The
            // library's default already holds the (), {}, [] and quote pairs.
            AutoCompleteBracketsList = new char[0];
            box.Dock = DockStyle.Fill;
            box.AcceptsTab = true;
            box.WordWrap = false;
            box.HideSelection = false;
            box.DetectUrls = false;
            box.Font = new Font(FontFamily.GenericMonospace, 10F);
            box.TextChanged += box_TextChanged;
            box.SelectionChanged += (s, e) => { if (!painting && SelectionChanged != null) SelectionChanged(this, EventArgs.Empty); };
            box.KeyPress += box_KeyPress;
            Controls.Add(box);
        }

        /// <summary>
        /// The text as the box holds it, with LF line breaks.
        /// </summary>
        internal string RawText { get { return box.Text; } }

        public override string Text
        {
            get { return box.Text.Replace("\n", "\r\n"); }
            set { SetRawText((value ?? "").Replace("\r\n", "\n")); }
        }

        public IList<string> Lines { get { return box.Text.Split('\n'); } }

        public int LinesCount { get { return Lines.Count; } }

        public string SelectedText { get { return box.SelectedText.Replace("\n", "\r\n"); } }

        public Range Selection
        {
            get { return new Range(this, PlaceOf(box.SelectionStart), PlaceOf(box.SelectionStart + box.SelectionLength)); }
            set
            {
                int start = IndexOf(value.Start), end = IndexOf(value.End);
                box.Select(Math.Min(start, end), Math.Abs(end - start));
            }
        }

        public bool UndoEnabled { get { return undo.Count > 0; } }
        public bool RedoEnabled { get { return redo.Count > 0; } }

        public Place PositionToPlace(int pos)
        {
            IList<string> lines = Lines;
            for (int i = 0; i < lines.Count; i++)
            {
                if (pos <= lines[i].Length)
                    return new Place(Math.Max(pos, 0), i);
                pos -= lines[i].Length + 2;
            }
            return new Place(lines[lines.Count - 1].Length, lines.Count - 1);
        }

        public int PlaceToPosition(Place place)
        {
            IList<string> lines = Lines;
            int pos = 0;
            for (int i = 0; i < place.iLine && i < lines.Count; i++)
                pos += lines[i].Length + 2;
            return pos + place.iChar;
        }

        /// <summary>
        /// The index in the box of a place; a place past a line or the text is taken as its end.
        /// </summary>
        internal int IndexOf(Place place)
        {
            IList<string> lines = Lines;
            int line = Math.Max(0, Math.Min(place.iLine, lines.Count - 1));
            int index = 0;
            for (int i = 0; i < line; i++)
                index += lines[i].Length + 1;
            int ch = place.iChar < 0 || place.iChar > lines[line].Length ? lines[line].Length : place.iChar;
            return index + ch;
        }

        private Place PlaceOf(int index)
        {
            IList<string> lines = Lines;
            int line = 0;
            while (line < lines.Count - 1 && index > lines[line].Length)
                index -= lines[line++].Length + 1;
            return new Place(Math.Min(index, lines[line].Length), line);
        }

        public void Navigate(int iLine)
        {
            box.Select(IndexOf(new Place(0, iLine)), 0);
            box.ScrollToCaret();
            box.Focus();
        }

        public void OpenFile(string fileName, Encoding enc)
        {
            Text = File.ReadAllText(fileName, enc);
        }

        public void ClearUndo()
        {
            undo.Clear();
            redo.Clear();
        }

        public void Undo()
        {
            Restore(undo, redo);
        }

        public void Redo()
        {
            Restore(redo, undo);
        }

        private void Restore(List<string> from, List<string> to)
        {
            if (from.Count == 0)
                return;
            to.Add(box.Text);
            string text = from[from.Count - 1];
            from.RemoveAt(from.Count - 1);
            restoring = true;
            SetRawText(text);
            restoring = false;
        }

        public void Cut()
        {
            Copy();
            ClearSelected();
        }

        public void Copy()
        {
            if (box.SelectionLength > 0)
                Clipboard.SetText(SelectedText);
        }

        public void Paste()
        {
            if (Clipboard.ContainsText())
                box.SelectedText = Clipboard.GetText().Replace("\r\n", "\n");
        }

        public void ClearSelected()
        {
            box.SelectedText = "";
        }

        public void IncreaseIndent()
        {
            ShiftSelectedLines(line => "    " + line);
        }

        public void DecreaseIndent()
        {
            ShiftSelectedLines(line => line.StartsWith("    ") ? line.Substring(4) : line.TrimStart(' '));
        }

        private void ShiftSelectedLines(Func<string, string> shift)
        {
            Place start = PlaceOf(box.SelectionStart), end = PlaceOf(box.SelectionStart + box.SelectionLength);
            if (end.iChar == 0 && end.iLine > start.iLine)
                end.iLine--;
            string[] lines = box.Text.Split('\n');
            for (int i = start.iLine; i <= end.iLine; i++)
                lines[i] = shift(lines[i]);
            SetRawText(string.Join("\n", lines));
            Selection = new Range(this, 0, start.iLine, -1, end.iLine);
        }

        /// <summary>
        /// Indents the line by 4 spaces for each { or [ still open before it, one less for a line starting with } or ].
        /// </summary>
        public void DoAutoIndent(int iLine)
        {
            IList<string> lines = Lines;
            int depth = 0;
            bool inString = false;
            for (int i = 0; i < iLine; i++)
                for (int c = 0; c < lines[i].Length; c++)
                {
                    char ch = lines[i][c];
                    if (inString)
                    {
                        if (ch == '\\') c++;
                        else if (ch == '"') inString = false;
                    }
                    else if (ch == '"') inString = true;
                    else if (ch == '{' || ch == '[') depth++;
                    else if (ch == '}' || ch == ']') depth--;
                }
            string text = lines[iLine].TrimStart(' ', '\t');
            if (text.StartsWith("}") || text.StartsWith("]"))
                depth--;
            text = new string(' ', 4 * Math.Max(depth, 0)) + text;
            if (text == lines[iLine])
                return;
            int start = IndexOf(new Place(0, iLine));
            box.Select(start, lines[iLine].Length);
            box.SelectedText = text;
        }

        public void ShowFindDialog(string findText)
        {
            ShowFindForm(findText, false);
        }

        public void ShowReplaceDialog(string findText)
        {
            ShowFindForm(findText, true);
        }

        private void ShowFindForm(string findText, bool replace)
        {
            if (findForm == null || findForm.IsDisposed)
                findForm = new FindDialog(this);
            findForm.Prepare(findText.Replace("\r\n", "\n"), replace);
            findForm.Show(FindForm());
            findForm.Activate();
        }

        /// <summary>
        /// Selects the next occurrence after the selection, from the start again at the end.
        /// </summary>
        internal bool FindNext(string find)
        {
            if (find.Length == 0)
                return false;
            int from = box.SelectionStart + box.SelectionLength;
            // Search here is always literal and ignores case. The library's find form offers
            // match-case, whole-word and regex options.
            int at = box.Text.IndexOf(find, Math.Min(from, box.TextLength), StringComparison.CurrentCultureIgnoreCase);
            if (at < 0)
                at = box.Text.IndexOf(find, StringComparison.CurrentCultureIgnoreCase);
            if (at < 0)
                return false;
            box.Select(at, find.Length);
            box.ScrollToCaret();
            return true;
        }

        internal void ReplaceSelected(string find, string replacement)
        {
            if (string.Equals(box.SelectedText, find, StringComparison.CurrentCultureIgnoreCase) && find.Length > 0)
                box.SelectedText = replacement;
            FindNext(find);
        }

        internal int ReplaceAll(string find, string replacement)
        {
            if (find.Length == 0)
                return 0;
            string[] parts = box.Text.Split(new[] { find }, StringSplitOptions.None);
            if (parts.Length > 1)
                SetRawText(string.Join(replacement, parts));
            return parts.Length - 1;
        }

        /// <summary>
        /// AddStyle registers nothing in this stub, and styles work without it. The library adds
        /// the style to its style table, which holds at most 16 styles.
        /// </summary>
        public void AddStyle(Style style)
        {
        }

        private void SetRawText(string text)
        {
            wholeText = true;
            box.Text = text;
            wholeText = false;
        }

        private void box_TextChanged(object sender, EventArgs e)
        {
            string text = box.Text;
            if (text == lastText)
                return;
            if (!restoring)
            {
                undo.Add(lastText);
                redo.Clear();
            }
            int prefix = 0, suffix = 0;
            if (!wholeText)
            {
                int min = Math.Min(text.Length, lastText.Length);
                while (prefix < min && text[prefix] == lastText[prefix])
                    prefix++;
                while (suffix < min - prefix && text[text.Length - 1 - suffix] == lastText[lastText.Length - 1 - suffix])
                    suffix++;
            }
            int oldEnd = lastText.Length - suffix, newEnd = text.Length - suffix;
            textLayer.RemoveRange(prefix, oldEnd - prefix);
            textLayer.InsertRange(prefix, new TextStyle[newEnd - prefix]);
            markLayer.RemoveRange(prefix, oldEnd - prefix);
            markLayer.InsertRange(prefix, new MarkerStyle[newEnd - prefix]);
            lastText = text;
            Place start = PlaceOf(prefix), end = PlaceOf(text.Length - suffix);
            if (TextChanged != null)
                TextChanged(this, new TextChangedEventArgs(new Range(this, 0, start.iLine, -1, end.iLine)));
        }

        private void box_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!AutoCompleteBrackets)
                return;
            // A closing char typed just before the same char steps over it
            int caret = box.SelectionStart;
            for (int i = 1; i < AutoCompleteBracketsList.Length; i += 2)
                if (AutoCompleteBracketsList[i] == e.KeyChar && box.SelectionLength == 0 && caret < box.TextLength && box.Text[caret] == e.KeyChar)
                {
                    box.Select(caret + 1, 0);
                    e.Handled = true;
                    return;
                }
            for (int i = 0; i + 1 < AutoCompleteBracketsList.Length; i += 2)
                if (AutoCompleteBracketsList[i] == e.KeyChar)
                {
                    int at = box.SelectionStart;
                    box.SelectedText = e.KeyChar.ToString() + AutoCompleteBracketsList[i + 1];
                    box.Select(at + 1, 0);
                    e.Handled = true;
                    return;
                }
        }

        /// <summary>
        /// Sets a style on a span. Mono's RichTextBox draws no background colour, so a marker shows as
        /// underlined text in the marker's colour, over the text style it covers.
        /// </summary>
        internal void ApplyStyle(int start, int end, Style style)
        {
            end = Math.Min(end, textLayer.Count);
            for (int i = start; i < end; i++)
            {
                if (style is TextStyle)
                    textLayer[i] = (TextStyle)style;
                else
                    markLayer[i] = (MarkerStyle)style;
            }
            Render(start, end);
        }

        internal void RemoveStyles(int start, int end, Style[] styles)
        {
            end = Math.Min(end, textLayer.Count);
            int runStart = -1;
            for (int i = start; i <= end; i++)
            {
                bool changed = false;
                if (i < end && textLayer[i] != null && Array.IndexOf(styles, textLayer[i]) >= 0)
                {
                    textLayer[i] = null;
                    changed = true;
                }
                if (i < end && markLayer[i] != null && Array.IndexOf(styles, markLayer[i]) >= 0)
                {
                    markLayer[i] = null;
                    changed = true;
                }
                if (changed && runStart < 0)
                    runStart = i;
                else if (!changed && runStart >= 0)
                {
                    Render(runStart, i);
                    runStart = -1;
                }
            }
        }

        /// <summary>
        /// Draws a span as its layers say, one selection for each run of equal looks; keeps the user's selection.
        /// </summary>
        private void Render(int start, int end)
        {
            if (end <= start)
                return;
            int selStart = box.SelectionStart, selLength = box.SelectionLength;
            painting = true;
            int runStart = start;
            for (int i = start + 1; i <= end; i++)
            {
                if (i < end && textLayer[i] == textLayer[runStart] && markLayer[i] == markLayer[runStart])
                    continue;
                // Only the foreground brush and font style of a TextStyle are drawn. Its
                // background brush is not kept, whereas the library's TextStyle fills the
                // background with it.
                TextStyle text = textLayer[runStart];
                MarkerStyle marker = markLayer[runStart];
                Color color = text != null && text.ForeBrush is SolidBrush ? ((SolidBrush)text.ForeBrush).Color : box.ForeColor;
                FontStyle fontStyle = text != null ? text.FontStyle : FontStyle.Regular;
                if (marker != null && marker.BackgroundBrush is SolidBrush)
                {
                    color = Color.FromArgb(255, ((SolidBrush)marker.BackgroundBrush).Color);
                    fontStyle |= FontStyle.Underline;
                }
                box.Select(runStart, i - runStart);
                box.SelectionColor = color;
                box.SelectionFont = new Font(box.Font, fontStyle);
                runStart = i;
            }
            box.Select(selStart, selLength);
            painting = false;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
