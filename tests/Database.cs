/*
 * Gives unit tests a throwaway SQLite database. The constructor points the static SqliteProvider
 * at a new temp file and the site's schema. The Add helpers insert leave and other-time rows
 * through the module's own classes. Dispose clears the provider's path and deletes the file.
 * Because the path lives in static properties, only one instance may be alive at a time, which is
 * why these tests share one collection.
 */
using System;
using System.IO;
using Welririx.Core.Data;
using Welririx.Core.Security;
using Welririx.Resources;
using Xunit;

namespace Welririx.Tests
{
    /// <summary>
    /// A fresh database made from the site's schema.sql, for tests that call the module's classes
    /// directly. Such tests share the provider's one path, so they run in one collection.
    /// </summary>
    public class Database : IDisposable
    {
        public ApplicationUser User { get; private set; }

        public Database()
        {
            // A GUID in the name keeps each test's file distinct, so a leftover file never carries
            // rows into another test.
            string path = Path.Combine(Path.GetTempPath(), "timesheet-unit-" + Guid.NewGuid().ToString("N") + ".db");
            SqliteProvider.SchemaPath = Path.Combine(SiteFixture.FindRoot(), "src", "App_Data", "schema.sql");
            SqliteProvider.DatabasePath = path;
            // One user is shared by every record the Add helpers create.
            User = new ApplicationUser();
        }

        public EmployeeLeave AddLeave(string employeeID, DateTime start, DateTime end, double hours, string leaveType)
        {
            var leave = new EmployeeLeave { User = User, LeaveDateTime = start, LeaveDateTimeEnd = end, LeaveHours = hours };
            leave.Employee.EmployeeID = employeeID;
            leave.LeaveType.Code = leaveType;
            // A refused insert fails the test here, so callers can assume the row exists.
            Assert.True(leave.AddEmployeeLeaveLaborUsage().IsSuccess);
            return leave;
        }

        public EmployeeOther AddOther(string employeeID, DateTime start, DateTime end, double hours, string laborType)
        {
            var other = new EmployeeOther { User = User, ChargeDateTime = start, ChargeDateTimeEnd = end, WorkHours = hours };
            other.Employee.EmployeeID = employeeID;
            other.LaborType.Code = laborType;
            // Pay type is fixed; the calendar tests only vary the labor type.
            other.PayType.Code = "REG";
            Assert.True(other.AddEmployeeOtherLaborUsage().IsSuccess);
            return other;
        }

        public void Dispose()
        {
            string path = SqliteProvider.DatabasePath;
            // Cleared before the delete, so no database stays set even when the delete throws.
            SqliteProvider.DatabasePath = null;
            // An IOException, such as the file still being open, is ignored; the unique name keeps
            // a leftover file harmless.
            try { File.Delete(path); } catch (IOException) { }
        }
    }

    [CollectionDefinition("database")]
    public class DatabaseCollection { }
}
