/*
 * Holds one leave charge of an employee and leaves its storage to the Component base: the add,
 * update and delete methods only zero the key or forward to Add, Update and Delete. Its five parts
 * are created once in the constructor and exposed read-only. The search hands LaborUsageSearch a
 * fixed list of dotted column paths, the leave date pair and the part names.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;

namespace Welririx.Resources
{
    /// <summary>
    /// An employee's leave charge, stored in table EmployeeLeave under CostKey.
    /// </summary>
    [Serializable]
    public class EmployeeLeave : Component, IEmployeeLeave
    {
        #region Constants
        /// <summary>
        /// The family goes with every column and with the search; the component name starts each
        /// column path, as in "EmployeeLeave.LeaveHours".
        /// </summary>
        private const string m_Family = "Resources";
        private const string m_Component = "EmployeeLeave";
        #endregion

        #region Fields
        private readonly Employee m_Employee;
        private readonly LeaveType m_LeaveType;
        private readonly JobClassification m_JobClassification;
        private readonly BudgetNumber m_SourceBudgetNumber;
        private readonly BudgetNumber m_DestBudgetNumber;
        #endregion

        public EmployeeLeave()
        {
            m_Employee = new Employee();
            m_LeaveType = new LeaveType();
            m_JobClassification = new JobClassification();
            m_SourceBudgetNumber = new BudgetNumber();
            m_DestBudgetNumber = new BudgetNumber();
        }

        #region Properties
        public int CostKey { get; set; }
        public Employee Employee { get { return m_Employee; } }
        public DateTime LeaveDateTime { get; set; }
        public DateTime LeaveDateTimeEnd { get; set; }
        public double LeaveHours { get; set; }
        public double Rate { get; set; }
        public LeaveType LeaveType { get { return m_LeaveType; } }
        public JobClassification JobClassification { get { return m_JobClassification; } }
        public string Comments { get; set; }
        public BudgetNumber SourceBudgetNumber { get { return m_SourceBudgetNumber; } }
        public BudgetNumber DestBudgetNumber { get { return m_DestBudgetNumber; } }

        protected override string KeyProperty { get { return "CostKey"; } }
        protected override string IDProperty { get { return null; } }
        #endregion

        #region Labor usage
        /// <summary>Adds the charge as a new row.</summary>
        public Result AddEmployeeLeaveLaborUsage()
        {
            // Zeroes CostKey before Add, so a charge reused after a load or an earlier add does
            // not carry that old key into the new row.
            CostKey = 0;
            return Add();
        }

        /// <summary>Saves the loaded charge.</summary>
        public Result UpdateEmployeeLeaveLaborUsage()
        {
            // Update and DeleteCost work on the row of the current CostKey, so load or add the
            // charge first.
            return Update();
        }

        /// <summary>Deletes the loaded charge.</summary>
        public Result DeleteCost()
        {
            return Delete();
        }

        /// <summary>
        /// Leave charges by employee ID, department, section (exact, or LIKE with % or ?) and
        /// leave date range. Column 0 is the CostKey; the hours column is named USAGE.
        /// </summary>
        public Result SearchEmployeeLeaveLaborUsage(string sEmployeeID, string sDepartment, string sSection, DateTime dtChargeDateFrom, DateTime dtChargeDateTo, ref DataSetPager ds)
        {
            // Columns go in a fixed order: CostKey, employee ID, full name, the two leave times,
            // USAGE, the leave type and job classification codes, rate, both budget codes and
            // comments; code reading the result by position depends on it.
            DBOperativeCollection oColSelect = new DBOperativeCollection();
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".CostKey", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".Employee.EmployeeID", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".Employee.Contact.Identity.FullName", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".LeaveDateTime", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".LeaveDateTimeEnd", null));
            // Only the hours column gets an alias, USAGE, the name EmployeeOther also gives its
            // WorkHours, so both searches return hours under one name.
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".LeaveHours", "USAGE"));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".LeaveType.Code", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".JobClassification.Code", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".Rate", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".SourceBudgetNumber.Code", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".DestBudgetNumber.Code", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".Comments", null));

            // The four parts whose codes are selected; Employee is not listed although its ID and
            // name are.
            string[] parts = new string[] { "LeaveType", "JobClassification", "SourceBudgetNumber", "DestBudgetNumber" };
            // The leave date pair is named as this charge's date columns for the from/to range; ds
            // goes by ref, so the pager comes back through the caller's variable.
            return LaborUsageSearch.Search(User, m_Family, m_Component, "LeaveDateTime", "LeaveDateTimeEnd", oColSelect, parts,
                sEmployeeID, sDepartment, sSection, dtChargeDateFrom, dtChargeDateTo, ref ds);
        }
        #endregion
    }
}
