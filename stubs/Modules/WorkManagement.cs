// Stand-in for the Work Management module: work order labor cost, work orders with their
// activity, task definitions, and the work order and task lookups.
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data.Paging;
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
}
