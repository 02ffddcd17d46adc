/*
 * Declares what other code uses of an other-time charge; PayType, Rate, JobClassification and
 * Comments are on EmployeeOther only, so they cannot be reached through this interface.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data.Paging;

namespace Welririx.Resources
{
    /// <summary>
    /// An employee's other (non-leave) time charge.
    /// </summary>
    public interface IEmployeeOther : IComponent
    {
        int CostKey { get; set; }
        Employee Employee { get; }
        DateTime ChargeDateTime { get; set; }
        DateTime ChargeDateTimeEnd { get; set; }
        double WorkHours { get; set; }
        LaborType LaborType { get; }
        BudgetNumber SourceBudgetNumber { get; }
        BudgetNumber DestBudgetNumber { get; }
        Result CalculateHoursWorked(double hours, double days, double percentageHours, ref double hoursWorked);
        Result AddEmployeeOtherLaborUsage();
        Result UpdateEmployeeOtherLaborUsage();
        Result DeleteCost();
        /// <summary>
        /// Unlike the leave search, the pager comes back through an out parameter, so the caller
        /// needs no pager of its own beforehand.
        /// </summary>
        Result SearchEmployeeOtherLaborUsage(string sEmployeeID, string sDepartment, string sSection, DateTime dtChargeDateFrom, DateTime dtChargeDateTo, out DataSetPager ds);
    }
}
