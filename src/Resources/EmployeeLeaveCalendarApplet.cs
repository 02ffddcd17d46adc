/*
 * Fills calendar views with employee leave and other absence from schedule records. The summary
 * method loads leave schedules for the given employees within the calendar's date range and adds
 * one localized "count" item per day. Only when that load fails or finds nothing does it repeat
 * the process for other-absence schedules. The detail method loads both kinds in one query and
 * adds one item per schedule, typed by its source. If the employee array is empty, neither method
 * does anything and both return success. The remaining interface methods take no action.
 */
using System; 
using System.Collections;
using System.Resources;
using System.Web; 
using System.Web.UI.HtmlControls; 

using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Search;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Calendar;
using Welririx.ResourcesManager;
using Welririx.ResourcesManager.Scheduling;


namespace Welririx.Resources
{
    /// <summary>
    ///		Summary description for EmployeeLeaveCalendarApplet.
    /// </summary>
    public class EmployeeLeaveCalendarApplet : ContainedVisualApplet, ICalendarPopulator
    { 
        public EmployeeLeaveCalendarApplet ()
        {
        }

        #region ICalendarPopulator Interface
        /// <summary>
        /// Counts schedules per day in the calendar. A null oEmployeeIds array throws at the Length
        /// check.
        /// </summary>
        public Result GetSummaryCalendarItems(ISummaryCalendarItemCollection oItems, string[] oEmployeeIds, bool showCompleted, bool showUnassigned)
        {
            Result res = Result.Success;
            string sDisplay = "EmployeeMonthDisplay_Leave"; 	
            
            if (oEmployeeIds.Length > 0)
            {
                IEmployeeScheduleCollection oEmployeeSchedules;
                // The ids are copied into an ArrayList, and that list is the value given to the In
                // criterion below.
                ArrayList alEmpId = new ArrayList();

                foreach (string empID in oEmployeeIds)
                {
                    alEmpId.Add(empID);
                }

                oEmployeeSchedules = (IEmployeeScheduleCollection)NewComponent("Welririx.ResourcesManager.Scheduling.EmployeeScheduleCollection");

                DBOperativeCollection dbos;

                // Must convert DateTime before creating critiera.
                // this allows the use of the RoundTrip (RT) DateTime unit even on regional database
                // where precision may not be setup properly. 
                dbos = new DBOperativeCollection();
                // The range is widened to whole days. For example, a range of 3 Mar 14:00 to 5 Mar
                // 09:00 becomes 3 Mar 00:00:00 to 5 Mar 23:59:59.
                dbos.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "EmployeeSchedule.ScheduledStartDateTime", ComparisonOperator.GreaterThanEquals, new DateTime(oItems.BeginRange.Year, oItems.BeginRange.Month, oItems.BeginRange.Day, 0, 0, 0)));
                dbos.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "EmployeeSchedule.ScheduledStartDateTime", ComparisonOperator.LessThanEquals, new DateTime(oItems.EndRange.Year, oItems.EndRange.Month, oItems.EndRange.Day, 23, 59, 59)));
                // Restricts this first query to schedules flagged as leave.
                dbos.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "EmployeeSchedule.EmployeeLeave", ComparisonOperator.Equals, 1));
                dbos.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "EmployeeSchedule.Employee.EmployeeID", ComparisonOperator.In, alEmpId));

                res += oEmployeeSchedules.Load(dbos);

                // The result only reflects the Load call, because res starts as Success.
                if (res.IsSuccess && oEmployeeSchedules.Count > 0)
                {
                    // The end day is included, as the query reaches 23:59:59 of it. For example,
                    // with a range of the 1st to the 31st, items are added for the 1st to the 31st.
                    for (DateTime dt = oItems.BeginRange; dt.Date <= oItems.EndRange.Date; dt = dt.AddDays(1))
                    {
                        int count = 0;
                        // Each day rescans every schedule. For example, 31 days with 40 schedules
                        // make 1,240 date comparisons.
                        foreach (IEmployeeSchedule es in oEmployeeSchedules)
                        {
                            // Schedules are grouped by their start date only, so a schedule that
                            // spans several days is counted on its first day alone.
                            if (es.ScheduledStartDateTime.Date == dt.Date)
                            {
                                count++;
                            }
                        }
                        if (count > 0)
                        {
                            // The key must be reset on every day, because LoadLocalString replaced
                            // sDisplay with the previous day's formatted text through ref.
                            sDisplay = "EmployeeMonthDisplay_Leave";
                            LoadLocalString(ref sDisplay, sDisplay, new string[] { count.ToString() });
                            oItems.Add(new SummaryCalendarItem(dt, sDisplay));
                        }
                    }
                }
                else
                {
                    // Reached when the leave load failed or returned no rows. In that case other
                    // absences are shown instead, so the two kinds never appear together in the
                    // summary.
                    oEmployeeSchedules.Clear();

                    dbos = new DBOperativeCollection();
                    dbos.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "EmployeeSchedule.ScheduledStartDateTime", ComparisonOperator.GreaterThanEquals, new DateTime(oItems.BeginRange.Year, oItems.BeginRange.Month, oItems.BeginRange.Day, 0, 0, 0)));
                    dbos.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "EmployeeSchedule.ScheduledStartDateTime", ComparisonOperator.LessThanEquals, new DateTime(oItems.EndRange.Year, oItems.EndRange.Month, oItems.EndRange.Day, 23, 59, 59)));
                    // Same criteria as the leave query, except it filters on the other-absence
                    // flag.
                    dbos.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "EmployeeSchedule.EmployeeOther", ComparisonOperator.Equals, 1));
                    dbos.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "EmployeeSchedule.Employee.EmployeeID", ComparisonOperator.In, alEmpId));

                    res += oEmployeeSchedules.Load(dbos);

                    if (res.IsSuccess && oEmployeeSchedules.Count > 0)
                    {
                        for (DateTime dt = oItems.BeginRange; dt.Date <= oItems.EndRange.Date; dt = dt.AddDays(1))
                        {
                            int count = 0;
                            foreach (IEmployeeSchedule es in oEmployeeSchedules)
                            {
                                if (es.ScheduledStartDateTime.Date == dt.Date)
                                {
                                    count++;
                                }
                            }
                            if (count > 0)
                            {
                                // The key is reset here for the same ref reason, but uses the
                                // "other" display text.
                                sDisplay = "EmployeeMonthDisplay_Other";
                                LoadLocalString(ref sDisplay, sDisplay, new string[] { count.ToString() });
                                oItems.Add(new SummaryCalendarItem(dt, sDisplay));
                            }
                        }
                    }
                }

            }
            return res;
        }

        /// <summary>
        /// Returns one detail item per leave or other-absence schedule. The returned Result is
        /// the schedule load's.
        /// </summary>
        public Result GetDetailCalendarItems(IDetailCalendarItemCollection oItems, string[] oEmployeeIds, bool showCompleted, bool showUnassigned)
        {
            Result res = Result.Success;
            string sType = "EmployeeDailyType";
            string sDescription = "EmployeeDailyDesc";

            if (oEmployeeIds.Length > 0)
            {
                DetailCalendarItem dci;
                IEmployeeScheduleCollection oEmployeeSchedules;
                ArrayList alEmpId = new ArrayList();

                foreach (string empID in oEmployeeIds)
                {
                    alEmpId.Add(empID);
                }

                // The collection is null-checked only in this method.
                oEmployeeSchedules = (IEmployeeScheduleCollection)NewComponent("Welririx.ResourcesManager.Scheduling.EmployeeScheduleCollection");

                if (oEmployeeSchedules != null)
                {
                    oEmployeeSchedules.Clear();
                    DBOperativeCollection dbos = new DBOperativeCollection();
                    DBOperativeCollection dbos2 = new DBOperativeCollection();
                    
                    #region Criteria
                    dbos.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "EmployeeSchedule.ScheduledStartDateTime", ComparisonOperator.GreaterThanEquals, new DateTime(oItems.BeginRange.Year, oItems.BeginRange.Month, oItems.BeginRange.Day, 0, 0, 0)));
                    dbos.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "EmployeeSchedule.ScheduledStartDateTime", ComparisonOperator.LessThanEquals, new DateTime(oItems.EndRange.Year, oItems.EndRange.Month, oItems.EndRange.Day, 23, 59, 59)));
                    dbos.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "EmployeeSchedule.Employee.EmployeeID", ComparisonOperator.In, alEmpId));
                    dbos2.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "EmployeeSchedule.EmployeeLeave", ComparisonOperator.Equals, 1));
                    dbos2.Add(new IDOperativeByCommonID("ResourcesManager.Scheduling", "EmployeeSchedule.EmployeeOther", ComparisonOperator.Equals, 1));
                    // Gives date range AND employee AND (leave OR other): dbos2 is joined with Or,
                    // then attached to the outer list with And.
                    dbos.Add(new IDOpNestCollection(dbos2, Concatinator.Or, Concatinator.And));
                    #endregion

                    res += oEmployeeSchedules.Load(dbos);

                    // Items are built from whatever was loaded, whether or not the load reported
                    // success.
                    if (oEmployeeSchedules.Count > 0)
                    {
                        foreach (IEmployeeSchedule es in oEmployeeSchedules)
                        {
                            // The type and description come from the schedule's Source. Schedules
                            // from any other source add no item.
                            if (es.Source == (ScheduleSource.__Leave))
                            {
                                sType = "EmployeeDailyType_Leave";
                                // Both keys are reset on each schedule, because the ref calls
                                // overwrite sType and sDescription with localized text.
                                LoadLocalString(ref sType, sType, new string[] { });
                                sDescription = "EmployeeDailyDesc_Leave";
                                // The leave type code is substituted into the localized
                                // description.
                                LoadLocalString(ref sDescription, sDescription, new string[] { es.EmployeeLeave.LeaveType.Code });

                                // The item key is passed as an empty string, and the item spans
                                // the schedule's start to completion time.
                                dci = new DetailCalendarItem("", es.ScheduledStartDateTime, es.ScheduledCompletionDateTime,
                                    sType, es.Employee.EmployeeID, sDescription);
                                oItems.Add(dci);
                            }
                            else if (es.Source == (ScheduleSource.__Other))
                            {
                                sType = "EmployeeDailyType_Other";
                                LoadLocalString(ref sType, sType, new string[] { });
                                // For other absences, the labor type code itself is used as the
                                // description, without localization.
                                sDescription = es.EmployeeOther.LaborType.Code;
                                dci = new DetailCalendarItem("", es.ScheduledStartDateTime, es.ScheduledCompletionDateTime,
                                    sType, es.Employee.EmployeeID, sDescription);
                                oItems.Add(dci);
                            }
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Nothing to set up, so this returns success at once.
        /// </summary>
        public override Result InitView()
        {
            return Result.Success;
        }

        /// <summary>
        /// Zooming on an item has no effect here.
        /// </summary>
        public Result OnZoom(string sKey)
        {
            return Result.Success;
        }
        
        /// <summary>
        /// Rescheduling is not acted on, and the items collection is left unchanged.
        /// </summary>
        public Result OnRescheduleItem(string key, string empid, DateTime startDate, IDetailCalendarItemCollection items)
        {
            return Result.Success;
        }
        #endregion
    }
}
