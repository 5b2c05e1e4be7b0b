/*
 * Tests the PNetJson library directly, without the UI thread. The tests cover the text offsets
 * that parsing records, error messages that name an offset, round-tripping through ToString, Load
 * on missing or broken files, schema validation with each kind of error, the bundled meta-schema,
 * and AsyncParser merging calls that come close together. The assembly attribute below turns off
 * xUnit's parallel runs for every class in the assembly. That keeps tests sharing ProgramTests'
 * static main window, the settings folder and Updater's static results from running at the same
 * time.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using PNetJson;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JsonConfigEditor.Tests
{
    public class PNetJsonTests
    {
        /// <summary>
        /// Positions are character offsets into this exact CRLF text, so each one is checked by
        /// cutting the substring out of it.
        /// </summary>
        const string Text = "{\r\n  \"a\": {\"b\": [10, \"x\"]},\r\n  \"c\": true\r\n}";

        [Fact]
        public void ParseSetsPositionsOfKeysAndArrayItems()
        {
            JSONValue v = JSONValue.Parse(Text);
            JSONValue b = v["a"]["b"];
            // KeyPos includes the quotes of the key, and End is exclusive, since End minus Start
            // is used as the length. ValPos of "b" runs from '[' through ']'.
            Assert.Equal("\"b\"", Text.Substring(b.KeyPos.Start, b.KeyPos.End - b.KeyPos.Start));
            Assert.Equal("[10, \"x\"]", Text.Substring(b.ValPos.Start, b.ValPos.End - b.ValPos.Start));
            JSONValue x = b.Array[1];
            Assert.Equal("\"x\"", Text.Substring(x.ValPos.Start, x.ValPos.End - x.ValPos.Start));
            // An array item has no key, so the test expects its KeyPos to be empty and to sit at
            // the start of its value.
            Assert.Equal(x.ValPos.Start, x.KeyPos.Start);
            Assert.Equal(x.KeyPos.Start, x.KeyPos.End);
        }

        [Fact]
        public void ParseOfInvalidTextNamesTheOffset()
        {
            FormatException e = Assert.Throws<FormatException>(() => JSONValue.Parse("{\"a\": 1,}"));
            // The offset is that of the '}' after the trailing comma. Counting from '{' at 0, '"'
            // is 1, 'a' 2, '"' 3, ':' 4, the space 5, '1' 6, ',' 7 and '}' 8.
            Assert.Contains("8", e.Message);
            // Text left over after a complete value, and a string that never closes, are errors
            // too.
            Assert.Throws<FormatException>(() => JSONValue.Parse("[1] 2"));
            Assert.Throws<FormatException>(() => JSONValue.Parse("{\"a\": \"open"));
        }

        [Fact]
        public void ToStringParsesBackToTheSameTreeInOrder()
        {
            // The keys are out of alphabetical order, and the string holds an escaped quote and a
            // newline, so both order and escaping must survive the round trip.
            JSONValue v = JSONValue.Parse("{\"z\": 1.5, \"a\": [null, false, \"q\\\"\\n\"], \"m\": {}}");
            string text = v.ToString();
            // The printed form puts each member on a CRLF line with four spaces of indent per
            // level.
            Assert.Contains("\r\n    \"z\": 1.5", text);
            JSONValue again = JSONValue.Parse(text);
            // Keys come back in the order they were written, not sorted.
            Assert.Equal(new[] { "z", "a", "m" }, again.Obj.Keys.ToArray());
            Assert.Equal("q\"\n", again["a"].Array[2].Str);
            // Printing the reparsed tree gives the same text again, so the format is stable.
            Assert.Equal(text, again.ToString());
        }

        [Fact]
        public void LoadOfMissingOrInvalidFileIsNull()
        {
            // A file that does not exist and a file that does not parse both give a NULL-typed
            // value instead of an exception.
            Assert.Equal(JSONValueType.NULL, JSONValue.Load(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json")).Type);
            string bad = Path.GetTempFileName();
            File.WriteAllText(bad, "{oops");
            Assert.Equal(JSONValueType.NULL, JSONValue.Load(bad).Type);
            File.Delete(bad);
        }

        /// <summary>
        /// One object schema exercises every error kind: port must be a whole number from 1 to
        /// 65535 and is required, mode is limited to two words, tags must be an array of strings,
        /// and no other keys are allowed.
        /// </summary>
        static readonly JSONValue Schema = JSONValue.Parse(@"{
            ""type"": ""object"",
            ""properties"": {
                ""port"": { ""type"": ""integer"", ""minimum"": 1, ""maximum"": 65535 },
                ""mode"": { ""enum"": [""fast"", ""slow""] },
                ""tags"": { ""type"": ""array"", ""items"": { ""type"": ""string"" } }
            },
            ""required"": [""port""],
            ""additionalProperties"": false
        }");

        [Fact]
        public void ValidateReportsEachKindOfError()
        {
            Assert.Empty(JsonValidater.Validate(JSONValue.Parse("{\"port\": 80, \"mode\": \"fast\", \"tags\": [\"a\"]}"), Schema));

            JSONValue extra = JSONValue.Parse("{\"port\": 80, \"other\": 1}");
            // The KEY error refers to the very node of the extra value, not a copy, and its
            // message names the key.
            var key = JsonValidater.Validate(extra, Schema).Single();
            Assert.Equal(JVErrorType.KEY, key.ErrorType);
            Assert.Same(extra["other"], key.Value);
            Assert.Contains("other", key.Message);

            // There are three VALUE errors here: 70000 is above the maximum, "odd" is not in the
            // enum, and 1 is not a string. The first one reported belongs to port.
            JSONValue bad = JSONValue.Parse("{\"port\": 70000, \"mode\": \"odd\", \"tags\": [1]}");
            var values = JsonValidater.Validate(bad, Schema);
            Assert.Equal(3, values.Count);
            Assert.All(values, e => Assert.Equal(JVErrorType.VALUE, e.ErrorType));
            Assert.Same(bad["port"], values[0].Value);
            // 1.5 breaks only "integer", so it gives a single error.
            Assert.Single(JsonValidater.Validate(JSONValue.Parse("{\"port\": 1.5}"), Schema));

            JSONValue missing = JSONValue.Parse("{}");
            // A missing required key gives a PAIR error that points at the object lacking the key.
            var pair = JsonValidater.Validate(missing, Schema).Single();
            Assert.Equal(JVErrorType.PAIR, pair.ErrorType);
            Assert.Same(missing, pair.Value);
            Assert.Contains("port", pair.Message);

            // A NULL schema sets no rules, so even the bad object passes.
            Assert.Empty(JsonValidater.Validate(bad, new JSONValue(JSONValueType.NULL)));
        }

        [Fact]
        public void MetaSchemaAcceptsItselfAndRejectsATypeThatIsNoName()
        {
            // meta-schema.json is taken from the test output folder.
            JSONValue meta = JSONValue.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "meta-schema.json"));
            Assert.Equal(JSONValueType.OBJECT, meta.Type);
            Assert.Empty(JsonValidater.Validate(meta, meta));
            Assert.Empty(JsonValidater.Validate(Schema, meta));
            // The test expects "type" to accept only a type name or a list of type names, so both
            // 5 and "text" must be rejected.
            Assert.NotEmpty(JsonValidater.Validate(JSONValue.Parse("{\"type\": 5}"), meta));
            Assert.NotEmpty(JsonValidater.Validate(JSONValue.Parse("{\"type\": [\"object\", \"text\"]}"), meta));
        }

        [Fact]
        public void AsyncParserParsesOnceForTwoQuickCalls()
        {
            // Two Parse calls made well inside the 300 ms WaitTick should give one completion, and
            // it should be for the second text. The 700 ms sleep after that completion leaves room
            // for an unwanted second one to appear.
            AsyncParser parser = new AsyncParser { WaitTick = 300 };
            int completed = 0;
            ManualResetEvent done = new ManualResetEvent(false);
            parser.ParseCompleted += (s, e) => { Interlocked.Increment(ref completed); done.Set(); };
            parser.Parse("{\"first\": 1}", false);
            parser.Parse("{\"second\": 2}", false);
            Assert.True(done.WaitOne(5000));
            Thread.Sleep(700);
            Assert.Equal(1, completed);
            Assert.True(parser.Value.Obj.ContainsKey("second"));

            done.Reset();
            // Broken text still raises ParseCompleted, and it leaves Value NULL-typed.
            parser.Parse("{broken", true);
            Assert.True(done.WaitOne(5000));
            Assert.Equal(JSONValueType.NULL, parser.Value.Type);
        }
    }
}
