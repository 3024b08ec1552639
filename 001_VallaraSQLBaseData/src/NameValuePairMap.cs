using System;
using System.Collections.Generic;

namespace Vallara.SQLBase.Data
{
    /// <summary>
    /// A text of <c>name=value</c> pairs joined by ';', read into a map; names ignore case.
    /// </summary>
    internal class NameValuePairMap
    {
        public NameValuePairMap(string text)
        {
            StringMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string pair in (text ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = pair.IndexOf('=');
                string name = (equals < 0 ? pair : pair.Substring(0, equals)).Trim();
                if (name.Length > 0)
                {
                    StringMap[name] = equals < 0 ? string.Empty : pair.Substring(equals + 1).Trim();
                }
            }
        }

        public Dictionary<string, string> StringMap { get; }

        /// <summary>The value, or null when the name is absent.</summary>
        public string GetValue(string name)
        {
            return StringMap.TryGetValue(name, out string value) ? value : null;
        }

        public bool GetBooleanValue(string name)
        {
            return GetBooleanWithDefault(name, false);
        }

        /// <summary>true, yes, on or a number other than 0 are true; an absent or unreadable value gives the default.</summary>
        public bool GetBooleanWithDefault(string name, bool defaultValue)
        {
            string value = GetValue(name);
            if (String.IsNullOrEmpty(value))
                return defaultValue;
            switch (value.ToLowerInvariant())
            {
                case "true":
                case "yes":
                case "on":
                    return true;
                case "false":
                case "no":
                case "off":
                    return false;
            }
            return TryGetIntValue(name) is int number ? number != 0 : defaultValue;
        }

        public int? TryGetIntValue(string name)
        {
            return int.TryParse(GetValue(name), out int value) ? value : (int?)null;
        }
    }
}
