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
        EqualTo, Equals, NotEqualTo, GreaterThan, GreaterThanEqualTo, GreaterThanEquals,
        LessThan, LessThanEqualTo, LessThanEquals, Like, LikeTo, In, IsNull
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

    /// <summary>The tables reached from a root table along common-ID paths.</summary>
    public class CDBSchema { }

    public class SchemaLoader
    {
        public Result GenerateSchemaByCommonID(string family, string commonID, ref CDBSchema schema) { throw new NotImplementedException(); }
        public Result AddToSchemaByCommonID(string family, string commonID, ref CDBSchema schema) { throw new NotImplementedException(); }
    }

    public class DataSource
    {
        public Result Init(CDBSchema schema, IDataProvider provider) { throw new NotImplementedException(); }
        public Result Select_AsSingleTable(DBOperativeCollection select, DBOperativeCollection where, DBOperativeCollection orderBy, ref DataSetPager ds) { throw new NotImplementedException(); }
        public Result SelectSum(DBOperativeCollection select, DBOperativeCollection where, ref double sum) { throw new NotImplementedException(); }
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
