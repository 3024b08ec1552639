using System;
using System.IO;

namespace Vallara.SQLBase.Data
{
    /// <summary>
    /// The client's 256-byte character translation table, sent in the connect request (camcpg).
    /// New, every byte stands for itself.
    /// </summary>
    internal class SQLBaseClientCodePage
    {
        private readonly byte[] _table = new byte[256];

        public SQLBaseClientCodePage()
        {
            for (int i = 0; i < _table.Length; i++)
                _table[i] = (byte)i;
        }

        public int readByte(int index)
        {
            return _table[index];
        }

        internal void Set(int index, byte value)
        {
            _table[index] = value;
        }
    }

    /// <summary>
    /// Builds a country's code page from the country file: in the section named after the
    /// country, each <c>charmap=from,to</c> line maps one byte. No file or no section leaves the
    /// table as it is new.
    /// </summary>
    internal class CodePageParser
    {
        private readonly string _country;
        private readonly string _countryFile;

        public CodePageParser(string country, string countryFile)
        {
            _country = country;
            _countryFile = countryFile;
        }

        public SQLBaseClientCodePage Parse()
        {
            var codePage = new SQLBaseClientCodePage();
            if (String.IsNullOrEmpty(_country) || String.IsNullOrEmpty(_countryFile) || !File.Exists(_countryFile))
                return codePage;

            bool inSection = false;
            foreach (string raw in File.ReadAllLines(_countryFile))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = String.Equals(line.Substring(1, line.Length - 2).Trim(), _country, StringComparison.OrdinalIgnoreCase);
                    continue;
                }
                if (!inSection || !line.StartsWith("charmap=", StringComparison.OrdinalIgnoreCase))
                    continue;
                string[] pair = line.Substring(8).Split(',');
                if (pair.Length == 2 && byte.TryParse(pair[0].Trim(), out byte from) && byte.TryParse(pair[1].Trim(), out byte to))
                    codePage.Set(from, to);
            }
            return codePage;
        }
    }
}
