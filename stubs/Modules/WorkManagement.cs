// Stand-in for the Work Management module: work order labor cost, work orders with their
// activity, task definitions, and the work order and task lookups.
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.Search;
using Welririx.Resources;

namespace Welririx.WorkManagement
{
    public interface IActivity { int ActivityDefinitionKey { get; set; } }

    public interface ITaskDefinition : IComponent
    {
        IActivity ParentActivity { get; }
        /// <summary>The task code belongs to the activity definition set on ParentActivity.</summary>
        Result ValidateTask(out bool valid);
    }

    public interface IWorkOrder : IComponent
    {
        int WorkOrderNumber { get; set; }
        IActivity Activity { get; }
    }

    public interface ILaborCost : IComponent
    {
        int CostKey { get; set; }
        Employee Employee { get; }
        ITaskDefinition Task { get; }
        IWorkOrder WorkOrder { get; }
        DateTime ChargeDateTime { get; set; }
        DateTime ChargeDateTimeEnd { get; set; }
        double HoursWorked { get; set; }
        BudgetNumber SourceBudgetKey { get; }
        BudgetNumber DestinationBudgetKey { get; }
        Result CalculateHoursWorked(double hours, double days, double percentageHours, ref double hoursWorked);
        Result AddWorkOrderLaborUsage();
        Result UpdateCost();
        Result DeleteCost();
        Result SearchWorkOrderLaborUsage(string employeeID, string department, string section, DateTime from, DateTime to, ref DataSetPager ds);
    }

    /// <summary>An activity of a work order (table Activity); it names its activity definition.</summary>
    [Serializable]
    public class Activity : Component, IActivity
    {
        public int ActivityKey { get; set; }
        public int ActivityDefinitionKey { get; set; }
        protected override string KeyProperty { get { return "ActivityKey"; } }
        protected override string IDProperty { get { return null; } }
    }

    /// <summary>An activity held in memory only, such as a task's parent activity.</summary>
    [Serializable]
    public class ActivityReference : IActivity
    {
        public int ActivityDefinitionKey { get; set; }
    }

    /// <summary>
    /// A task of an activity definition (table TaskDefinition). The task code is unique within
    /// its activity definition only, so the code is looked up together with ParentActivity's
    /// activity definition when one is set.
    /// </summary>
    [Serializable]
    public class TaskDefinition : Component, ITaskDefinition
    {
        private const string m_Family = "WorkManagement";
        private readonly ActivityReference m_ParentActivity = new ActivityReference();

        public int TaskDefinitionKey { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public int ActivityDefinitionKey { get; set; }
        /// <summary>The activity the task is checked against; not stored.</summary>
        public IActivity ParentActivity { get { return m_ParentActivity; } }

        protected override string KeyProperty { get { return "TaskDefinitionKey"; } }
        protected override string IDProperty { get { return "Code"; } }

        /// <summary>
        /// Valid when the code is empty (no task charged) or a task with this code exists for the
        /// parent activity's definition.
        /// </summary>
        public Result ValidateTask(out bool valid)
        {
            Result r = Result.Success;
            valid = false;
            if (string.IsNullOrEmpty(Code))
            {
                valid = true;
                return r;
            }
            int key;
            r = FindTaskKey(ParentActivity.ActivityDefinitionKey, out key);
            valid = r.IsSuccess && key > 0;
            return r;
        }

        /// <summary>
        /// Loads the task by code; when the parent activity names a definition, by code within
        /// that definition.
        /// </summary>
        public override Result LoadByID()
        {
            Result r = Result.Success;
            if (ParentActivity.ActivityDefinitionKey <= 0 || string.IsNullOrEmpty(Code))
                return base.LoadByID();
            int key;
            r = FindTaskKey(ParentActivity.ActivityDefinitionKey, out key);
            if (r.IsSuccess)
            {
                if (key > 0)
                {
                    TaskDefinitionKey = key;
                    r = LoadByKey();
                }
                else
                {
                    r = Result.NoDataFound;
                }
            }
            return r;
        }

        /// <summary>The key of the task with this code in the given activity definition; 0 when none.</summary>
        private Result FindTaskKey(int activityDefinitionKey, out int key)
        {
            Result r = Result.Success;
            key = 0;
            DBOperativeCollection oColSelect = new DBOperativeCollection();
            oColSelect.Add(new IDOperativeByCommonID(m_Family, "TaskDefinition.TaskDefinitionKey"));
            DBOperativeCollection oColWhere = new DBOperativeCollection();
            oColWhere.Add(new IDOperativeByCommonID(m_Family, "TaskDefinition.Code", ComparisonOperator.EqualTo, Code));
            oColWhere.Add(new IDOperativeByCommonID(m_Family, "TaskDefinition.ActivityDefinitionKey", ComparisonOperator.EqualTo, activityDefinitionKey));
            DataSetPager ds = null;
            r = LaborUsageSearch.Select(User, m_Family, new string[] { "TaskDefinition" }, oColSelect, oColWhere, ref ds);
            if (r.IsSuccess && ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                key = Converter.CastToInt(ds.Tables[0].Rows[0][0]);
            }
            return r;
        }
    }

    /// <summary>
    /// A work order (table WorkOrder), found by its number, with its activity.
    /// </summary>
    [Serializable]
    public class WorkOrder : Component, IWorkOrder
    {
        private readonly Activity m_Activity = new Activity();
        /// <summary>The number the activity was last loaded for.</summary>
        private int m_LoadedNumber;

        public int WorkOrderKey { get; set; }
        public int WorkOrderNumber { get; set; }
        public string Description { get; set; }
        public Activity Activity { get { return m_Activity; } }

        protected override string KeyProperty { get { return "WorkOrderKey"; } }
        protected override string IDProperty { get { return "WorkOrderNumber"; } }

        /// <summary>
        /// The activity of the work order whose number is set now: when the number changed since
        /// the last load (a number typed in a form), the work order is loaded again first.
        /// </summary>
        IActivity IWorkOrder.Activity
        {
            get
            {
                if (WorkOrderNumber != m_LoadedNumber)
                    Load();
                return m_Activity;
            }
        }

        /// <summary>Loads the work order by WorkOrderNumber; NoDataFound when there is none.</summary>
        public override Result Load()
        {
            Result r = Result.Success;
            int number = WorkOrderNumber;
            m_LoadedNumber = number;
            WorkOrderKey = 0;
            m_Activity.ActivityKey = 0;
            m_Activity.ActivityDefinitionKey = 0;
            if (number == 0)
                return Result.NoDataFound;
            r = LoadByID();
            if (r.IsSuccess && !r.IsNoDataFound && WorkOrderKey == 0)
                r = Result.NoDataFound;
            m_LoadedNumber = WorkOrderNumber;
            return r;
        }

        public override Result LoadByKey()
        {
            Result r = base.LoadByKey();
            m_LoadedNumber = WorkOrderNumber;
            return r;
        }

        public override Result Clear()
        {
            Result r = base.Clear();
            m_LoadedNumber = 0;
            return r;
        }
    }

    /// <summary>
    /// Work order labor (table LaborCost): an employee's hours charged to a work order and
    /// optionally one of its tasks.
    /// </summary>
    [Serializable]
    public class LaborCost : Component, ILaborCost
    {
        private const string m_Family = "WorkManagement";
        private const string m_Component = "LaborCost";

        private readonly Employee m_Employee = new Employee();
        private readonly WorkOrder m_WorkOrder = new WorkOrder();
        private readonly TaskDefinition m_Task = new TaskDefinition();
        private readonly PayType m_PayType = new PayType();
        private readonly JobClassification m_JobClassification = new JobClassification();
        private readonly BudgetNumber m_SourceBudgetKey = new BudgetNumber();
        private readonly BudgetNumber m_DestinationBudgetKey = new BudgetNumber();

        public int CostKey { get; set; }
        public Employee Employee { get { return m_Employee; } }
        /// <summary>Column WorkOrderKey; resolved by WorkOrderNumber.</summary>
        public WorkOrder WorkOrder { get { return m_WorkOrder; } }
        /// <summary>Column TaskKey; resolved by Code (within the parent activity's definition).</summary>
        public TaskDefinition Task { get { return m_Task; } }
        public DateTime ChargeDateTime { get; set; }
        public DateTime ChargeDateTimeEnd { get; set; }
        public double HoursWorked { get; set; }
        public double Rate { get; set; }
        public PayType PayType { get { return m_PayType; } }
        public JobClassification JobClassification { get { return m_JobClassification; } }
        public string Comments { get; set; }
        public BudgetNumber SourceBudgetKey { get { return m_SourceBudgetKey; } }
        public BudgetNumber DestinationBudgetKey { get { return m_DestinationBudgetKey; } }

        ITaskDefinition ILaborCost.Task { get { return m_Task; } }
        IWorkOrder ILaborCost.WorkOrder { get { return m_WorkOrder; } }

        protected override string KeyProperty { get { return "CostKey"; } }
        protected override string IDProperty { get { return null; } }

        /// <summary>Adds the charge as a new row.</summary>
        public Result AddWorkOrderLaborUsage()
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
        /// Work order labor by employee ID, department, section (exact, or LIKE with % or ?) and
        /// charge date range. Column 0 is the CostKey; the hours column is named USAGE.
        /// </summary>
        public Result SearchWorkOrderLaborUsage(string employeeID, string department, string section, DateTime from, DateTime to, ref DataSetPager ds)
        {
            DBOperativeCollection oColSelect = new DBOperativeCollection();
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".CostKey", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".Employee.EmployeeID", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".Employee.Contact.Identity.FullName", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".ChargeDateTime", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".ChargeDateTimeEnd", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".HoursWorked", "USAGE"));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".WorkOrder.WorkOrderNumber", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".Task.Code", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".PayType.Code", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".JobClassification.Code", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".Rate", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".SourceBudgetKey.Code", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".DestinationBudgetKey.Code", null));
            oColSelect.Add(LaborUsageSearch.Column(m_Family, m_Component + ".Comments", null));

            string[] parts = new string[] { "WorkOrder", "Task", "PayType", "JobClassification", "SourceBudgetKey", "DestinationBudgetKey" };
            return LaborUsageSearch.Search(User, m_Family, m_Component, "ChargeDateTime", "ChargeDateTimeEnd", oColSelect, parts,
                employeeID, department, section, from, to, ref ds);
        }
    }

    /// <summary>Work order lookup: number (column 0, the row key) and description.</summary>
    public class WorkOrderPopupApplet : SearchApplet
    {
        protected override string SearchFamily { get { return "WorkManagement"; } }
        protected override string[] SearchColumns
        {
            get { return new string[] { "WorkOrder.WorkOrderNumber", "WorkOrder.Description" }; }
        }

        public override Result InitView()
        {
            return base.InitView(true, true, null);
        }
    }

    /// <summary>
    /// Task lookup for one activity definition: key (column 0, the row key), code (column 1,
    /// what the caller takes) and description.
    /// </summary>
    public class TaskMilestonePopupApplet : SearchApplet
    {
        private const string m_STATE_ActivityDefinitionKey = "ActivityDefinitionKey";

        protected override string SearchFamily { get { return "WorkManagement"; } }
        protected override string[] SearchColumns
        {
            get { return new string[] { "TaskDefinition.TaskDefinitionKey", "TaskDefinition.Code", "TaskDefinition.Description" }; }
        }

        /// <summary>Keeps the activity definition key and shows its tasks.</summary>
        public override Result InitView(object activityDefinitionKey)
        {
            SaveStateValue(m_STATE_ActivityDefinitionKey, Converter.CastToInt(activityDefinitionKey));
            return base.InitView(true, true, null);
        }

        protected override void CleanUpStateSettings()
        {
            ClearStateValue(m_STATE_ActivityDefinitionKey);
            base.CleanUpStateSettings();
        }

        /// <summary>Searches only the tasks of the kept activity definition.</summary>
        protected override Result PerformSearch(DBOperativeCollection wheres, bool substitute)
        {
            DBOperativeCollection oWheres = new DBOperativeCollection();
            if (wheres != null)
                oWheres.AddRange(wheres);
            oWheres.Add(new IDOperativeByCommonID("WorkManagement", "TaskDefinition.ActivityDefinitionKey", ComparisonOperator.EqualTo,
                Converter.CastToInt(GetStateValue(m_STATE_ActivityDefinitionKey))));
            return base.PerformSearch(oWheres, substitute);
        }
    }
}
