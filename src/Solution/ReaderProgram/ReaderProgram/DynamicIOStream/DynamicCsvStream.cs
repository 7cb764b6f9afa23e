/*
 * Reads comma-separated text line by line into an in-memory table of string cells and lets callers
 * work with each data row through dynamic member and index access. Every line is split on every
 * comma, and the first line is treated as the header that names the columns. Enumeration skips the
 * header and wraps each remaining line in a row object that shares the same cell list. Writing
 * through a row therefore changes what Save writes back out.
 */
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
namespace LearningMahesh.DynamicIOStream.Csv
{
    public class DynamicCsvStream : IEnumerable
    {
        private readonly List<List<string>> lines = new List<List<string>>();

        public static dynamic Load(StreamReader reader)
        {
            var stream = new DynamicCsvStream();
            for (var line = reader.ReadLine(); line != null; line = reader.ReadLine())
            {
                stream.lines.Add(line.Split(',').ToList());
            }
            return stream;
        }

        /// <summary>
        /// The header list is passed to every row; an empty input yields no rows, because Skip(1)
        /// leaves nothing for the lambda to read lines[0] from.
        /// </summary>
        public IEnumerable<dynamic> AsDynamicEnumerable() => lines.Skip(1).Select(cells => new DynamicCsvRow(lines[0], cells));

        public IEnumerator GetEnumerator() => AsDynamicEnumerable().GetEnumerator();

        public void Save(string fileName) => File.WriteAllLines(fileName, lines.Select(cells => string.Join(",", cells)));
    }

    public class DynamicCsvRow(List<string> columns, List<string> cells) : DynamicObject
    {
        public string[] ToArray() => cells.ToArray();

        /// <summary>
        /// An int key is used as-is, and a string key is looked up in the header; for "Name,Age",
        /// row.Age maps to position 1, while an unknown name gives -1 and the cell access throws.
        /// </summary>
        private int Position(object key) => key is int position ? position : columns.IndexOf((string)key);

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            result = cells[Position(binder.Name)];
            return true;
        }

        public override bool TryGetIndex(GetIndexBinder binder, object[] indexes, out object result)
        {
            result = cells[Position(indexes[0])];
            return true;
        }

        public override bool TrySetIndex(SetIndexBinder binder, object[] indexes, object value)
        {
            cells[Position(indexes[0])] = value.ToString();
            return true;
        }

        public override bool TryConvert(ConvertBinder binder, out object result)
        {
            result = cells;
            // The same list instance is handed out, and the conversion succeeds only for
            // List<string>.
            return binder.Type == typeof(List<string>);
        }
    }
}
