// Stand-in for the Customer Service module: service request labor cost and the service request lookup.
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.Search;
using Welririx.Resources;

namespace Welririx.CRM
{
    public interface ILaborInspectionCost : IComponent
    {
        int CostKey { get; set; }
        Employee Employee { get; }
        DateTime ChargeDateTimeStart { get; set; }
        DateTime ChargeDateTimeEnd { get; set; }
        double HoursWorked { get; set; }
        BudgetNumber SourceBudgetKey { get; }
        BudgetNumber DestinationBudgetKey { get; }
        Result CalculateHoursWorked(double hours, double days, double percentageHours, ref double hoursWorked);
        Result AddServiceRequestLaborUsage();
        Result UpdateCost();
        Result DeleteCost();
        Result SearchServiceRequestLaborUsage(string employeeID, string department, string section, DateTime from, DateTime to, ref DataSetPager ds);
    }

    /// <summary>A service request (table ServiceRequest), found by its number.</summary>
    [Serializable]
    public class ServiceRequest : Component
    {
        public int ServiceRequestKey { get; set; }
        public int RequestNumber { get; set; }
        public string Description { get; set; }
        protected override string KeyProperty { get { return "ServiceRequestKey"; } }
        protected override string IDProperty { get { return "RequestNumber"; } }
    }

    /// <summary>
    /// Service request labor (table LaborInspectionCost): an employee's hours charged to a
    /// service request.
    /// </summary>
    [Serializable]
    public class LaborInspectionCost : Component, ILaborInspectionCost
    {
        private const string m_Family = "CRM";
        private const string m_Component = "LaborInspectionCost";

        private readonly Employee m_Employee = new Employee();
        private readonly ServiceRequest m_ServiceRequest = new ServiceRequest();
        private readonly PayType m_PayType = new PayType();
        private readonly JobClassification m_JobClassification = new JobClassification();
        private readonly BudgetNumber m_SourceBudgetKey = new BudgetNumber();
        private readonly BudgetNumber m_DestinationBudgetKey = new BudgetNumber();

        public int CostKey { get; set; }
        public Employee Employee { get { return m_Employee; } }
        /// <summary>Column ServiceRequestKey; resolved by RequestNumber.</summary>
        public ServiceRequest ServiceRequest { get { return m_ServiceRequest; } }
        public DateTime ChargeDateTimeStart { get; set; }
        public DateTime ChargeDateTimeEnd { get; set; }
        public double HoursWorked { get; set; }
        public double Rate { get; set; }
        public PayType PayType { get { return m_PayType; } }
        public JobClassification JobClassification { get { return m_JobClassification; } }
        public string Comments { get; set; }
        public BudgetNumber SourceBudgetKey { get { return m_SourceBudgetKey; } }
        public BudgetNumber DestinationBudgetKey { get { return m_DestinationBudgetKey; } }

        protected override string KeyProperty { get { return "CostKey"; } }
        protected override string IDProperty { get { return null; } }

        /// <summary>Adds the charge as a new row.</summary>
        public Result AddServiceRequestLaborUsage()
        {
            CostKey = 0;
            return Add();
        }

        /// <summary>Saves the loaded charge.</summary>
        public Result UpdateCost()
        {
            return Update();
        }

        /// <summary>Deletes the loaded charge.</summary>
        public Result DeleteCost()
        {
            return Delete();
        }

        /// <summary>
        /// Service request labor by employee ID, department, section (exact, or LIKE with % or ?)
        /// and charge date range. Column 0 is the CostKey; the hours column is named USAGE.
        /// </summary>
        public Result SearchServiceRequestLaborUsage(string employeeID, string department, string section, DateTime from, DateTime to, ref DataSetPager ds)
        {
            DBOperativeCollection oColSelect = new DBOperativeCollection();
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".CostKey", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".Employee.EmployeeID", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".Employee.Contact.Identity.FullName", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".ChargeDateTimeStart", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".ChargeDateTimeEnd", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".HoursWorked", "USAGE"));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".ServiceRequest.RequestNumber", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".PayType.Code", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".JobClassification.Code", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".Rate", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".SourceBudgetKey.Code", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".DestinationBudgetKey.Code", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".Comments", null));

            string[] parts = new string[] { "ServiceRequest", "PayType", "JobClassification", "SourceBudgetKey", "DestinationBudgetKey" };
            return LaborUsageSearch.Search(User, m_Family, m_Component, "ChargeDateTimeStart", "ChargeDateTimeEnd", oColSelect, parts,
                employeeID, department, section, from, to, ref ds);
        }
    }

    /// <summary>
    /// Service request lookup: number (column 0, the row key, so SelectedKey is the number) and
    /// description. A number given to InitView is searched for when the view first loads.
    /// </summary>
    public class SRLookupApplet : SearchApplet
    {
        private const string m_STATE_RequestNumber = "RequestNumber";

        protected override string SearchFamily { get { return "CRM"; } }
        protected override string[] SearchColumns
        {
            get { return new string[] { "ServiceRequest.RequestNumber", "ServiceRequest.Description" }; }
        }

        public override Result InitView()
        {
            return InitView(true, true, 0);
        }

        /// <summary>Keeps the starting request number (0 for none).</summary>
        public Result InitView(bool clear, bool initialSearch, int requestNumber)
        {
            SaveStateValue(m_STATE_RequestNumber, requestNumber);
            return base.InitView(clear, initialSearch, null);
        }

        protected override void CleanUpStateSettings()
        {
            ClearStateValue(m_STATE_RequestNumber);
            base.CleanUpStateSettings();
        }

        /// <summary>With a starting number, shows that request.</summary>
        protected override Result InitialLoad()
        {
            Result r = base.InitialLoad();
            int number = Converter.CastToInt(GetStateValue(m_STATE_RequestNumber));
            if (r.IsSuccess && number > 0)
            {
                DBOperativeCollection oWheres = new DBOperativeCollection();
                oWheres.Add(new IDOperativeByCommonID("CRM", "ServiceRequest.RequestNumber", ComparisonOperator.EqualTo, number));
                r += PerformSearch(oWheres, false);
            }
            return r;
        }
    }
}
