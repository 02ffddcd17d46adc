// Stand-in for the platform's data layer on SQLite: where clauses by common ID, schemas built
// along common-ID paths, selects, sums and paged results. SQL is built with parameters only.
using System;
using System.Collections.Generic;
using System.Data;
using Welririx.Core.Data.Paging;

namespace Welririx.Core.Data
{
    public enum ComparisonOperator
    {
        EqualTo, Equals, GreaterThanEqualTo, GreaterThanEquals, LessThanEqualTo, LessThanEquals, Like, LikeTo, In, IsNull
    }

    public enum Concatinator { And, Or }

    public abstract class DBOperative
    {
        /// <summary>How this operative joins the ones before it.</summary>
        public Concatinator Concat { get; set; }
    }

    public class DBOperativeCollection : List<DBOperative> { }

    /// <summary>A column named by common ID ("EmployeeLeave.Employee.Department.Code"), with an
    /// operator and value when it is a where clause.</summary>
    public class IDOperativeByCommonID : DBOperative
    {
        public string Family { get; private set; }
        public string CommonID { get; private set; }
        public ComparisonOperator Operator { get; private set; }
        public object Value { get; private set; }
        /// <summary>Column name in a select result; the common ID when empty.</summary>
        public string Alias { get; set; }

        public IDOperativeByCommonID(string family, string commonID)
        {
            Family = family; CommonID = commonID;
        }
        public IDOperativeByCommonID(string family, string commonID, ComparisonOperator op, object value)
            : this(family, commonID)
        {
            Operator = op; Value = value;
        }
    }

    /// <summary>A group of where clauses joined by Inner, joined to the rest by Outer.</summary>
    public class IDOpNestCollection : DBOperative
    {
        public DBOperativeCollection Operatives { get; private set; }
        public Concatinator Inner { get; private set; }
        public IDOpNestCollection(DBOperativeCollection operatives, Concatinator inner, Concatinator outer)
        {
            Operatives = operatives; Inner = inner; Concat = outer;
        }
    }

    public interface IDataProvider
    {
        IDbConnection OpenConnection();
    }

    /// <summary>One table joined into a schema: the path that reaches it and how it is joined.</summary>
    [Serializable]
    public class CDBJoin
    {
        public string Path { get; set; }
        public string Alias { get; set; }
        public string Table { get; set; }
        public string ParentAlias { get; set; }
        public string Column { get; set; }
        public string TargetColumn { get; set; }
    }

    /// <summary>The tables reached from a root table along common-ID paths.</summary>
    [Serializable]
    public class CDBSchema
    {
        public CDBSchema(string rootTable)
        {
            RootTable = rootTable;
            Joins = new List<CDBJoin>();
        }

        /// <summary>The table named by the first segment of the common IDs.</summary>
        public string RootTable { get; private set; }
        /// <summary>The joined tables, in the order they were added.</summary>
        public List<CDBJoin> Joins { get; private set; }

        /// <summary>The FROM clause: the root table (alias t0) and its LEFT JOINs.</summary>
        public string FromClause()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(SqliteProvider.Quote(RootTable)).Append(" t0");
            foreach (CDBJoin j in Joins)
                sb.Append(" LEFT JOIN ").Append(SqliteProvider.Quote(j.Table)).Append(' ').Append(j.Alias)
                  .Append(" ON ").Append(j.Alias).Append('.').Append(SqliteProvider.Quote(j.TargetColumn))
                  .Append(" = ").Append(j.ParentAlias).Append('.').Append(SqliteProvider.Quote(j.Column));
            return sb.ToString();
        }
    }

    /// <summary>Builds schemas from common IDs: each segment after the root table is a column of
    /// the table before it (S or S+"Key") that refers to the next table.</summary>
    public class SchemaLoader
    {
        private readonly IDataProvider m_Provider;

        public SchemaLoader() : this(null) { }
        public SchemaLoader(IDataProvider provider) { m_Provider = provider ?? SqliteProvider.Shared; }

        private SqliteProvider Db { get { return m_Provider as SqliteProvider ?? SqliteProvider.Shared; } }

        /// <summary>A new schema rooted at the first segment, with the tables of the path joined.</summary>
        public Result GenerateSchemaByCommonID(string family, string commonID, ref CDBSchema schema)
        {
            schema = null;
            string[] segs = Split(commonID);
            if (segs.Length == 0) return Result.Error("Empty common ID");
            if (Db.GetColumns(segs[0]).Count == 0) return Result.Error("Unknown table '" + segs[0] + "' in " + commonID);
            CDBSchema s = new CDBSchema(segs[0]);
            string alias, table;
            Result r = JoinPath(s, segs, segs.Length, out alias, out table);
            if (r.IsSuccess) schema = s;
            return r;
        }

        /// <summary>Joins the tables of the path into the schema (a new one when it is null).</summary>
        public Result AddToSchemaByCommonID(string family, string commonID, ref CDBSchema schema)
        {
            if (schema == null) return GenerateSchemaByCommonID(family, commonID, ref schema);
            string[] segs = Split(commonID);
            if (segs.Length == 0 || !string.Equals(segs[0], schema.RootTable, StringComparison.OrdinalIgnoreCase))
                return Result.Error("Common ID '" + commonID + "' does not start at " + schema.RootTable);
            string alias, table;
            return JoinPath(schema, segs, segs.Length, out alias, out table);
        }

        /// <summary>The SQL column of a common ID ("Root.Part.Column"), joining what is missing.</summary>
        public Result ResolveColumn(CDBSchema schema, string commonID, out string expression)
        {
            expression = null;
            string[] segs = Split(commonID);
            if (segs.Length < 2 || !string.Equals(segs[0], schema.RootTable, StringComparison.OrdinalIgnoreCase))
                return Result.Error("Common ID '" + commonID + "' does not name a column of " + schema.RootTable);
            string alias, table;
            Result r = JoinPath(schema, segs, segs.Length - 1, out alias, out table);
            if (!r.IsSuccess) return r;
            Dictionary<string, string> cols = Db.GetColumns(table);
            string last = segs[segs.Length - 1];
            string col;
            if (!cols.TryGetValue(last, out col) && !cols.TryGetValue(last + "Key", out col))
                return Result.Error("Unknown column '" + last + "' of " + table + " in " + commonID);
            expression = alias + "." + SqliteProvider.Quote(col);
            return r;
        }

        private static string[] Split(string commonID)
        {
            return (commonID ?? "").Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>Joins segments 1..count-1 of the path; gives the alias and table reached.</summary>
        private Result JoinPath(CDBSchema schema, string[] segs, int count, out string alias, out string table)
        {
            alias = "t0";
            table = schema.RootTable;
            string path = "";
            for (int i = 1; i < count; i++)
            {
                path = path.Length == 0 ? segs[i] : path + "." + segs[i];
                CDBJoin join = schema.Joins.Find(j => string.Equals(j.Path, path, StringComparison.OrdinalIgnoreCase));
                if (join == null)
                {
                    string col, target, targetCol;
                    Result r = FollowSegment(table, segs[i], out col, out target, out targetCol);
                    if (!r.IsSuccess) return r;
                    join = new CDBJoin
                    {
                        Path = path, Alias = "t" + (schema.Joins.Count + 1), Table = target,
                        ParentAlias = alias, Column = col, TargetColumn = targetCol
                    };
                    schema.Joins.Add(join);
                }
                alias = join.Alias;
                table = join.Table;
            }
            return Result.Success;
        }

        /// <summary>The column of table that segment names, and the table and column it refers to.</summary>
        private Result FollowSegment(string table, string segment, out string column, out string target, out string targetColumn)
        {
            column = target = targetColumn = null;
            List<ForeignKeyInfo> fks = Db.GetForeignKeys(table);
            ForeignKeyInfo fk = fks.Find(f => string.Equals(f.Column, segment, StringComparison.OrdinalIgnoreCase))
                ?? fks.Find(f => string.Equals(f.Column, segment + "Key", StringComparison.OrdinalIgnoreCase));
            if (fk != null)
            {
                column = fk.Column; target = fk.Table; targetColumn = fk.TargetColumn;
                return Result.Success;
            }
            Dictionary<string, string> cols = Db.GetColumns(table);
            if (cols.TryGetValue(segment + "Key", out column) || cols.TryGetValue(segment, out column))
            {
                if (Db.GetColumns(segment).Count > 0)
                {
                    target = segment; targetColumn = segment + "Key";
                    return Result.Success;
                }
            }
            column = null;
            return Result.Error("Unknown segment '" + segment + "' of table " + table);
        }
    }

    /// <summary>Selects over a schema: one page of rows, and sums.</summary>
    [Serializable]
    public class DataSource
    {
        private CDBSchema m_Schema;
        private IDataProvider m_Provider;
        private static int s_PageSize;

        /// <summary>Rows in one page: AppSettings["PageSize"], else 50.</summary>
        public static int PageSize
        {
            get
            {
                if (s_PageSize <= 0)
                {
                    int n = Converter.CastToInt(System.Configuration.ConfigurationManager.AppSettings["PageSize"]);
                    s_PageSize = n > 0 ? n : 50;
                }
                return s_PageSize;
            }
            set { s_PageSize = value; }
        }

        public Result Init(CDBSchema schema, IDataProvider provider)
        {
            if (schema == null) return Result.Error("No schema to select from");
            m_Schema = schema;
            m_Provider = provider ?? SqliteProvider.Shared;
            return Result.Success;
        }

        /// <summary>Selects one page of rows (every row when allRows, as a collection's Load
        /// needs): columns named by alias else common ID, ordered by orderBy (else the first
        /// column).</summary>
        public Result Select_AsSingleTable(DBOperativeCollection select, DBOperativeCollection where, DBOperativeCollection orderBy, ref DataSetPager ds, bool allRows = false)
        {
            Result r = Result.Success;
            if (m_Schema == null) return Result.Error("The data source is not initialised");
            if (select == null || select.Count == 0) return Result.Error("Nothing to select");
            SchemaLoader loader = new SchemaLoader(m_Provider);
            List<object> values = new List<object>();

            List<string> exprs = new List<string>();
            List<string> names = new List<string>();
            foreach (DBOperative op in select)
            {
                IDOperativeByCommonID id = op as IDOperativeByCommonID;
                if (id == null) continue;
                string expr;
                r = loader.ResolveColumn(m_Schema, id.CommonID, out expr);
                if (!r.IsSuccess) return r;
                exprs.Add(expr);
                string name = string.IsNullOrEmpty(id.Alias) ? id.CommonID : id.Alias;
                string unique = name;
                for (int k = 2; names.Contains(unique); k++) unique = name + "_" + k;
                names.Add(unique);
            }
            string whereSql;
            r = BuildWhere(loader, where, false, Concatinator.And, values, out whereSql);
            if (!r.IsSuccess) return r;
            List<string> orders = new List<string>();
            if (orderBy != null)
                foreach (DBOperative op in orderBy)
                {
                    IDOperativeByCommonID id = op as IDOperativeByCommonID;
                    if (id == null) continue;
                    string expr;
                    r = loader.ResolveColumn(m_Schema, id.CommonID, out expr);
                    if (!r.IsSuccess) return r;
                    orders.Add(expr);
                }
            if (orders.Count == 0) orders.Add(exprs[0]);

            System.Text.StringBuilder sql = new System.Text.StringBuilder("SELECT ");
            for (int i = 0; i < exprs.Count; i++)
            {
                if (i > 0) sql.Append(", ");
                sql.Append(exprs[i]);
            }
            sql.Append(" FROM ").Append(m_Schema.FromClause());
            if (whereSql.Length > 0) sql.Append(" WHERE ").Append(whereSql);
            sql.Append(" ORDER BY ").Append(string.Join(", ", orders.ToArray()));
            int pageSize = allRows ? int.MaxValue : PageSize;
            if (!allRows) sql.Append(" LIMIT ").Append(pageSize + 1);

            List<object[]> rows;
            try
            {
                rows = SqliteProvider.Run(m_Provider, cmd =>
                {
                    cmd.CommandText = sql.ToString();
                    AddParameters(cmd, values);
                    List<object[]> list = new List<object[]>();
                    using (IDataReader rd = cmd.ExecuteReader())
                        while (rd.Read())
                        {
                            object[] row = new object[exprs.Count];
                            for (int i = 0; i < exprs.Count; i++) row[i] = SqliteProvider.ReadValue(rd, i);
                            list.Add(row);
                        }
                    return list;
                });
            }
            catch (Exception ex)
            {
                return Result.Error("Select failed: " + ex.Message);
            }

            DataTablePager table = new DataTablePager();
            for (int i = 0; i < names.Count; i++)
                table.Columns.Add(names[i], ColumnType(rows, i));
            int n = Math.Min(rows.Count, pageSize);
            for (int k = 0; k < n; k++)
            {
                object[] row = rows[k];
                for (int i = 0; i < row.Length; i++)
                    if (!(row[i] is DBNull) && table.Columns[i].DataType == typeof(double)) row[i] = Convert.ToDouble(row[i]);
                table.Rows.Add(row);
            }
            table.HasMoreRecords = rows.Count > pageSize;
            ds = new DataSetPager();
            ds.Tables.Add(table);
            ds.DataSource = this;
            ds.WhereOps = where;
            return r;
        }

        /// <summary>The sum of the first select column over the where; 0 when there are no rows.</summary>
        public Result SelectSum(DBOperativeCollection select, DBOperativeCollection where, ref double sum)
        {
            Result r = Result.Success;
            if (m_Schema == null) return Result.Error("The data source is not initialised");
            IDOperativeByCommonID id = select == null ? null : select.Find(o => o is IDOperativeByCommonID) as IDOperativeByCommonID;
            if (id == null) return Result.Error("Nothing to sum");
            SchemaLoader loader = new SchemaLoader(m_Provider);
            string expr;
            r = loader.ResolveColumn(m_Schema, id.CommonID, out expr);
            if (!r.IsSuccess) return r;
            List<object> values = new List<object>();
            string whereSql;
            r = BuildWhere(loader, where, false, Concatinator.And, values, out whereSql);
            if (!r.IsSuccess) return r;
            string sql = "SELECT SUM(" + expr + ") FROM " + m_Schema.FromClause() + (whereSql.Length > 0 ? " WHERE " + whereSql : "");
            try
            {
                object o = SqliteProvider.Run(m_Provider, cmd =>
                {
                    cmd.CommandText = sql;
                    AddParameters(cmd, values);
                    return cmd.ExecuteScalar();
                });
                sum = (o == null || o is DBNull) ? 0 : Convert.ToDouble(o, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                r = Result.Error("Sum failed: " + ex.Message);
            }
            return r;
        }

        private static void AddParameters(IDbCommand cmd, List<object> values)
        {
            for (int i = 0; i < values.Count; i++)
                SqliteProvider.AddParameter(cmd, "@p" + i, values[i]);
        }

        /// <summary>The type of a result column: long, double or string when the values agree, else object.</summary>
        private static Type ColumnType(List<object[]> rows, int i)
        {
            Type t = null;
            foreach (object[] row in rows)
            {
                object v = row[i];
                if (v is DBNull) continue;
                Type vt = v.GetType();
                if (t == null) t = vt;
                else if (t != vt)
                {
                    if ((t == typeof(long) || t == typeof(double)) && (vt == typeof(long) || vt == typeof(double))) t = typeof(double);
                    else return typeof(object);
                }
            }
            return t ?? typeof(string);
        }

        /// <summary>The where text of the operatives; inside a group they join by the group's Inner.</summary>
        private Result BuildWhere(SchemaLoader loader, DBOperativeCollection ops, bool inGroup, Concatinator inner, List<object> values, out string sql)
        {
            Result r = Result.Success;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sql = "";
            if (ops == null) return r;
            foreach (DBOperative op in ops)
            {
                string part = null;
                IDOpNestCollection nest = op as IDOpNestCollection;
                if (nest != null)
                {
                    string inside;
                    r = BuildWhere(loader, nest.Operatives, true, nest.Inner, values, out inside);
                    if (!r.IsSuccess) return r;
                    if (inside.Length > 0) part = "(" + inside + ")";
                }
                else
                {
                    IDOperativeByCommonID id = op as IDOperativeByCommonID;
                    if (id == null) continue;
                    r = Condition(loader, id, values, out part);
                    if (!r.IsSuccess) return r;
                }
                if (part == null) continue;
                if (sb.Length > 0)
                    sb.Append((inGroup ? inner : op.Concat) == Concatinator.Or ? " OR " : " AND ");
                sb.Append(part);
            }
            sql = sb.ToString();
            return r;
        }

        private Result Condition(SchemaLoader loader, IDOperativeByCommonID id, List<object> values, out string sql)
        {
            sql = null;
            string expr;
            Result r = loader.ResolveColumn(m_Schema, id.CommonID, out expr);
            if (!r.IsSuccess) return r;
            object value = id.Value;
            bool isNull = value == null || value is DBNull;
            string op;
            switch (id.Operator)
            {
                case ComparisonOperator.IsNull:
                    sql = expr + " IS NULL";
                    return r;
                case ComparisonOperator.In:
                    System.Collections.IEnumerable list = value as System.Collections.IEnumerable;
                    if (list != null && !(value is string))
                    {
                        List<string> names = new List<string>();
                        foreach (object v in list)
                        {
                            names.Add("@p" + values.Count);
                            values.Add(v);
                        }
                        sql = names.Count == 0 ? "0" : expr + " IN (" + string.Join(", ", names.ToArray()) + ")";
                        return r;
                    }
                    op = "=";
                    break;
                case ComparisonOperator.GreaterThanEqualTo:
                case ComparisonOperator.GreaterThanEquals: op = ">="; break;
                case ComparisonOperator.LessThanEqualTo:
                case ComparisonOperator.LessThanEquals: op = "<="; break;
                case ComparisonOperator.Like:
                case ComparisonOperator.LikeTo: op = "LIKE"; break;
                default: op = "="; break;
            }
            if (isNull && op == "=") { sql = expr + " IS NULL"; return r; }
            sql = expr + " " + op + " @p" + values.Count;
            values.Add(value);
            return r;
        }
    }
}

namespace Welririx.Core.Data.Paging
{
    public class DataTablePager : DataTable
    {
        public bool? HasMoreRecords { get; set; }
    }

    public class DataSetPager
    {
        public List<DataTablePager> Tables { get; private set; }
        public DataSource DataSource { get; set; }
        public DBOperativeCollection WhereOps { get; set; }
        public DataSetPager() { Tables = new List<DataTablePager>(); }
    }
}
