// Stand-in for Mono.Data.Sqlite (not served by NuGet), handing on to Microsoft.Data.Sqlite.
using System;

namespace Mono.Data.Sqlite
{
    public class SqliteCommand : IDisposable
    {
        readonly Microsoft.Data.Sqlite.SqliteCommand inner;

        internal SqliteCommand(Microsoft.Data.Sqlite.SqliteCommand inner)
        {
            this.inner = inner;
        }

        public string CommandText
        {
            get { return inner.CommandText; }
            set { inner.CommandText = value; }
        }

        // Runs the statement(s) at once, as Mono does, so DELETE/INSERT/CREATE given to ExecuteReader take effect.
        public SqliteDataReader ExecuteReader()
        {
            return new SqliteDataReader(inner.ExecuteReader());
        }

        public int ExecuteNonQuery()
        {
            return inner.ExecuteNonQuery();
        }

        public void Dispose()
        {
            inner.Dispose();
        }
    }
}
