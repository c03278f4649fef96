using System;
using System.Collections.Generic;
namespace Calvirix.Hipaa.App.ExportUtil
{
    /// <summary>
    /// One row of cells, written out as one CSV line.
    /// </summary>
    public class Cells
    {
        private List<String> _cells = new List<String>();
        private static readonly char[] _needQuotes = { ',', '"', '\r', '\n' };

        /// <summary>
        /// A null value is an empty cell.
        /// </summary>
        public void Add(String value)
        {
            _cells.Add(value ?? "");
        }
        /// <summary>
        /// Copies the other row's cells onto the end; the other row is not changed.
        /// </summary>
        public void Append(Cells other)
        {
            _cells.AddRange(other._cells);
        }
        /// <summary>
        /// A cell holding a comma, a double quote or a line break is enclosed in double quotes,
        /// its inner quotes doubled. The line ends with Environment.NewLine, as the header does.
        /// </summary>
        public String ToCSV()
        {
            return String.Join(",", _cells.ConvertAll(quote)) + Environment.NewLine;
        }
        private static String quote(String cell)
        {
            if (cell.IndexOfAny(_needQuotes) < 0) return cell;
            return "\"" + cell.Replace("\"", "\"\"") + "\"";
        }
    }
}
