/*
 * Holds one non-leave time charge of an employee and, like EmployeeLeave, leaves storage to the
 * Component base, with pay type and labor type parts in place of the leave type. The six parts are
 * created in the constructor and never replaced. Its search differs in passing the pager back
 * through an out parameter, which it first sets to null.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;

namespace Welririx.Resources
{
    /// <summary>
    /// An employee's other (non-leave) time charge, stored in table EmployeeOther under CostKey.
    /// </summary>
    [Serializable]
    public class EmployeeOther : Component, IEmployeeOther
    {
        #region Constants
        /// <summary>
        /// The family goes with every column and with the search; the component name starts each
        /// column path, as in "EmployeeOther.WorkHours".
        /// </summary>
        private const string m_Family = "Resources";
        private const string m_Component = "EmployeeOther";
        #endregion

        #region Fields
        private readonly Employee m_Employee;
        private readonly PayType m_PayType;
        private readonly LaborType m_LaborType;
        private readonly JobClassification m_JobClassification;
        private readonly BudgetNumber m_SourceBudgetNumber;
        private readonly BudgetNumber m_DestBudgetNumber;
        #endregion

        public EmployeeOther()
        {
            m_Employee = new Employee();
            m_PayType = new PayType();
            m_LaborType = new LaborType();
            m_JobClassification = new JobClassification();
            m_SourceBudgetNumber = new BudgetNumber();
            m_DestBudgetNumber = new BudgetNumber();
        }

        #region Properties
        public int CostKey { get; set; }
        public Employee Employee { get { return m_Employee; } }
        public DateTime ChargeDateTime { get; set; }
        public DateTime ChargeDateTimeEnd { get; set; }
        public double WorkHours { get; set; }
        public double Rate { get; set; }
        public PayType PayType { get { return m_PayType; } }
        public LaborType LaborType { get { return m_LaborType; } }
        public JobClassification JobClassification { get { return m_JobClassification; } }
        public string Comments { get; set; }
        public BudgetNumber SourceBudgetNumber { get { return m_SourceBudgetNumber; } }
        public BudgetNumber DestBudgetNumber { get { return m_DestBudgetNumber; } }

        protected override string KeyProperty { get { return "CostKey"; } }
        protected override string IDProperty { get { return null; } }
        #endregion

        #region Labor usage
        /// <summary>Adds the charge as a new row.</summary>
        public Result AddEmployeeOtherLaborUsage()
        {
            // Zeroes CostKey before Add, so a charge reused after a load or an earlier add does
            // not carry that old key into the new row.
            CostKey = 0;
            return Add();
        }

        /// <summary>Saves the loaded charge.</summary>
        public Result UpdateEmployeeOtherLaborUsage()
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
        /// Other-time charges by employee ID, department, section (exact, or LIKE with % or ?) and
        /// charge date range. Column 0 is the CostKey; the hours column is named USAGE.
        /// </summary>
        public Result SearchEmployeeOtherLaborUsage(string sEmployeeID, string sDepartment, string sSection, DateTime dtChargeDateFrom, DateTime dtChargeDateTo, out DataSetPager ds)
        {
            // An out parameter must be assigned before it can be passed on by ref to
            // LaborUsageSearch.Search, so it starts as null and the search fills it.
            ds = null;
            // Columns go in a fixed order: CostKey, employee ID, full name, the two charge times,
            // USAGE, the pay type, labor type and job classification codes, rate, both budget
            // codes and comments; code reading by position depends on it.
            DBOperativeCollection oColSelect = new DBOperativeCollection();
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".CostKey", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".Employee.EmployeeID", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".Employee.Contact.Identity.FullName", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".ChargeDateTime", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".ChargeDateTimeEnd", null));
            // Only the hours column gets an alias, USAGE, the same name the leave search gives
            // LeaveHours, so both return hours under one name.
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".WorkHours", "USAGE"));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".PayType.Code", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".LaborType.Code", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".JobClassification.Code", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".Rate", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".SourceBudgetNumber.Code", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".DestBudgetNumber.Code", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".Comments", null));

            // The five parts whose codes are selected; Employee is not listed although its ID and
            // name are.
            string[] parts = new string[] { "PayType", "LaborType", "JobClassification", "SourceBudgetNumber", "DestBudgetNumber" };
            // The charge date pair is named as this charge's date columns for the from/to range.
            return LaborUsageSearch.Search(User, m_Family, m_Component, "ChargeDateTime", "ChargeDateTimeEnd", oColSelect, parts,
                sEmployeeID, sDepartment, sSection, dtChargeDateFrom, dtChargeDateTo, ref ds);
        }
        #endregion
    }
}
