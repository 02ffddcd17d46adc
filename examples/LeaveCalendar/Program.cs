// Does the platform calendar's part, and no more: asks EmployeeLeaveCalendarApplet, as an
// ICalendarPopulator, for the summary and detail items of a range and prints them.
//   mono LeaveCalendar.exe FIRST-DAY LAST-DAY EMPLOYEE-ID... [--database FILE]
using System;
using System.Collections.Generic;
using System.Linq;
using Welririx.Core.Calendar;
using Welririx.Core.Data;
using Welririx.Resources;

namespace LeaveCalendar
{
    public static class Program
    {
        /// <summary>
        /// Takes the optional --database pair out of the arguments first, so the rest are
        /// positional: first day, last day, then one or more employee IDs.
        /// </summary>
        public static int Main(string[] args)
        {
            var rest = new List<string>(args);
            int db = rest.IndexOf("--database");
            if (db >= 0)
            {
                SqliteProvider.DatabasePath = System.IO.Path.GetFullPath(rest[db + 1]);
                // The schema file is always looked for beside the database file, under the name
                // schema.sql.
                SqliteProvider.SchemaPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(SqliteProvider.DatabasePath), "schema.sql");
                rest.RemoveRange(db, 2);
            }
            // Fewer than three positional arguments means no employee was given; exit code 2 marks
            // a usage error.
            if (rest.Count < 3)
            {
                Console.Error.WriteLine("usage: LeaveCalendar FIRST-DAY LAST-DAY EMPLOYEE-ID... [--database FILE]");
                return 2;
            }
            // DateTime.Parse reads the dates in the current culture and throws FormatException on
            // text it cannot read.
            DateTime first = DateTime.Parse(rest[0]);
            DateTime last = DateTime.Parse(rest[1]);
            string[] employees = rest.Skip(2).ToArray();

            ICalendarPopulator populator = new EmployeeLeaveCalendarApplet();
            var summary = new SummaryCalendarItemCollection(first, last);
            var detail = new DetailCalendarItemCollection(first, last);
            // A failed call is only reported on standard error; the items either call did add are
            // still printed and Main still returns 0.
            Report(populator.GetSummaryCalendarItems(summary, employees, false, false));
            Report(populator.GetDetailCalendarItems(detail, employees, false, false));

            Console.WriteLine("Summary");
            foreach (SummaryCalendarItem item in summary)
                Console.WriteLine("  {0:yyyy-MM-dd}  {1}", item.Day, item.Text);
            Console.WriteLine("Detail");
            foreach (DetailCalendarItem item in detail)
                Console.WriteLine("  {0:yyyy-MM-dd HH:mm} - {1:yyyy-MM-dd HH:mm}  {2}  {3}  {4}", item.Start, item.End, item.EmployeeID, item.Type, item.Description);
            return 0;
        }

        /// <summary>
        /// Prints the message of a failed result and ignores a successful one.
        /// </summary>
        private static void Report(Welririx.Core.Result r)
        {
            if (!r.IsSuccess) Console.Error.WriteLine(r.Message);
        }
    }
}
