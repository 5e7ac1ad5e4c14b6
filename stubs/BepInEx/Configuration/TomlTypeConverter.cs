// Stand-in for BepInEx.Configuration.TomlTypeConverter: culture-invariant value <-> text for the .cfg file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace BepInEx.Configuration
{
    public static class TomlTypeConverter
    {
        /// <summary>
        /// Only these types and enums convert here, and no converter can be added. BepInEx also
        /// converts types such as double, long and Color, and registers more through AddConverter,
        /// so binding such a type throws here but not in BepInEx.
        /// </summary>
        private static readonly Dictionary<Type, (Func<object, string> ToText, Func<string, object> FromText)> Converters =
            new Dictionary<Type, (Func<object, string>, Func<string, object>)>
            {
                [typeof(string)] = (o => Escape((string)o), s => Unescape(s)),
                [typeof(bool)] = (o => o.ToString().ToLowerInvariant(), s => bool.Parse(s)),
                [typeof(int)] = (o => ((int)o).ToString(CultureInfo.InvariantCulture), s => int.Parse(s, NumberStyles.Integer, CultureInfo.InvariantCulture)),
                [typeof(float)] = (o => ((float)o).ToString(CultureInfo.InvariantCulture), s => float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture)),
                [typeof(Vector2)] = (o => Json(("x", ((Vector2)o).x), ("y", ((Vector2)o).y)), s => ToVector2(ReadJson(s))),
                [typeof(Vector3)] = (o => Json(("x", ((Vector3)o).x), ("y", ((Vector3)o).y), ("z", ((Vector3)o).z)), s => ToVector3(ReadJson(s))),
                [typeof(KeyboardShortcut)] = (o => ((KeyboardShortcut)o).Serialize(), s => KeyboardShortcut.Deserialize(s))
            };

        public static bool CanConvert(Type type)
        {
            return type.IsEnum || Converters.ContainsKey(type);
        }

        public static string ConvertToString(object value, Type valueType)
        {
            if (valueType.IsEnum)
            {
                return value.ToString();
            }
            if (!Converters.TryGetValue(valueType, out var converter))
            {
                throw new InvalidOperationException("Cannot convert from type " + valueType);
            }
            return converter.ToText(value);
        }

        public static object ConvertToValue(string value, Type valueType)
        {
            if (valueType.IsEnum)
            {
                return Enum.Parse(valueType, value, true);
            }
            if (!Converters.TryGetValue(valueType, out var converter))
            {
                throw new InvalidOperationException("Cannot convert to type " + valueType.Name);
            }
            return converter.FromText(value);
        }

        private static string Json(params (string Name, float Value)[] fields)
        {
            StringBuilder text = new StringBuilder("{");
            foreach (var field in fields)
            {
                string number = ((double)field.Value).ToString("R", CultureInfo.InvariantCulture);
                if (number.IndexOfAny(new[] { '.', 'E', 'N', 'I' }) < 0)
                {
                    number += ".0";
                }
                text.Append(text.Length > 1 ? "," : "").Append('"').Append(field.Name).Append("\":").Append(number);
            }
            return text.Append('}').ToString();
        }

        private static Dictionary<string, float> ReadJson(string text)
        {
            text = text.Trim();
            if (!text.StartsWith("{") || !text.EndsWith("}"))
            {
                throw new FormatException("JSON parse error: object expected.");
            }
            Dictionary<string, float> fields = new Dictionary<string, float>();
            foreach (string part in text.Substring(1, text.Length - 2).Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] pair = part.Split(':');
                if (pair.Length != 2)
                {
                    throw new FormatException("JSON parse error: name and value expected.");
                }
                fields[pair[0].Trim().Trim('"')] = (float)double.Parse(pair[1], NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            return fields;
        }

        private static Vector2 ToVector2(Dictionary<string, float> f)
        {
            return new Vector2(f.GetValueOrDefault("x"), f.GetValueOrDefault("y"));
        }

        private static Vector3 ToVector3(Dictionary<string, float> f)
        {
            return new Vector3(f.GetValueOrDefault("x"), f.GetValueOrDefault("y"), f.GetValueOrDefault("z"));
        }

        private static string Escape(string text)
        {
            return string.IsNullOrEmpty(text) ? string.Empty
                : text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t");
        }

        private static string Unescape(string text)
        {
            StringBuilder result = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c != '\\' || i + 1 == text.Length)
                {
                    result.Append(c);
                    continue;
                }
                char next = text[++i];
                result.Append(next == 'n' ? '\n' : next == 'r' ? '\r' : next == 't' ? '\t' : next);
            }
            return result.ToString();
        }
    }
}
