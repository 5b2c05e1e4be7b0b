/*
 * Checks a JSONValue against a schema that is also a JSONValue and collects every mismatch instead
 * of stopping at the first one. Validate starts a recursive Check at the root, and Check walks the
 * value and its schema together. It goes into object members through properties or
 * additionalProperties and into array elements through items. Each error holds its kind, the value
 * it concerns and a message that names the member key, or the array's name for array elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PNetJson
{
    public enum JVErrorType
    {
        KEY,
        VALUE,
        PAIR
    }

    public class JsonValidateError
    {
        public JVErrorType ErrorType { get; private set; }
        public JSONValue Value { get; private set; }
        public string Message { get; private set; }

        public JsonValidateError(JVErrorType errorType, JSONValue value, string message)
        {
            ErrorType = errorType;
            Value = value;
            Message = message;
        }
    }

    /// <summary>
    /// Checks a value against a schema with the keywords type, properties, required,
    /// additionalProperties, items, enum, minimum and maximum; other keywords are ignored.
    /// </summary>
    public static class JsonValidater
    {
        public static List<JsonValidateError> Validate(JSONValue value, JSONValue schema)
        {
            List<JsonValidateError> errors = new List<JsonValidateError>();
            Check(value, schema, "корень", errors);
            return errors;
        }

        private static void Check(JSONValue value, JSONValue schema, string name, List<JsonValidateError> errors)
        {
            // A schema that is not an object, such as true, checks nothing.
            if (schema.Type != JSONValueType.OBJECT)
                return;
            JSONObject s = schema.Obj;
            if (s.ContainsKey("type"))
            {
                JSONValue type = s["type"];
                // type may be one name or an array of names, and any match passes; e.g.
                // ["integer","null"] rejects 2.5 because Floor(2.5) is 2.
                IEnumerable<JSONValue> names = type.Type == JSONValueType.ARRAY ? type.Array : new List<JSONValue> { type };
                // A mismatch adds one error and returns, skipping the other keywords for this
                // value and everything below it.
                if (!names.Any(n => IsOfType(value, n.Str)))
                {
                    errors.Add(new JsonValidateError(JVErrorType.VALUE, value,
                        "Значение \"" + name + "\" должно иметь тип " + string.Join(" или ", names.Select(n => n.Str ?? n.ToString()))));
                    return;
                }
            }
            // Membership uses Same, so 1 and 1.0 count as equal, but objects with the same members
            // in a different order do not.
            if (s.ContainsKey("enum") && !s["enum"].Array.Any(v => Same(v, value)))
                errors.Add(new JsonValidateError(JVErrorType.VALUE, value, "Значение \"" + name + "\" не входит в список допустимых"));
            if (value.Type == JSONValueType.NUMBER)
            {
                // Both bounds are inclusive, and non-number values skip them.
                if (s.ContainsKey("minimum") && value.Number < s["minimum"].Number)
                    errors.Add(new JsonValidateError(JVErrorType.VALUE, value, "Значение \"" + name + "\" меньше " + s["minimum"]));
                if (s.ContainsKey("maximum") && value.Number > s["maximum"].Number)
                    errors.Add(new JsonValidateError(JVErrorType.VALUE, value, "Значение \"" + name + "\" больше " + s["maximum"]));
            }
            if (value.Type == JSONValueType.OBJECT)
            {
                foreach (var pair in value.Obj)
                {
                    // A key under properties is checked against its own schema; otherwise
                    // additionalProperties false rejects it and any other value checks it; with
                    // neither keyword the key passes unchecked.
                    if (s.ContainsKey("properties") && s["properties"].Obj.ContainsKey(pair.Key))
                        Check(pair.Value, s["properties"][pair.Key], pair.Key, errors);
                    else if (s.ContainsKey("additionalProperties"))
                    {
                        JSONValue additional = s["additionalProperties"];
                        if (additional.Type == JSONValueType.BOOLEAN && !additional.Boolean)
                            errors.Add(new JsonValidateError(JVErrorType.KEY, pair.Value, "Ключ \"" + pair.Key + "\" не допускается схемой"));
                        else
                            Check(pair.Value, additional, pair.Key, errors);
                    }
                }
                // Each absent required key adds a PAIR error on the object itself.
                if (s.ContainsKey("required"))
                    foreach (JSONValue key in s["required"].Array)
                        if (!value.Obj.ContainsKey(key.Str))
                            errors.Add(new JsonValidateError(JVErrorType.PAIR, value, "В \"" + name + "\" нет обязательного ключа \"" + key.Str + "\""));
            }
            // Every element is checked against the single items schema under the array's name.
            if (value.Type == JSONValueType.ARRAY && s.ContainsKey("items"))
                foreach (JSONValue item in value.Array)
                    Check(item, s["items"], name, errors);
        }

        private static bool IsOfType(JSONValue value, string type)
        {
            switch (type)
            {
                case "object": return value.Type == JSONValueType.OBJECT;
                case "array": return value.Type == JSONValueType.ARRAY;
                case "string": return value.Type == JSONValueType.STRING;
                case "number": return value.Type == JSONValueType.NUMBER;
                // 3.0 counts as an integer; 3.5 does not.
                case "integer": return value.Type == JSONValueType.NUMBER && Math.Floor(value.Number) == value.Number;
                case "boolean": return value.Type == JSONValueType.BOOLEAN;
                case "null": return value.Type == JSONValueType.NULL;
                default: return false;
            }
        }

        private static bool Same(JSONValue a, JSONValue b)
        {
            // Compares serialized text, so key order inside objects matters.
            return a.Type == b.Type && a.ToString() == b.ToString();
        }
    }
}
