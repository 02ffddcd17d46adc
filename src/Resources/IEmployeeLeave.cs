/*
 * Declares what other code uses of a leave charge: its key, employee, leave times and hours, leave
 * type, both budget numbers and the add, update, delete and search calls; Rate, JobClassification
 * and Comments are on EmployeeLeave only.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data.Paging;

namespace Welririx.Resources
{
    /// <summary>
    /// An employee's leave charge.
    /// </summary>
    public interface IEmployeeLeave : IComponent
    {
        int CostKey { get; set; }
        Employee Employee { get; }
        DateTime LeaveDateTime { get; set; }
        DateTime LeaveDateTimeEnd { get; set; }
        double LeaveHours { get; set; }
        LeaveType LeaveType { get; }
        BudgetNumber SourceBudgetNumber { get; }
        BudgetNumber DestBudgetNumber { get; }
        /// <summary>
        /// EmployeeLeave does not declare this method itself, so it must be inherited from
        /// Component.
        /// </summary>
        Result CalculateHoursWorked(double hours, double days, double percentageHours, ref double hoursWorked);
        Result AddEmployeeLeaveLaborUsage();
        Result UpdateEmployeeLeaveLaborUsage();
        Result DeleteCost();
        Result SearchEmployeeLeaveLaborUsage(string sEmployeeID, string sDepartment, string sSection, DateTime dtChargeDateFrom, DateTime dtChargeDateTo, ref DataSetPager ds);
    }
}
