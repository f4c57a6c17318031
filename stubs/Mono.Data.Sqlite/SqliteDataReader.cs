// Stand-in for Mono.Data.Sqlite (not served by NuGet), handing on to Microsoft.Data.Sqlite.
using System;

namespace Mono.Data.Sqlite
{
    public class SqliteDataReader : IDisposable
    {
        readonly Microsoft.Data.Sqlite.SqliteDataReader inner;

        internal SqliteDataReader(Microsoft.Data.Sqlite.SqliteDataReader inner)
        {
            this.inner = inner;
        }

        public int FieldCount
        {
            get { return inner.FieldCount; }
        }

        public object this[int ordinal]
        {
            get { return inner.GetValue(ordinal); }
        }

        public bool Read()
        {
            return inner.Read();
        }

        public string GetString(int ordinal)
        {
            return inner.GetString(ordinal);
        }

        public int GetInt32(int ordinal)
        {
            return inner.GetInt32(ordinal);
        }

        public object GetValue(int ordinal)
        {
            return inner.GetValue(ordinal);
        }

        public void Close()
        {
            inner.Close();
        }

        public void Dispose()
        {
            inner.Dispose();
        }
    }
}
