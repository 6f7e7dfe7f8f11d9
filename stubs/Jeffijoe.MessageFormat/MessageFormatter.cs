// Stand-in for the Jeffijoe.MessageFormat package (not served here): formats ICU-like message
// patterns. Supported: {name}; {n, plural, =0 {...} one {...} other {...}} with # as the number;
// {x, select, a {...} other {...}}; nesting; ICU apostrophe quoting ('{' and '' for ').
// A placeholder whose variable is not among the arguments is left in the text as written.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace Jeffijoe.MessageFormat
{
    public static class MessageFormatter
    {
        /// <summary>
        /// Formats the pattern with the arguments, taken from an IDictionary or from the public
        /// properties of an object (an anonymous object works).
        /// </summary>
        public static string Format(string pattern, object args)
        {
            if (pattern == null)
            {
                throw new ArgumentNullException(nameof(pattern));
            }

            return FormatPart(pattern, ToValues(args), null);
        }

        private static IDictionary<string, object> ToValues(object args)
        {
            var values = new Dictionary<string, object>();
            if (args == null)
            {
                return values;
            }

            if (args is IDictionary<string, object> typed)
            {
                return typed;
            }

            if (args is IDictionary dictionary)
            {
                foreach (DictionaryEntry entry in dictionary)
                {
                    values[Convert.ToString(entry.Key, CultureInfo.InvariantCulture)] = entry.Value;
                }

                return values;
            }

            foreach (var property in args.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length == 0)
                {
                    values[property.Name] = property.GetValue(args);
                }
            }

            return values;
        }

        /// <summary>Formats literal text and placeholders; hash is what # stands for, or null outside a plural.</summary>
        private static string FormatPart(string pattern, IDictionary<string, object> values, string hash)
        {
            var result = new StringBuilder();
            var i = 0;
            while (i < pattern.Length)
            {
                var c = pattern[i];
                if (c == '\'')
                {
                    i = AppendQuoted(pattern, i, result);
                }
                else if (c == '{')
                {
                    var end = FindClose(pattern, i);
                    result.Append(FormatArgument(pattern.Substring(i + 1, end - i - 1), values, hash));
                    i = end + 1;
                }
                else if (c == '}')
                {
                    throw new FormatException($"Unexpected '}}' at {i} in \"{pattern}\".");
                }
                else if (c == '#' && hash != null)
                {
                    result.Append(hash);
                    i++;
                }
                else
                {
                    result.Append(c);
                    i++;
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// Handles an apostrophe at index i: '' is one apostrophe, an apostrophe before a special
        /// character quotes text up to the next single apostrophe, any other is literal. Returns the
        /// index after what was consumed; output may be null to skip only.
        /// </summary>
        private static int AppendQuoted(string pattern, int i, StringBuilder output)
        {
            if (i + 1 < pattern.Length && pattern[i + 1] == '\'')
            {
                output?.Append('\'');
                return i + 2;
            }

            if (i + 1 >= pattern.Length || "{}#|".IndexOf(pattern[i + 1]) < 0)
            {
                output?.Append('\'');
                return i + 1;
            }

            i++;
            while (i < pattern.Length)
            {
                if (pattern[i] == '\'')
                {
                    if (i + 1 < pattern.Length && pattern[i + 1] == '\'')
                    {
                        output?.Append('\'');
                        i += 2;
                        continue;
                    }

                    return i + 1;
                }

                output?.Append(pattern[i]);
                i++;
            }

            return i;
        }

        /// <summary>Index of the '}' that closes the '{' at index open.</summary>
        private static int FindClose(string text, int open)
        {
            var depth = 0;
            var i = open;
            while (i < text.Length)
            {
                var c = text[i];
                if (c == '\'')
                {
                    i = AppendQuoted(text, i, null);
                    continue;
                }

                if (c == '{')
                {
                    depth++;
                }
                else if (c == '}')
                {
                    depth--;
                    if (depth == 0)
                    {
                        return i;
                    }
                }

                i++;
            }

            throw new FormatException($"Unbalanced braces at {open} in \"{text}\".");
        }

        private static string FormatArgument(string inner, IDictionary<string, object> values, string hash)
        {
            var firstComma = inner.IndexOf(',');
            var name = (firstComma < 0 ? inner : inner.Substring(0, firstComma)).Trim();
            // A name missing from the arguments leaves the placeholder as written, braces
            // included, unlike the package, which throws a VariableNotFoundException.
            if (!values.TryGetValue(name, out var value))
            {
                return "{" + inner + "}";
            }

            if (firstComma < 0)
            {
                return Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
            }

            var secondComma = inner.IndexOf(',', firstComma + 1);
            var type = (secondComma < 0 ? inner.Substring(firstComma + 1) : inner.Substring(firstComma + 1, secondComma - firstComma - 1)).Trim();
            var style = secondComma < 0 ? string.Empty : inner.Substring(secondComma + 1);

            switch (type)
            {
                case "plural":
                    return FormatPart(ChoosePlural(ParseBranches(style), value), values, Convert.ToString(value, CultureInfo.CurrentCulture));
                case "select":
                    var branches = ParseBranches(style);
                    var key = Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
                    return branches.TryGetValue(key, out var chosen) || branches.TryGetValue("other", out chosen)
                        ? FormatPart(chosen, values, hash)
                        : string.Empty;
                default:
                    return Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
            }
        }

        private static string ChoosePlural(Dictionary<string, string> branches, object value)
        {
            var number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            foreach (var branch in branches)
            {
                if (branch.Key.StartsWith("=", StringComparison.Ordinal)
                    && double.TryParse(branch.Key.Substring(1), NumberStyles.Float, CultureInfo.InvariantCulture, out var exact)
                    && exact == number)
                {
                    return branch.Value;
                }
            }

            if (number == 1 && branches.TryGetValue("one", out var one))
            {
                return one;
            }

            return branches.TryGetValue("other", out var other) ? other : string.Empty;
        }

        /// <summary>Reads "key {text} key {text} ..." into a key to text map.</summary>
        private static Dictionary<string, string> ParseBranches(string style)
        {
            var branches = new Dictionary<string, string>();
            var i = 0;
            while (true)
            {
                while (i < style.Length && char.IsWhiteSpace(style[i]))
                {
                    i++;
                }

                if (i >= style.Length)
                {
                    return branches;
                }

                var keyStart = i;
                while (i < style.Length && style[i] != '{' && !char.IsWhiteSpace(style[i]))
                {
                    i++;
                }

                var key = style.Substring(keyStart, i - keyStart);
                while (i < style.Length && char.IsWhiteSpace(style[i]))
                {
                    i++;
                }

                if (i >= style.Length || style[i] != '{' || key.Length == 0)
                {
                    throw new FormatException($"Expected \"key {{text}}\" at {keyStart} in \"{style}\".");
                }

                var end = FindClose(style, i);
                branches[key] = style.Substring(i + 1, end - i - 1);
                i = end + 1;
            }
        }
    }
}
