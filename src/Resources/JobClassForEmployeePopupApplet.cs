using System;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Search;

namespace Welririx.Resources
{
    /// <summary>
    /// Lookup of the job classes an employee holds: job class code (column 0, what the caller
    /// takes) and description.
    /// </summary>
    public class JobClassForEmployeePopupApplet : SearchApplet
    {
        #region Constants
        private const string m_Family = "Resources";
        private const string m_STATE_EmployeeID = "EmployeeID";
        #endregion

        protected override string SearchFamily
        {
            get { return m_Family; }
        }

        protected override string[] SearchColumns
        {
            get { return new string[] { "EmployeeJobClass.JobClassification.Code", "EmployeeJobClass.JobClassification.Description" }; }
        }

        public JobClassForEmployeePopupApplet()
        {
        }

        /// <summary>Keeps the employee ID and shows that employee's job classes.</summary>
        public override Result InitView(object employeeID)
        {
            SaveStateValue(m_STATE_EmployeeID, Converter.CastToString(employeeID));
            return base.InitView(true, true, null);
        }

        protected override void CleanUpStateSettings()
        {
            ClearStateValue(m_STATE_EmployeeID);
            base.CleanUpStateSettings();
        }

        /// <summary>Searches only the job classes of the kept employee.</summary>
        protected override Result PerformSearch(DBOperativeCollection wheres, bool substitute)
        {
            DBOperativeCollection oWheres = new DBOperativeCollection();
            if (wheres != null)
            {
                oWheres.AddRange(wheres);
            }
            oWheres.Add(new IDOperativeByCommonID(m_Family, "EmployeeJobClass.Employee.EmployeeID", ComparisonOperator.EqualTo,
                Converter.CastToString(GetStateValue(m_STATE_EmployeeID))));
            return base.PerformSearch(oWheres, substitute);
        }
    }
}
