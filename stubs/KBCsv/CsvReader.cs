// Stand-in for the KBCsv CSV reader (Kent.Boogaart.KBCsv), handing the parsing on to Sylvan.Data.Csv. Called members only.
using System;
using System.IO;
using Sylvan.Data.Csv;

namespace Kent.Boogaart.KBCsv
{
    public class CsvReader : IDisposable
    {
        readonly CsvDataReader reader;

        public CsvReader(TextReader textReader)
        {
            reader = CsvDataReader.Create(textReader, new CsvDataReaderOptions { HasHeaders = false, Delimiter = ',' });
        }

        // A blank line (one empty cell) is no record.
        string[] ReadRecord()
        {
            do { if (!reader.Read()) return null; }
            while (reader.RowFieldCount == 1 && reader.GetString(0).Length == 0);
            var cells = new string[reader.RowFieldCount];
            for (int i = 0; i < cells.Length; i++) cells[i] = reader.GetString(i);
            return cells;
        }

        public HeaderRecord ReadHeaderRecord()
        {
            var cells = ReadRecord();
            return cells == null ? null : new HeaderRecord(cells);
        }

        public DataRecord ReadDataRecord()
        {
            var cells = ReadRecord();
            return cells == null ? null : new DataRecord(cells);
        }

        public void Dispose() { reader.Dispose(); }
    }

    public class HeaderRecord
    {
        readonly string[] columns;
        internal HeaderRecord(string[] columns) { this.columns = columns; }
        public int IndexOf(string column) { return Array.IndexOf(columns, column); }
    }

    public class DataRecord
    {
        readonly string[] cells;
        internal DataRecord(string[] cells) { this.cells = cells; }
        public string this[int index] { get { return index < cells.Length ? cells[index] : null; } }
    }
}
