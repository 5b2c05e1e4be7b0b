/*
 * Parses JSON text into a tree of JSONValue nodes that record where each value and each member key
 * lies in the source text, and writes such trees back as indented text. Parse passes one position
 * index by reference through the recursive ParseValue, which hands off to ParseString, Word or a
 * number scan. Objects go into JSONObject, which keeps insertion order alongside a key index, and
 * arrays go into JSONArray. ToString and Save use the recursive Write, and Load and Save add file
 * access.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace PNetJson
{
    public enum JSONValueType
    {
        OBJECT,
        ARRAY,
        STRING,
        NUMBER,
        BOOLEAN,
        NULL,
        MATROSHKA,
        /// <summary>
        /// These aliases share the numeric values of OBJECT and ARRAY, so any switch or comparison
        /// on Type treats them as the same member.
        /// </summary>
        Object = OBJECT,
        jArray = ARRAY
    }

    /// <summary>
    /// Character offsets into the parsed text; End is exclusive.
    /// </summary>
    public struct JsonPos
    {
        public int Start;
        public int End;

        public JsonPos(int start, int end)
        {
            Start = start;
            End = end;
        }
    }

    /// <summary>
    /// A JSON value that knows where its key and its text stand in the parsed text.
    /// </summary>
    public class JSONValue
    {
        public JSONValueType Type { get; private set; }
        public string Str { get; private set; }
        public double Number { get; private set; }
        public bool Boolean { get; private set; }
        public JSONObject Obj { get; private set; }
        public JSONArray Array { get; private set; }
        public JsonPos KeyPos { get; private set; }
        public JsonPos ValPos { get; private set; }

        /// <summary>
        /// Only OBJECT and MATROSHKA get an empty Obj and only ARRAY gets an empty Array; other
        /// types leave both null, and Clone relies on that to decide what to copy.
        /// </summary>
        public JSONValue(JSONValueType type)
        {
            Type = type;
            if (type == JSONValueType.OBJECT || type == JSONValueType.MATROSHKA)
                Obj = new JSONObject();
            else if (type == JSONValueType.ARRAY)
                Array = new JSONArray();
        }

        /// <summary>
        /// Holds the given JSONObject reference itself, so later changes to that object show
        /// through this value.
        /// </summary>
        public JSONValue(JSONObject obj)
        {
            Type = JSONValueType.OBJECT;
            Obj = obj;
        }

        /// <summary>
        /// These conversions let ParseValue and callers assign strings, booleans, numbers and
        /// JSONObject instances where a JSONValue is expected.
        /// </summary>
        public static implicit operator JSONValue(string value)
        {
            return new JSONValue(JSONValueType.STRING) { Str = value };
        }

        public static implicit operator JSONValue(bool value)
        {
            return new JSONValue(JSONValueType.BOOLEAN) { Boolean = value };
        }

        public static implicit operator JSONValue(double value)
        {
            return new JSONValue(JSONValueType.NUMBER) { Number = value };
        }

        public static implicit operator JSONValue(JSONObject value)
        {
            return new JSONValue(value);
        }

        /// <summary>
        /// Both casts read the field whatever the Type, so a NUMBER value casts to a null string
        /// and to false.
        /// </summary>
        public static explicit operator string(JSONValue value)
        {
            return value.Str;
        }

        public static explicit operator bool(JSONValue value)
        {
            return value.Boolean;
        }

        /// <summary>
        /// Looks the key up in Obj, so a missing key throws KeyNotFoundException from its
        /// Dictionary.
        /// </summary>
        public JSONValue this[string key]
        {
            get { return Obj[key]; }
        }

        public JSONValue Clone()
        {
            // Copies the scalars and both spans, then fills the containers made by the type
            // constructor with cloned children, giving a deep copy.
            JSONValue clone = new JSONValue(Type) { Str = Str, Number = Number, Boolean = Boolean, KeyPos = KeyPos, ValPos = ValPos };
            if (Obj != null)
                foreach (var pair in Obj)
                    clone.Obj.Add(pair.Key, pair.Value.Clone());
            if (Array != null)
                foreach (var item in Array)
                    clone.Array.Add(item.Clone());
            return clone;
        }

        /// <summary>
        /// Indented JSON text with CRLF line breaks.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            Write(sb, "");
            return sb.ToString();
        }

        /// <summary>
        /// Each nesting level adds four spaces, every member starts on a new line after CRLF, and
        /// the closing bracket returns to the caller's indent; e.g. a root object with a = 1 gives
        /// {, CRLF, four spaces, "a": 1, CRLF, }.
        /// </summary>
        private void Write(StringBuilder sb, string indent)
        {
            string inner = indent + "    ";
            switch (Type)
            {
                case JSONValueType.OBJECT:
                case JSONValueType.MATROSHKA:
                case JSONValueType.ARRAY:
                    // MATROSHKA is written as an object because it also keeps its members in Obj.
                    bool isObject = Type != JSONValueType.ARRAY;
                    sb.Append(isObject ? '{' : '[');
                    bool first = true;
                    if (isObject)
                        foreach (var pair in Obj)
                        {
                            sb.Append(first ? "\r\n" : ",\r\n").Append(inner);
                            WriteString(sb, pair.Key);
                            sb.Append(": ");
                            pair.Value.Write(sb, inner);
                            first = false;
                        }
                    else
                        foreach (var item in Array)
                        {
                            sb.Append(first ? "\r\n" : ",\r\n").Append(inner);
                            item.Write(sb, inner);
                            first = false;
                        }
                    // An empty object or array leaves first set, so it is written as {} or [] with
                    // no line break.
                    if (!first)
                        sb.Append("\r\n").Append(indent);
                    sb.Append(isObject ? '}' : ']');
                    break;
                case JSONValueType.STRING:
                    WriteString(sb, Str);
                    break;
                case JSONValueType.NUMBER:
                    // The "R" format with invariant culture uses a dot and enough digits to read
                    // the same double back.
                    sb.Append(Number.ToString("R", CultureInfo.InvariantCulture));
                    break;
                case JSONValueType.BOOLEAN:
                    sb.Append(Boolean ? "true" : "false");
                    break;
                default:
                    sb.Append("null");
                    break;
            }
        }

        private static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ')
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else
                            sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }

        /// <summary>
        /// Parses JSON text; throws a FormatException naming the offset on invalid text.
        /// </summary>
        public static JSONValue Parse(string text)
        {
            // Empty or whitespace-only text throws from ParseValue at the text length.
            int pos = 0;
            JSONValue value = ParseValue(text, ref pos);
            // The root has no key, so its KeyPos is an empty span at its value's start, the same
            // convention array items use.
            value.KeyPos = new JsonPos(value.ValPos.Start, value.ValPos.Start);
            SkipSpace(text, ref pos);
            // Only whitespace may follow the root value; for "1 2" the number scan stops at 1,
            // SkipSpace moves to 2, and the error names offset 2.
            if (pos < text.Length)
                throw Error(pos, "лишний текст после значения");
            return value;
        }

        /// <summary>
        /// Reads a file; a missing or invalid file gives a NULL value.
        /// </summary>
        public static JSONValue Load(string path)
        {
            try
            {
                // An exception of one of the four listed kinds, including a FormatException from
                // Parse, gives a NULL value; any other exception reaches the caller.
                return Parse(File.ReadAllText(path, Encoding.UTF8));
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is FormatException || e is ArgumentException)
            {
                return new JSONValue(JSONValueType.NULL);
            }
        }

        /// <summary>
        /// Writes ToString(); lf set writes line ends as LF.
        /// </summary>
        public void Save(string path, bool lf)
        {
            // UTF8Encoding(false) writes no byte order mark.
            Save(path, ToString(), new UTF8Encoding(false), lf);
        }

        public static void Save(string path, string text, Encoding encoding, bool lf)
        {
            // With lf set, each CRLF pair from Write becomes a single LF.
            File.WriteAllText(path, lf ? text.Replace("\r\n", "\n") : text, encoding);
        }

        private static FormatException Error(int pos, string what)
        {
            return new FormatException("Ошибка JSON в позиции " + pos + ": " + what);
        }

        private static void SkipSpace(string text, ref int pos)
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos]))
                pos++;
        }

        /// <summary>
        /// The error offset points at the character found instead, or at the text length.
        /// </summary>
        private static void Expect(string text, ref int pos, char c)
        {
            SkipSpace(text, ref pos);
            if (pos >= text.Length || text[pos] != c)
                throw Error(pos, "ожидается '" + c + "'");
            pos++;
        }

        /// <summary>
        /// ValPos runs from the first character after leading whitespace to just past the value, so
        /// a string's span includes both quotes.
        /// </summary>
        private static JSONValue ParseValue(string text, ref int pos)
        {
            SkipSpace(text, ref pos);
            if (pos >= text.Length)
                throw Error(pos, "ожидается значение");
            int start = pos;
            JSONValue value;
            char c = text[pos];
            if (c == '{')
            {
                value = new JSONValue(JSONValueType.OBJECT);
                pos++;
                SkipSpace(text, ref pos);
                if (pos < text.Length && text[pos] == '}')
                    pos++;
                else
                {
                    while (true)
                    {
                        SkipSpace(text, ref pos);
                        int keyStart = pos;
                        if (pos >= text.Length || text[pos] != '"')
                            throw Error(pos, "ожидается ключ");
                        string key = ParseString(text, ref pos);
                        int keyEnd = pos;
                        Expect(text, ref pos, ':');
                        JSONValue item = ParseValue(text, ref pos);
                        item.KeyPos = new JsonPos(keyStart, keyEnd);
                        // The check runs before Add, which would otherwise throw
                        // ArgumentException; here the FormatException names the second key's
                        // opening quote.
                        if (value.Obj.ContainsKey(key))
                            throw Error(keyStart, "повторяющийся ключ \"" + key + "\"");
                        value.Obj.Add(key, item);
                        SkipSpace(text, ref pos);
                        // A missing comma ends the list and Expect demands the brace; a trailing
                        // comma, as in {"a":1,}, instead fails at the key check.
                        if (pos >= text.Length || text[pos] != ',')
                            break;
                        pos++;
                    }
                    Expect(text, ref pos, '}');
                }
            }
            else if (c == '[')
            {
                value = new JSONValue(JSONValueType.ARRAY);
                pos++;
                SkipSpace(text, ref pos);
                if (pos < text.Length && text[pos] == ']')
                    pos++;
                else
                {
                    while (true)
                    {
                        JSONValue item = ParseValue(text, ref pos);
                        // Array items have no key, so KeyPos is an empty span at the item's start.
                        item.KeyPos = new JsonPos(item.ValPos.Start, item.ValPos.Start);
                        value.Array.Add(item);
                        SkipSpace(text, ref pos);
                        if (pos >= text.Length || text[pos] != ',')
                            break;
                        pos++;
                    }
                    Expect(text, ref pos, ']');
                }
            }
            else if (c == '"')
                value = ParseString(text, ref pos);
            else if (Word(text, ref pos, "true"))
                value = true;
            else if (Word(text, ref pos, "false"))
                value = false;
            else if (Word(text, ref pos, "null"))
                value = new JSONValue(JSONValueType.NULL);
            else
            {
                // Takes any run of sign, digit, dot and exponent characters and leaves it to
                // double.TryParse, e.g. 12.5e1 reads as 125.
                while (pos < text.Length && "+-0123456789.eE".IndexOf(text[pos]) >= 0)
                    pos++;
                double number;
                // An empty run, as for text like abc, or a rejected run throws at the number's
                // start.
                if (pos == start || !double.TryParse(text.Substring(start, pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    throw Error(start, "недопустимое значение");
                value = number;
            }
            value.ValPos = new JsonPos(start, pos);
            return value;
        }

        /// <summary>
        /// Moves pos only on a match, so a failed try leaves it for the next check.
        /// </summary>
        private static bool Word(string text, ref int pos, string word)
        {
            if (string.CompareOrdinal(text, pos, word, 0, word.Length) != 0)
                return false;
            pos += word.Length;
            return true;
        }

        /// <summary>
        /// Expects pos on the opening quote and leaves it just past the closing quote; escapes
        /// other than n, r, t, b, f and u keep the escaped character itself, such as a quote or a
        /// slash.
        /// </summary>
        private static string ParseString(string text, ref int pos)
        {
            StringBuilder sb = new StringBuilder();
            pos++;
            while (pos < text.Length && text[pos] != '"')
            {
                char c = text[pos++];
                // A backslash that is the last character is appended as-is, and then the loop ends
                // and throws as an unclosed string.
                if (c == '\\' && pos < text.Length)
                {
                    char e = text[pos++];
                    switch (e)
                    {
                        case 'n': sb.Append('\n'); break;
                        case 'r': sb.Append('\r'); break;
                        case 't': sb.Append('\t'); break;
                        case 'b': sb.Append('\b'); break;
                        case 'f': sb.Append('\f'); break;
                        case 'u':
                            int code;
                            if (pos + 4 > text.Length || !int.TryParse(text.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                                throw Error(pos, "неверная escape-последовательность");
                            sb.Append((char)code);
                            pos += 4;
                            break;
                        default: sb.Append(e); break;
                    }
                }
                else
                    sb.Append(c);
            }
            if (pos >= text.Length)
                throw Error(pos, "незакрытая строка");
            pos++;
            return sb.ToString();
        }
    }

    public class JOPair
    {
        public string Key { get; private set; }
        public JSONValue Value { get; private set; }

        public JOPair(string key, JSONValue value)
        {
            Key = key;
            Value = value;
        }
    }

    /// <summary>
    /// The pairs of an object, enumerated in the order they were added.
    /// </summary>
    public class JSONObject : IEnumerable<KeyValuePair<string, JSONValue>>
    {
        /// <summary>
        /// pairs gives insertion order for enumeration and Write, index gives lookup; Add keeps
        /// both holding the same keys.
        /// </summary>
        private readonly List<KeyValuePair<string, JSONValue>> pairs = new List<KeyValuePair<string, JSONValue>>();
        private readonly Dictionary<string, JSONValue> index = new Dictionary<string, JSONValue>();

        public JSONObject(params JOPair[] pairs)
        {
            foreach (var pair in pairs)
                Add(pair.Key, pair.Value);
        }

        public void Add(string key, JSONValue value)
        {
            // A duplicate key throws here before pairs is touched, so a failed Add leaves the two
            // collections in step.
            index.Add(key, value);
            pairs.Add(new KeyValuePair<string, JSONValue>(key, value));
        }

        public JSONValue this[string key]
        {
            get { return index[key]; }
        }

        public bool ContainsKey(string key)
        {
            return index.ContainsKey(key);
        }

        public int Count
        {
            get { return pairs.Count; }
        }

        public IEnumerable<string> Keys
        {
            get
            {
                foreach (var pair in pairs)
                    yield return pair.Key;
            }
        }

        public IEnumerator<KeyValuePair<string, JSONValue>> GetEnumerator()
        {
            return pairs.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class JSONArray : List<JSONValue>
    {
    }
}
