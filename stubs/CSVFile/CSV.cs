// Stand-in for the CSVFile package, which is not served here: only the members the program and
// the stand-in services call. Writes a list of objects as CSV with a header row, and reads it back.
using System.Globalization;
using System.Text;

namespace CSVFile
{
    public static class CSV
    {
        /// <summary>
        /// One header row with the public property names, then one row per item.
        /// </summary>
        public static string Serialize<T>(IEnumerable<T> items)
        {
            var properties = typeof(T).GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToArray();
            var sb = new StringBuilder();
            sb.Append(string.Join(",", properties.Select(p => Quote(p.Name)))).Append("\r\n");
            foreach (var item in items)
            {
                sb.Append(string.Join(",", properties.Select(p => Quote(Convert.ToString(p.GetValue(item), CultureInfo.InvariantCulture) ?? ""))));
                sb.Append("\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Rows of a CSV text, each as header name to value.
        /// </summary>
        public static List<Dictionary<string, string>> Deserialize(string text)
        {
            var rows = ParseRows(text);
            if (rows.Count == 0)
                return new List<Dictionary<string, string>>();
            var header = rows[0];
            return rows.Skip(1)
                .Where(r => r.Count > 1 || r[0].Length > 0)
                .Select(r => header.Select((h, i) => (h, v: i < r.Count ? r[i] : "")).ToDictionary(x => x.h, x => x.v))
                .ToList();
        }

        private static string Quote(string value)
        {
            return value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0
                ? "\"" + value.Replace("\"", "\"\"") + "\""
                : value;
        }

        private static List<List<string>> ParseRows(string text)
        {
            var rows = new List<List<string>>();
            var row = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
                    else if (c == '"') quoted = false;
                    else field.Append(c);
                }
                else if (c == '"') quoted = true;
                else if (c == ',') { row.Add(field.ToString()); field.Clear(); }
                else if (c == '\n')
                {
                    row.Add(field.ToString().TrimEnd('\r'));
                    field.Clear();
                    rows.Add(row);
                    row = new List<string>();
                }
                else field.Append(c);
            }
            if (field.Length > 0 || row.Count > 0)
            {
                row.Add(field.ToString());
                rows.Add(row);
            }
            return rows;
        }
    }
}
