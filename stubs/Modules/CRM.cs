// Stand-in for the Customer Service module: service request labor cost and the service request lookup.
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data.Paging;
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
}
