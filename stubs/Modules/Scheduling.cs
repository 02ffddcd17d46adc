// Stand-in for the platform calendar's populator contract and its items, and for the Resources
// Manager's employee schedules (read from the leave and other-time records).
using System;
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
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

    /// <summary>Summary items of a calendar range.</summary>
    public class SummaryCalendarItemCollection : List<SummaryCalendarItem>, ISummaryCalendarItemCollection
    {
        public SummaryCalendarItemCollection(DateTime begin, DateTime end) { BeginRange = begin; EndRange = end; }
        public DateTime BeginRange { get; private set; }
        public DateTime EndRange { get; private set; }
    }

    /// <summary>Detail items of a calendar range.</summary>
    public class DetailCalendarItemCollection : List<DetailCalendarItem>, IDetailCalendarItemCollection
    {
        public DetailCalendarItemCollection(DateTime begin, DateTime end) { BeginRange = begin; EndRange = end; }
        public DateTime BeginRange { get; private set; }
        public DateTime EndRange { get; private set; }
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

    /// <summary>One leave or other-time record seen as a schedule.</summary>
    [Serializable]
    public class EmployeeSchedule : IEmployeeSchedule
    {
        public ScheduleSource Source { get; set; }
        public DateTime ScheduledStartDateTime { get; set; }
        public DateTime ScheduledCompletionDateTime { get; set; }
        public Employee Employee { get; set; }
        public IEmployeeLeave EmployeeLeave { get; set; }
        public IEmployeeOther EmployeeOther { get; set; }
    }

    /// <summary>
    /// Employee schedules read from the EmployeeSchedule view (leave and other-time records),
    /// each with its source record loaded.
    /// </summary>
    [Serializable]
    public class EmployeeScheduleCollection : Component, IEmployeeScheduleCollection
    {
        private const string m_Family = "ResourcesManager.Scheduling";
        private readonly List<IEmployeeSchedule> m_Items = new List<IEmployeeSchedule>();

        protected override string TableName { get { return "EmployeeSchedule"; } }
        protected override string KeyProperty { get { return "EmployeeScheduleKey"; } }
        protected override string IDProperty { get { return null; } }

        public int Count { get { return m_Items.Count; } }

        /// <summary>
        /// Reads the schedules matching the where clauses (common IDs under EmployeeSchedule) and
        /// adds them to the collection. NoDataFound when none matched.
        /// </summary>
        public Result Load(DBOperativeCollection wheres)
        {
            Result r = Result.Success;
            DBOperativeCollection oColSelect = new DBOperativeCollection();
            oColSelect.Add(new IDOperativeByCommonID(m_Family, "EmployeeSchedule.SourceKey"));
            oColSelect.Add(new IDOperativeByCommonID(m_Family, "EmployeeSchedule.ScheduledStartDateTime"));
            oColSelect.Add(new IDOperativeByCommonID(m_Family, "EmployeeSchedule.ScheduledCompletionDateTime"));
            oColSelect.Add(new IDOperativeByCommonID(m_Family, "EmployeeSchedule.EmployeeLeave"));
            oColSelect.Add(new IDOperativeByCommonID(m_Family, "EmployeeSchedule.EmployeeOther"));
            DataSetPager ds = null;
            r = LaborUsageSearch.Select(User, m_Family, new string[] { "EmployeeSchedule.Employee" }, oColSelect,
                wheres ?? new DBOperativeCollection(), ref ds, true);
            if (!r.IsSuccess || ds == null || ds.Tables.Count == 0)
                return r;

            foreach (System.Data.DataRow row in ds.Tables[0].Rows)
            {
                EmployeeSchedule es = new EmployeeSchedule();
                es.ScheduledStartDateTime = Converter.ConvertToType<DateTime>(row[1]);
                es.ScheduledCompletionDateTime = Converter.ConvertToType<DateTime>(row[2]);
                int sourceKey = Converter.CastToInt(row[0]);
                if (Converter.CastToInt(row[3]) == 1)
                {
                    EmployeeLeave oLeave = new EmployeeLeave();
                    oLeave.User = User;
                    oLeave.CostKey = sourceKey;
                    r += oLeave.LoadByKey();
                    es.Source = ScheduleSource.__Leave;
                    es.EmployeeLeave = oLeave;
                    es.Employee = oLeave.Employee;
                }
                else
                {
                    EmployeeOther oOther = new EmployeeOther();
                    oOther.User = User;
                    oOther.CostKey = sourceKey;
                    r += oOther.LoadByKey();
                    es.Source = ScheduleSource.__Other;
                    es.EmployeeOther = oOther;
                    es.Employee = oOther.Employee;
                }
                m_Items.Add(es);
            }
            if (r.IsSuccess && m_Items.Count == 0)
                r += Result.NoDataFound;
            return r;
        }

        /// <summary>Empties the collection.</summary>
        public override Result Clear()
        {
            m_Items.Clear();
            return Result.Success;
        }

        public IEnumerator<IEmployeeSchedule> GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
