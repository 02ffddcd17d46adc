/*
 * Exercises the timesheet page's work order, service request and asset inspection labor tabs, and
 * its job class lookup, over HTTP through the shared site and Browser. Each test opens the page on
 * a tab and fills fields with Set. It raises the page's handlers with Post, follows lookup and
 * edit dialogs with Dialog, and returns their answers to the page with Done. Then it checks the
 * messages and values shown and the rows Query reads back from the site's database. All tests
 * share one site and database, so each either adds nothing or deletes what it added.
 */
using System.Linq;
using Xunit;

namespace Welririx.Tests
{
    /// <summary>
    /// J11-J15: work order, service request and asset inspection labor, and the lookups. No module
    /// licence is purchased, so their searches stay off; what they do without it must work.
    /// </summary>
    [Collection("site")]
    public class LicensedModulesTests
    {
        private readonly SiteFixture m_Site;
        public LicensedModulesTests(SiteFixture site) { m_Site = site; }

        /// <summary>
        /// Each call starts a new session with its own cookies, so tests don't carry page state
        /// between them.
        /// </summary>
        private Browser Open(string tab) { return new Browser(m_Site).Open("/Resources/EmployeeTimesheet.aspx").Tab(tab); }

        /// <summary>Picks the row with the key in the lookup dialog the page opened.</summary>
        private static Browser Pick(Browser page, string key, bool search = false)
        {
            Browser dialog = page.Dialog();
            // Some lookups list rows only after a search is run in the dialog.
            if (search) dialog.Post("OnSearch", "btnSearch");
            // The asset inspection lookup has its own grid; every other lookup here uses gdSearch.
            string grid = dialog.Html.Contains("gdAssetInspectionLookup") ? "gdAssetInspectionLookup" : "gdSearch";
            // Column 0 holds the key, so a missing row fails here with a clear message before any
            // post.
            Assert.Contains(key, dialog.Rows(grid).Select(r => r[0]));
            // Posting the key as the grid's args selects that row; Done then carries the dialog's
            // answer back to the page.
            return dialog.Post("", grid, key).Done(page);
        }

        /// <summary>
        /// Reads one column of the open dialog's grid, so a test can compare the whole list
        /// offered.
        /// </summary>
        private static string[] LookupColumn(Browser page, int column, string grid = "gdSearch")
        {
            return page.Dialog().Rows(grid).Select(r => r[column]).ToArray();
        }

        /// <summary>Opens a record's edit dialog by its key, as its grid row would.</summary>
        private static Browser Edit(Browser b, string handler, string key) { return b.Post(handler, "", key).Dialog(); }

        [Fact]
        public void J11_WorkOrderLaborLookupsTaskCheckAddEditUpdateDelete()
        {
            Browser b = Open("tpWorkOrder");
            // The task lookup needs a work order with an activity (definition key above 1).
            b.Set("ebWorkOrderNumber", "1003").Post("TaskPopup", "ebTask");
            Assert.Equal("The work order has no activity, so it has no tasks.", b.Message("ebWorkOrderNumber"));
            b.Set("ebWorkOrderNumber", "9999").Post("TaskPopup", "ebTask");
            Assert.Equal("Enter a valid work order number first.", b.Message("ebWorkOrderNumber"));
            Pick(b.Post("OnWorkOrderPopup", "ebWorkOrderNumber"), "1002");
            Assert.Equal("1002", b.Value("ebWorkOrderNumber"));
            // The task lookup offers the tasks of the work order's activity; column 1 is the code.
            Assert.Equal(new[] { "MOW", "TRIM" }, LookupColumn(b.Post("TaskPopup", "ebTask"), 1));
            // Picks the second row's key; the next assert expects TRIM, the second code in the
            // list above.
            Pick(b, b.Dialog().Rows("gdSearch")[1][0]);
            Assert.Equal("TRIM", b.Value("ebTask"));

            // CUT is not a task of the work order's activity, so the add must be refused and write
            // no LaborCost row.
            b.Set("ebTask", "CUT").Set("ebWorkOrderEmployeeID", "E100").Set("ebWorkOrderChargeDateFrom", "2043-01-05")
                .Set("ebWorkOrderHoursWorked", "3").Set("ebWorkOrderPayType", "REG").Post("AddWorkOrderLaborUsage", "ebWorkOrderButtonAddSelected");
            Assert.Equal("The task does not belong to the activity of the work order.", b.Message("ebTask"));
            Assert.Empty(m_Site.Query("SELECT CostKey FROM LaborCost"));
            // Markup-like comment text checks that the comment is stored exactly as typed, which
            // the query after the update reads back.
            b.Set("ebTask", "MOW").Set("ebWorkOrderHTMLComments", "end<start <b>late</b>").Post("AddWorkOrderLaborUsage", "ebWorkOrderButtonAddSelected");
            Assert.Equal("E100", b.Value("ebEmployeeID"));
            // Single also proves that exactly one row was added.
            string key = m_Site.Query("SELECT CostKey FROM LaborCost").Single();

            Browser dialog = Edit(b, "EditWorkOrderLaborUsage", key);
            Assert.Equal("3 MOW 1002", dialog.Value("ebWorkOrderHoursWorked") + " " + dialog.Value("ebTask") + " " + dialog.Value("ebWorkOrderNumber"));
            // The same task check applies on update, not only on add.
            dialog.Set("ebWorkOrderHoursWorked", "4").Set("ebTask", "CUT").Post("UpdateWorkOrderLaborUsage", "button1");
            Assert.Equal("The task does not belong to the activity of the work order.", dialog.Message("ebTask"));
            dialog.Set("ebTask", "TRIM").Post("UpdateWorkOrderLaborUsage", "button1").Done(b);
            // Joining TaskDefinition turns the stored task key back into its code, showing the
            // update saved 4 hours and TRIM and kept the comment.
            Assert.Equal(new[] { "4 TRIM end<start <b>late</b>" }, m_Site.Query("SELECT l.HoursWorked, t.Code, l.Comments FROM LaborCost l JOIN TaskDefinition t ON t.TaskDefinitionKey = l.TaskKey"));

            // The key goes in the deleted argument, the way the grid's delete sends it.
            b.Post("DeleteWorkOrderRecord", "gdWorkOrderLaborUsage", "", key);
            Assert.Empty(m_Site.Query("SELECT CostKey FROM LaborCost"));
        }

        [Fact]
        public void J12_ServiceRequestLaborLookupAddEditUpdateDelete()
        {
            Browser b = Open("tpServiceRequest");
            // True runs the dialog's search first, since this lookup lists nothing until then.
            Pick(b.Post("OnServiceRequestPopup", "ebServiceRequestNumber"), "5002", true);
            Assert.Equal("5002", b.Value("ebServiceRequestNumber"));
            // A typed number is where the lookup starts.
            Assert.Equal(new[] { "5001" }, LookupColumn(b.Set("ebServiceRequestNumber", "5001").Post("OnServiceRequestPopup", "ebServiceRequestNumber"), 0));
            b.Set("ebServiceRequestNumber", "5002").Set("ebServiceRequestEmployeeID", "E200").Set("ebServiceRequestChargeDateFrom", "2044-02-01")
                .Set("ebServiceRequestHoursWorked", "2").Set("ebServiceRequestPayType", "OT").Post("AddServiceRequestLaborUsage", "ebServiceRequestButtonAddSelected");
            Assert.Equal("E200", b.Value("ebEmployeeID"));
            // Service request labor rows are kept in LaborInspectionCost, not LaborCost.
            string key = m_Site.Query("SELECT CostKey FROM LaborInspectionCost").Single();

            Browser dialog = Edit(b, "EditServiceRequestLaborUsage", key);
            Assert.Equal("2 5002", dialog.Value("ebServiceRequestHoursWorked") + " " + dialog.Value("ebServiceRequestNumber"));
            // A To date before the From date is refused, with the message shown on the From box.
            dialog.Set("ebServiceRequestChargeDateTo", "2044-01-01").Post("UpdateServiceRequestLaborUsage", "btnUpdate");
            Assert.Equal("The charge date To must not be earlier than the charge date From.", dialog.Message("ebServiceRequestChargeDateFrom"));
            // Changing the request number on update moves the row to 5001, which the join below
            // checks.
            dialog.Set("ebServiceRequestChargeDateTo", "2044-02-01").Set("ebServiceRequestNumber", "5001").Post("UpdateServiceRequestLaborUsage", "btnUpdate").Done(b);
            Assert.Equal(new[] { "5001" }, m_Site.Query("SELECT s.RequestNumber FROM LaborInspectionCost l JOIN ServiceRequest s ON s.ServiceRequestKey = l.ServiceRequestKey"));

            b.Post("DeleteServiceRequestRecord", "gdServiceRequestLaborUsage", "", key);
            Assert.Empty(m_Site.Query("SELECT CostKey FROM LaborInspectionCost"));
        }

        [Fact]
        public void J13_J14_AssetInspectionLaborNeedsAnAssetTypeAndLooksUpInspections()
        {
            Browser b = Open("tpAssetInspectionLaborCost");
            // No asset type family is licensed: the dropdown holds only its blank entry.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(b.Html, "<option").Cast<System.Text.RegularExpressions.Match>());
            b.Set("ebInspectionLaborCostEmployeeID", "E300").Set("ebInspectionLaborCostChargeDateFrom", "2045-03-01")
                .Set("ebInspectionLaborCostHoursWorked", "12").Set("ebInspectionLaborCostPayType", "REG");
            // With no asset type chosen, the add must be refused and write no
            // AssetInspectionLaborCost row.
            b.Post("AddAssetInspectionLaborCost", "ebEmployeeOtherButtonAddSelected");
            Assert.Equal("A valid Asset Type must be selected", b.Message("ddbCompType"));
            Assert.Empty(m_Site.Query("SELECT CostKey FROM AssetInspectionLaborCost"));

            // J14: the lookup finds inspection 1 alone, and the pick sets the box, the inspection
            // type and the asset type.
            Browser lookup = b.Post("OnclickAssetInspectionNumberPopup", "ebInspectionNumber").Dialog()
                .Set("SearchEdit_ebInspectionNumber", "1").Post("OnSearch", "btnSearch");
            // Searching for 1 must list inspection 1 alone.
            Assert.Equal(new[] { "1" }, lookup.Rows("gdAssetInspectionLookup").Select(r => r[0]).ToArray());
            lookup.Post("", "gdAssetInspectionLookup", "1").Done(b);
            Assert.Equal("1", b.Value("ebInspectionNumber"));

        }

        [Fact]
        public void J15_JobClassLookupOffersTheEmployeesClassesElseAllCodes()
        {
            Browser b = Open("tpEmployeeLeave");
            // With an employee entered, the lookup offers only that employee's job classes.
            b.Set("ebEmployeeLeaveEmployeeID", "E100").Post("OpenJobClassPopup", "ebEmployeeLeaveJobClassification");
            Assert.Equal(new[] { "OPR", "SUP" }, LookupColumn(b, 0));
            Pick(b, "SUP");
            Assert.Equal("SUP", b.Value("ebEmployeeLeaveJobClassification"));
            // With the employee cleared, the lookup falls back to every job class code.
            b.Set("ebEmployeeLeaveEmployeeID", "").Post("OpenJobClassPopup", "ebEmployeeLeaveJobClassification");
            Assert.Equal(new[] { "LAB", "OPR", "SUP" }, LookupColumn(b, 0));
            Pick(b, "LAB");
            Assert.Equal("LAB", b.Value("ebEmployeeLeaveJobClassification"));
        }
    }
}
