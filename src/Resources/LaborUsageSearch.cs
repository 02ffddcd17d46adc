using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.Core.Security;

namespace Welririx.Resources
{
    /// <summary>
    /// The labor usage search shared by the leave and other-time components (and the labor
    /// stand-ins of the other modules), plus a plain select through the data layer.
    /// </summary>
    internal static class LaborUsageSearch
    {
        /// <summary>
        /// Runs a labor usage search on one labor table. Text filters match exactly, or with LIKE
        /// when they hold % or ? (? becomes _); an empty text is no filter. The year-1 date leaves
        /// that end of the range open. From: start &gt;= from. To: (end &lt;= to OR end IS NULL)
        /// AND start &lt;= to.
        /// </summary>
        /// <param name="user">User whose data provider is used.</param>
        /// <param name="family">Family of the common IDs.</param>
        /// <param name="component">Root of the common IDs (the labor table).</param>
        /// <param name="startColumn">Property holding the start date.</param>
        /// <param name="endColumn">Property holding the end date.</param>
        /// <param name="select">Columns to return, each a full common ID.</param>
        /// <param name="parts">Parts the select reaches, below the component (e.g. "LeaveType"),
        /// besides the employee's.</param>
        internal static Result Search(ApplicationUser user, string family, string component, string startColumn, string endColumn,
            DBOperativeCollection select, string[] parts,
            string sEmployeeID, string sDepartment, string sSection, DateTime dtFrom, DateTime dtTo, ref DataSetPager ds)
        {
            Result r = Result.Success;

            DBOperativeCollection oColWhere = new DBOperativeCollection();
            AddTextFilter(oColWhere, family, component + ".Employee.EmployeeID", sEmployeeID);
            AddTextFilter(oColWhere, family, component + ".Employee.Department.Code", sDepartment);
            AddTextFilter(oColWhere, family, component + ".Employee.Section.Code", sSection);

            if (dtFrom != NullDefault.DateTimeDefault)
            {
                oColWhere.Add(new IDOperativeByCommonID(family, component + "." + startColumn, ComparisonOperator.GreaterThanEqualTo, dtFrom));
            }
            if (dtTo != NullDefault.DateTimeDefault)
            {
                DBOperativeCollection oCol = new DBOperativeCollection();
                oCol.Add(new IDOperativeByCommonID(family, component + "." + endColumn, ComparisonOperator.LessThanEqualTo, dtTo));
                oCol.Add(new IDOperativeByCommonID(family, component + "." + endColumn, ComparisonOperator.IsNull, "null"));
                oColWhere.Add(new IDOpNestCollection(oCol, Concatinator.Or, Concatinator.And));
                oColWhere.Add(new IDOperativeByCommonID(family, component + "." + startColumn, ComparisonOperator.LessThanEqualTo, dtTo));
            }

            string[] employeeParts = new string[] { "Employee", "Employee.Department", "Employee.Section", "Employee.Contact", "Employee.Contact.Identity" };
            string[] schemaPaths = new string[employeeParts.Length + parts.Length];
            for (int i = 0; i < employeeParts.Length; i++)
                schemaPaths[i] = component + "." + employeeParts[i];
            for (int i = 0; i < parts.Length; i++)
                schemaPaths[employeeParts.Length + i] = component + "." + parts[i];

            r = Select(user, family, schemaPaths, select, oColWhere, ref ds);
            return r;
        }

        /// <summary>
        /// Selects through the data layer: builds the schema from the given common IDs (the first
        /// generates it, the rest are added), then runs Select_AsSingleTable: one page, or every
        /// row when allRows.
        /// </summary>
        internal static Result Select(ApplicationUser user, string family, string[] schemaPaths,
            DBOperativeCollection select, DBOperativeCollection where, ref DataSetPager ds, bool allRows = false)
        {
            Result r = Result.Success;
            IDataProvider provider = (user ?? new ApplicationUser()).GetProvider();
            SchemaLoader oSchemaLoader = ServerApplication.GetSchemaLoader(provider);
            CDBSchema cSchema = null;
            r = oSchemaLoader.GenerateSchemaByCommonID(family, schemaPaths[0], ref cSchema);
            for (int i = 1; i < schemaPaths.Length && r.IsSuccess; i++)
            {
                r = oSchemaLoader.AddToSchemaByCommonID(family, schemaPaths[i], ref cSchema);
            }
            DataSource oDataSource = new DataSource();
            if (r.IsSuccess)
                r = oDataSource.Init(cSchema, provider);
            if (r.IsSuccess)
                r = oDataSource.Select_AsSingleTable(select, where, null, ref ds, allRows);
            return r;
        }

        /// <summary>Adds an exact or LIKE filter for a text; nothing for an empty text.</summary>
        private static void AddTextFilter(DBOperativeCollection where, string family, string commonID, string text)
        {
            if (string.IsNullOrEmpty(text))
                return;
            ComparisonOperator op = ComparisonOperator.EqualTo;
            if (text.IndexOf("%") != -1 || text.IndexOf("?") != -1)
            {
                text = text.Replace("?", "_");
                op = ComparisonOperator.LikeTo;
            }
            where.Add(new IDOperativeByCommonID(family, commonID, op, text));
        }

        /// <summary>A select column by common ID, named by alias when one is given.</summary>
        internal static IDOperativeByCommonID Column(string family, string commonID, string alias)
        {
            IDOperativeByCommonID op = new IDOperativeByCommonID(family, commonID);
            if (!string.IsNullOrEmpty(alias))
                op.Alias = alias;
            return op;
        }
    }
}
