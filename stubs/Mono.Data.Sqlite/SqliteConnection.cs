// Stand-in for Mono.Data.Sqlite (not served by NuGet), handing on to Microsoft.Data.Sqlite.
using System;
using System.Data.Common;

namespace Mono.Data.Sqlite
{
    public class SqliteConnection
    {
        internal readonly Microsoft.Data.Sqlite.SqliteConnection Inner;

        // Accepts Mono's "URI=file:/path/to/db"; other keys are dropped.
        public SqliteConnection(string connectionString)
        {
            Inner = new Microsoft.Data.Sqlite.SqliteConnection(Translate(connectionString));
        }

        public void Open()
        {
            Inner.Open();
        }

        public void Close()
        {
            Inner.Close();
        }

        public SqliteCommand CreateCommand()
        {
            return new SqliteCommand(Inner.CreateCommand());
        }

        // Mono's rule (MapUriPath): "file:" is stripped from the Uri value.
        // Pooling is off, as in Mono.Data.Sqlite, so Close really closes the file.
        static string Translate(string connectionString)
        {
            DbConnectionStringBuilder mono = new DbConnectionStringBuilder();
            mono.ConnectionString = connectionString;
            string path = null;
            object value;
            if (mono.TryGetValue("Uri", out value))
            {
                path = Convert.ToString(value);
                if (path.StartsWith("file:", StringComparison.Ordinal))
                    path = path.Substring(5);
            }
            if (string.IsNullOrEmpty(path))
                throw new ArgumentException("Data Source cannot be empty.  Use :memory: to open an in-memory database");
            Microsoft.Data.Sqlite.SqliteConnectionStringBuilder ms = new Microsoft.Data.Sqlite.SqliteConnectionStringBuilder();
            ms.DataSource = path;
            ms.Pooling = false;
            return ms.ToString();
        }
    }
}
