// Stand-in for the platform calendar's populator contract and its items, and for the Resources
// Manager's employee schedules (read from the leave and other-time records).
using System;
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Resources;

namespace Welririx.Core.Calendar
{
    public class SummaryCalendarItem
    {
        public SummaryCalendarItem(DateTime day, string text) { Day = day; Text = text; }
        public DateTime Day { get; private set; }
        public string Text { get; private set; }
    }

    public class DetailCalendarItem
    {
        public DetailCalendarItem(string key, DateTime start, DateTime end, string type, string employeeId, string description)
        {
            Key = key; Start = start; End = end; Type = type; EmployeeID = employeeId; Description = description;
        }
        public string Key { get; private set; }
        public DateTime Start { get; private set; }
        public DateTime End { get; private set; }
        public string Type { get; private set; }
        public string EmployeeID { get; private set; }
        public string Description { get; private set; }
    }

    public interface ISummaryCalendarItemCollection : IList<SummaryCalendarItem>
    {
        DateTime BeginRange { get; }
        DateTime EndRange { get; }
    }

    public interface IDetailCalendarItemCollection : IList<DetailCalendarItem>
    {
        DateTime BeginRange { get; }
        DateTime EndRange { get; }
    }

    public interface ICalendarPopulator
    {
        Result GetSummaryCalendarItems(ISummaryCalendarItemCollection oItems, string[] oEmployeeIds, bool showCompleted, bool showUnassigned);
        Result GetDetailCalendarItems(IDetailCalendarItemCollection oItems, string[] oEmployeeIds, bool showCompleted, bool showUnassigned);
        Result OnZoom(string sKey);
        Result OnRescheduleItem(string key, string empid, DateTime startDate, IDetailCalendarItemCollection items);
    }
}

namespace Welririx.ResourcesManager.Scheduling
{
    public enum ScheduleSource { __Leave, __Other }

    public interface IEmployeeSchedule
    {
        ScheduleSource Source { get; }
        DateTime ScheduledStartDateTime { get; }
        DateTime ScheduledCompletionDateTime { get; }
        Employee Employee { get; }
        IEmployeeLeave EmployeeLeave { get; }
        IEmployeeOther EmployeeOther { get; }
    }

    public interface IEmployeeScheduleCollection : IComponent, IEnumerable<IEmployeeSchedule>
    {
        int Count { get; }
        Result Load(DBOperativeCollection wheres);
    }
}
