// Stand-in for the FastColoredTextBox control: styles, places and ranges, as the editor uses them.
using System;
using System.Drawing;
using System.Text.RegularExpressions;

namespace FastColoredTextBoxNS
{
    public class Style
    {
    }

    /// <summary>
    /// Colours the text of its range and sets its font style.
    /// </summary>
    public class TextStyle : Style
    {
        public Brush ForeBrush { get; private set; }
        public FontStyle FontStyle { get; private set; }

        public TextStyle(Brush foreBrush, Brush backgroundBrush, FontStyle fontStyle)
        {
            ForeBrush = foreBrush;
            FontStyle = fontStyle;
        }
    }

    /// <summary>
    /// Marks its range in its brush's colour (as underlined text: Mono's RichTextBox draws no background).
    /// </summary>
    public class MarkerStyle : Style
    {
        public Brush BackgroundBrush { get; private set; }

        public MarkerStyle(Brush backgroundBrush)
        {
            BackgroundBrush = backgroundBrush;
        }
    }

    public class ServiceColors
    {
    }

    public struct Place
    {
        public int iChar;
        public int iLine;

        public Place(int iChar, int iLine)
        {
            this.iChar = iChar;
            this.iLine = iLine;
        }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public Range ChangedRange { get; private set; }

        public TextChangedEventArgs(Range changedRange)
        {
            ChangedRange = changedRange;
        }
    }

    /// <summary>
    /// A span of the text between two places; places past the text are taken as its end.
    /// </summary>
    public class Range
    {
        private readonly FastColoredTextBox tb;
        public Place Start { get; set; }
        public Place End { get; set; }

        public Range(FastColoredTextBox tb, int iStartChar, int iStartLine, int iEndChar, int iEndLine)
            : this(tb, new Place(iStartChar, iStartLine), new Place(iEndChar, iEndLine))
        {
        }

        public Range(FastColoredTextBox tb, Place start, Place end)
        {
            this.tb = tb;
            Start = start;
            End = end;
        }

        public void SetStyle(Style style)
        {
            tb.ApplyStyle(tb.IndexOf(Start), tb.IndexOf(End), style);
        }

        /// <summary>
        /// Styles each match in the range, or its group "range" where the pattern has one.
        /// </summary>
        public void SetStyle(Style style, string regexPattern, RegexOptions options)
        {
            int start = tb.IndexOf(Start);
            int end = tb.IndexOf(End);
            if (end <= start)
                return;
            foreach (Match m in Regex.Matches(tb.RawText.Substring(start, end - start), regexPattern, options))
            {
                Group g = m.Groups["range"].Success ? m.Groups["range"] : m;
                if (g.Length > 0)
                    tb.ApplyStyle(start + g.Index, start + g.Index + g.Length, style);
            }
        }

        public void ClearStyle(params Style[] styles)
        {
            tb.RemoveStyles(tb.IndexOf(Start), tb.IndexOf(End), styles);
        }

        public void SetFoldingMarkers(string startFoldingPattern, string finishFoldingPattern)
        {
        }

        public void ClearFoldingMarkers()
        {
        }
    }
}
