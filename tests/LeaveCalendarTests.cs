/*
 * Drives the leave calendar populator through the ICalendarPopulator interface against a fresh
 * Database per test. It checks the summary items, one text per day, and the detail items, one per
 * record, that it fills into collections bounded by a first and last day. Each test adds leave and
 * other-time rows for several employees, some outside the asked-for employees or range, then
 * asserts exactly which items appear. xUnit makes a new instance per test, so the field
 * initialisers give each test its own database, and Dispose removes it.
 */
using System;
using System.Linq;
using Welririx.Core.Calendar;
using Welririx.Resources;
using Xunit;

namespace Welririx.Tests
{
    /// <summary>J17: the leave calendar populator, called as the platform calendar calls it.</summary>
    [Collection("database")]
    public class LeaveCalendarTests : IDisposable
    {
        private readonly Database m_Db = new Database();
        private readonly ICalendarPopulator m_Calendar = new EmployeeLeaveCalendarApplet();
        /// <summary>
        /// The month the summary and detail tests read; both ends are inclusive, as the last-day
        /// row shows.
        /// </summary>
        private static readonly DateTime First = new DateTime(2026, 12, 1), Last = new DateTime(2026, 12, 31);

        public void Dispose() { m_Db.Dispose(); }

        [Fact]
        public void SummaryCountsLeavePerStartDayIncludingTheLastDay()
        {
            // E100's two-day leave counts once, on its start day; E200's afternoon sick leave adds
            // the second count on that same day.
            m_Db.AddLeave("E100", new DateTime(2026, 12, 3), new DateTime(2026, 12, 4), 16, "VAC");
            m_Db.AddLeave("E200", new DateTime(2026, 12, 3, 13, 0, 0), new DateTime(2026, 12, 3), 4, "SICK");
            // Starting at 8:00 on the range's last day checks that rows after midnight on the end
            // day are still counted.
            m_Db.AddLeave("E100", new DateTime(2026, 12, 31, 8, 0, 0), new DateTime(2026, 12, 31), 8, "VAC");
            // E300 is not asked for, so this row must add nothing.
            m_Db.AddLeave("E300", new DateTime(2026, 12, 10), new DateTime(2026, 12, 10), 8, "VAC");
            // The expected items hold no other-time entry, so this training row must not show once
            // leave is found for the asked-for employees.
            m_Db.AddOther("E100", new DateTime(2026, 12, 5), new DateTime(2026, 12, 5), 8, "TRN");

            var items = new SummaryCalendarItemCollection(First, Last);
            Assert.True(m_Calendar.GetSummaryCalendarItems(items, new[] { "E100", "E200" }, false, false).IsSuccess);

            // Two employees on the 3rd and one on the 31st; days without leave get no item at all.
            Assert.Equal(new[] { "2026-12-03 2 on leave", "2026-12-31 1 on leave" },
                items.Select(i => i.Day.ToString("yyyy-MM-dd") + " " + i.Text).ToArray());
        }

        [Fact]
        public void SummaryShowsOtherTimeOnlyWhereNoLeaveIsFound()
        {
            m_Db.AddOther("E200", new DateTime(2026, 12, 7), new DateTime(2026, 12, 7), 8, "ADM");
            // E300's leave falls on the same day, but E300 is not asked for, so it must not hide
            // E200's other time.
            m_Db.AddLeave("E300", new DateTime(2026, 12, 7), new DateTime(2026, 12, 7), 8, "VAC");

            var items = new SummaryCalendarItemCollection(First, Last);
            m_Calendar.GetSummaryCalendarItems(items, new[] { "E200" }, false, false);

            Assert.Equal("2026-12-07 1 on other time", items.Single().Day.ToString("yyyy-MM-dd") + " " + items.Single().Text);
        }

        [Fact]
        public void RangeIsWidenedToWholeDays()
        {
            m_Db.AddLeave("E100", new DateTime(2026, 12, 3, 7, 0, 0), new DateTime(2026, 12, 3), 8, "VAC");
            m_Db.AddLeave("E100", new DateTime(2026, 12, 4, 23, 0, 0), new DateTime(2026, 12, 4), 1, "VAC");

            // The range starts at noon on the 3rd, after the 7:00 row, and ends at 9:00 on the
            // 4th, before the 23:00 row; both days appear only if the range is widened to whole
            // days.
            var items = new SummaryCalendarItemCollection(new DateTime(2026, 12, 3, 12, 0, 0), new DateTime(2026, 12, 4, 9, 0, 0));
            m_Calendar.GetSummaryCalendarItems(items, new[] { "E100" }, false, false);

            Assert.Equal(new[] { 3, 4 }, items.Select(i => i.Day.Day).ToArray());
        }

        [Fact]
        public void DetailGivesOneItemPerLeaveAndOtherRecord()
        {
            m_Db.AddLeave("E100", new DateTime(2026, 12, 3), new DateTime(2026, 12, 4), 16, "VAC");
            m_Db.AddOther("E200", new DateTime(2026, 12, 31, 9, 0, 0), new DateTime(2026, 12, 31, 17, 0, 0), 8, "TRN");
            // E300 is not asked for, so its sick day must give no item.
            m_Db.AddLeave("E300", new DateTime(2026, 12, 3), new DateTime(2026, 12, 3), 8, "SICK");
            // This date lies just past the range, so it must give no item.
            m_Db.AddLeave("E100", new DateTime(2027, 1, 1), new DateTime(2027, 1, 1), 8, "SICK");

            var items = new DetailCalendarItemCollection(First, Last);
            Assert.True(m_Calendar.GetDetailCalendarItems(items, new[] { "E100", "E200" }, false, false).IsSuccess);

            // Sorted because item order is not asserted. Leave descriptions read "Leave: " plus
            // the code, and other time shows the bare labor code.
            Assert.Equal(new[] { "E100 Leave Leave: VAC 2026-12-03 2026-12-04", "E200 Other time TRN 2026-12-31 2026-12-31" },
                items.Select(i => i.EmployeeID + " " + i.Type + " " + i.Description + " " + i.Start.ToString("yyyy-MM-dd") + " " + i.End.ToString("yyyy-MM-dd"))
                    .OrderBy(s => s).ToArray());
        }

        [Fact]
        public void ItemsCoverEveryRowWhenTheyAreMoreThanAPage()
        {
            // 56 rows, more than a page of the data layer (50).
            DateTime first = new DateTime(2027, 2, 1), last = new DateTime(2027, 2, 28);
            // 28 days times two employees gives 56 rows.
            for (DateTime day = first; day <= last; day = day.AddDays(1))
            {
                m_Db.AddLeave("E100", day, day, 8, "VAC");
                m_Db.AddLeave("E200", day, day, 8, "SICK");
            }

            var summary = new SummaryCalendarItemCollection(first, last);
            m_Calendar.GetSummaryCalendarItems(summary, new[] { "E100", "E200" }, false, false);
            var detail = new DetailCalendarItemCollection(first, last);
            m_Calendar.GetDetailCalendarItems(detail, new[] { "E100", "E200" }, false, false);

            // Every day must show both employees, so rows past the first page must have been read
            // as well.
            Assert.Equal(28, summary.Count(i => i.Text == "2 on leave"));
            Assert.Equal(56, detail.Count);
        }

        [Fact]
        public void NoEmployeesGiveNoItems()
        {
            m_Db.AddLeave("E100", new DateTime(2026, 12, 3), new DateTime(2026, 12, 3), 8, "VAC");
            var items = new SummaryCalendarItemCollection(First, Last);
            // An empty employee list yields no items, even though leave exists in the range.
            m_Calendar.GetSummaryCalendarItems(items, new string[0], false, false);
            Assert.Empty(items);
        }
    }
}
