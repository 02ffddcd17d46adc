// Stand-in for the platform's database provider (the original ran on an SQL server): one SQLite
// file under App_Data, created from schema.sql at first use, with an ambient per-thread
// transaction that every component and data source joins while it is open.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using Mono.Data.Sqlite;

namespace Welririx.Core.Data
{
    /// <summary>A column of a table that refers to another table's key.</summary>
    public class ForeignKeyInfo
    {
        public string Column { get; set; }
        public string Table { get; set; }
        public string TargetColumn { get; set; }
    }

    /// <summary>The SQLite database of the application.</summary>
    [Serializable]
    public class SqliteProvider : IDataProvider
    {
        private static readonly object s_Lock = new object();
        private static string s_DatabasePath;
        private static string s_SchemaPath;
        private static string s_CheckedPath;
        private static readonly SqliteProvider s_Shared = new SqliteProvider();
        private static readonly ConcurrentDictionary<string, Dictionary<string, string>> s_Columns = new ConcurrentDictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        private static readonly ConcurrentDictionary<string, List<ForeignKeyInfo>> s_ForeignKeys = new ConcurrentDictionary<string, List<ForeignKeyInfo>>(StringComparer.OrdinalIgnoreCase);

        [ThreadStatic] private static SqliteConnection t_Connection;
        [ThreadStatic] private static SqliteTransaction t_Transaction;
        [ThreadStatic] private static int t_Depth;

        /// <summary>The provider everyone shares.</summary>
        public static SqliteProvider Shared { get { return s_Shared; } }

        /// <summary>Full path of the database file. Default: the TIMESHEET_DATABASE environment
        /// variable, else AppSettings["DatabaseFile"] (else App_Data/timesheet.db) against the site root.</summary>
        public static string DatabasePath
        {
            get
            {
                if (s_DatabasePath == null)
                {
                    string sFile = Environment.GetEnvironmentVariable("TIMESHEET_DATABASE");
                    if (string.IsNullOrEmpty(sFile)) sFile = ConfigurationManager.AppSettings["DatabaseFile"];
                    if (string.IsNullOrEmpty(sFile)) sFile = Path.Combine("App_Data", "timesheet.db");
                    s_DatabasePath = Path.GetFullPath(Path.Combine(RootDirectory, sFile));
                }
                return s_DatabasePath;
            }
            set { s_DatabasePath = value; }
        }

        /// <summary>Full path of the schema script run when the database file is created.
        /// Default: App_Data/schema.sql under the site root.</summary>
        public static string SchemaPath
        {
            get { return s_SchemaPath ?? Path.Combine(RootDirectory, "App_Data", "schema.sql"); }
            set { s_SchemaPath = value; }
        }

        private static string RootDirectory
        {
            get
            {
                if (System.Web.Hosting.HostingEnvironment.IsHosted && System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath != null)
                    return System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath;
                return AppDomain.CurrentDomain.BaseDirectory;
            }
        }

        /// <summary>Opens a new connection (the caller closes it); creates the database first when
        /// its file does not exist.</summary>
        public IDbConnection OpenConnection()
        {
            EnsureDatabase();
            return Open(DatabasePath);
        }

        private static SqliteConnection Open(string path)
        {
            SqliteConnection conn = new SqliteConnection("Data Source=" + path + ";Version=3;");
            conn.Open();
            using (SqliteCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = "PRAGMA foreign_keys = ON; PRAGMA busy_timeout = 5000;";
                cmd.ExecuteNonQuery();
            }
            return conn;
        }

        private static void EnsureDatabase()
        {
            string sPath = DatabasePath;
            if (s_CheckedPath == sPath && File.Exists(sPath)) return;
            lock (s_Lock)
            {
                if (!File.Exists(sPath))
                {
                    string sDir = Path.GetDirectoryName(sPath);
                    if (!string.IsNullOrEmpty(sDir)) Directory.CreateDirectory(sDir);
                    string sSql = File.ReadAllText(SchemaPath);
                    try
                    {
                        using (SqliteConnection conn = Open(sPath))
                        using (SqliteCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = sSql;
                            cmd.ExecuteNonQuery();
                        }
                    }
                    catch
                    {
                        SqliteConnection.ClearAllPools();
                        File.Delete(sPath);
                        throw;
                    }
                    ClearCache();
                }
                s_CheckedPath = sPath;
            }
        }

        private static void ClearCache()
        {
            s_Columns.Clear();
            s_ForeignKeys.Clear();
        }

        #region Transactions

        /// <summary>Opens the thread's transaction, or nests in the open one.</summary>
        public Result BeginTransaction(string name)
        {
            Result r = Result.Success;
            try
            {
                if (t_Transaction == null)
                {
                    t_Connection = (SqliteConnection)OpenConnection();
                    t_Transaction = t_Connection.BeginTransaction();
                    t_Depth = 0;
                }
                t_Depth++;
            }
            catch (Exception ex)
            {
                EndTransaction();
                r = Result.Error("Unable to begin transaction " + name + ": " + ex.Message);
            }
            return r;
        }

        /// <summary>Commits the thread's transaction when the outermost begin is committed.</summary>
        public Result CommitTransaction(string name)
        {
            Result r = Result.Success;
            if (t_Transaction == null)
                return Result.Error("No transaction open to commit: " + name);
            t_Depth--;
            if (t_Depth <= 0)
            {
                try { t_Transaction.Commit(); }
                catch (Exception ex) { r = Result.Error("Unable to commit transaction " + name + ": " + ex.Message); }
                EndTransaction();
            }
            return r;
        }

        /// <summary>Rolls the whole thread's transaction back.</summary>
        public Result RollBackTransaction(string name)
        {
            Result r = Result.Success;
            if (t_Transaction == null) return r;
            try { t_Transaction.Rollback(); }
            catch (Exception ex) { r = Result.Error("Unable to roll back transaction " + name + ": " + ex.Message); }
            EndTransaction();
            return r;
        }

        private static void EndTransaction()
        {
            if (t_Transaction != null) { t_Transaction.Dispose(); t_Transaction = null; }
            if (t_Connection != null) { t_Connection.Dispose(); t_Connection = null; }
            t_Depth = 0;
        }

        #endregion

        #region Commands

        /// <summary>Runs work with a command on the thread's transaction when one is open, else on
        /// a connection of its own that is closed afterwards.</summary>
        public T Run<T>(Func<IDbCommand, T> work)
        {
            if (t_Transaction != null)
            {
                using (IDbCommand cmd = t_Connection.CreateCommand())
                {
                    cmd.Transaction = t_Transaction;
                    return work(cmd);
                }
            }
            using (IDbConnection conn = OpenConnection())
            using (IDbCommand cmd = conn.CreateCommand())
            {
                return work(cmd);
            }
        }

        /// <summary>Runs work on a provider: the shared ambient path for SQLite, else a connection
        /// of its own.</summary>
        public static T Run<T>(IDataProvider provider, Func<IDbCommand, T> work)
        {
            SqliteProvider sp = provider as SqliteProvider ?? s_Shared;
            return sp.Run(work);
        }

        /// <summary>Adds a parameter; dates become 'yyyy-MM-dd HH:mm:ss' text (the empty date
        /// NULL), booleans 1/0, null DBNull.</summary>
        public static void AddParameter(IDbCommand cmd, string name, object value)
        {
            IDbDataParameter p = cmd.CreateParameter();
            p.ParameterName = name;
            p.Value = ToDbValue(value);
            cmd.Parameters.Add(p);
        }

        /// <summary>The stored form of a value.</summary>
        public static object ToDbValue(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is DateTime)
            {
                DateTime dt = (DateTime)value;
                if (dt.Year <= 1) return DBNull.Value;
                return dt.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            if (value is bool) return (bool)value ? 1 : 0;
            return value;
        }

        /// <summary>A column value of a reader: DBNull for NULL, and REAL columns (which the
        /// driver hands out as float) at full double precision.</summary>
        public static object ReadValue(IDataReader reader, int i)
        {
            if (reader.IsDBNull(i)) return DBNull.Value;
            object v = reader.GetValue(i);
            if (v is float) v = reader.GetDouble(i);
            return v;
        }

        /// <summary>Quotes a table or column name.</summary>
        public static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        #endregion

        #region Table information

        /// <summary>The columns of a table (lookup by any case gives the stored spelling); empty
        /// when the table does not exist.</summary>
        public Dictionary<string, string> GetColumns(string table)
        {
            EnsureDatabase();
            string sKey = DatabasePath + "|" + table;
            Dictionary<string, string> cols;
            if (s_Columns.TryGetValue(sKey, out cols)) return cols;
            cols = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            Run<int>(cmd =>
            {
                cmd.CommandText = "PRAGMA table_info(" + Quote(table) + ")";
                using (IDataReader rd = cmd.ExecuteReader())
                    while (rd.Read()) cols[Convert.ToString(rd["name"])] = Convert.ToString(rd["name"]);
                return 0;
            });
            if (cols.Count > 0) s_Columns[sKey] = cols;
            return cols;
        }

        /// <summary>The primary key column of a table; null when there is none.</summary>
        public string GetPrimaryKey(string table)
        {
            EnsureDatabase();
            return Run<string>(cmd =>
            {
                cmd.CommandText = "PRAGMA table_info(" + Quote(table) + ")";
                using (IDataReader rd = cmd.ExecuteReader())
                    while (rd.Read())
                        if (Convert.ToInt32(rd["pk"]) == 1) return Convert.ToString(rd["name"]);
                return null;
            });
        }

        /// <summary>The foreign keys of a table.</summary>
        public List<ForeignKeyInfo> GetForeignKeys(string table)
        {
            EnsureDatabase();
            string sKey = DatabasePath + "|" + table;
            List<ForeignKeyInfo> fks;
            if (s_ForeignKeys.TryGetValue(sKey, out fks)) return fks;
            fks = new List<ForeignKeyInfo>();
            List<ForeignKeyInfo> list = fks;
            Run<int>(cmd =>
            {
                cmd.CommandText = "PRAGMA foreign_key_list(" + Quote(table) + ")";
                using (IDataReader rd = cmd.ExecuteReader())
                    while (rd.Read())
                        list.Add(new ForeignKeyInfo
                        {
                            Column = Convert.ToString(rd["from"]),
                            Table = Convert.ToString(rd["table"]),
                            TargetColumn = rd["to"] is DBNull ? null : Convert.ToString(rd["to"])
                        });
                return 0;
            });
            foreach (ForeignKeyInfo fk in fks)
                if (string.IsNullOrEmpty(fk.TargetColumn)) fk.TargetColumn = GetPrimaryKey(fk.Table);
            if (GetColumns(table).Count > 0) s_ForeignKeys[sKey] = fks;
            return fks;
        }

        #endregion
    }
}
