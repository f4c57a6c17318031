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

        public void Dispose()
        {
            inner.Dispose();
        }
    }
}
