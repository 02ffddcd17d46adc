/*
 * Drives the employee timesheet page through a Browser that posts the same fields and event names
 * the page's script sends, then reads grids, values and messages back from the returned HTML.
 * AddLeave, AddOther and Search each fill one form and post its event, and Column takes one cell
 * index from every row of a grid. Each Post changes the Browser's form and HTML, so the calls on
 * one Browser build on each other, and a tab's fields exist only after Tab has loaded it. Database
 * rows persist across tests, while form state starts fresh with every Open.
 */
using System.Linq;
using Xunit;

namespace Welririx.Tests
{
    /// <summary>
    /// J1-J10 and J16 through the running site, as the page's script posts them. Each test works
    /// in a year of its own, so the tests share the site's database without meeting.
    /// </summary>
    [Collection("site")]
    public class TimesheetPageTests
    {
        /// <summary>
        /// The shared site fixture: Browser is built on it, and Query runs SQL straight against the
        /// site's database.
        /// </summary>
        private readonly SiteFixture m_Site;
        public TimesheetPageTests(SiteFixture site) { m_Site = site; }

        /// <summary>
        /// A new Browser per test, so form state never carries between tests; only database rows
        /// do.
        /// </summary>
        private Browser Open() { return new Browser(m_Site).Open("/Resources/EmployeeTimesheet.aspx"); }

        private static Browser AddLeave(Browser b, string employee, string from, string to, string hours, string type = "VAC")
        {
            // The leave form's fields exist only once its tab is loaded. The tab is opened only
            // when no posted key ends with the field id, because reloading a tab clears its form,
            // as J3 shows.
            if (b.Form.Keys.All(k => !k.EndsWith("ebEmployeeLeaveEmployeeID"))) b.Tab("tpEmployeeLeave");
            // The type defaults to VAC; J5 passes an unknown type to check that it is refused.
            b.Set("ebEmployeeLeaveEmployeeID", employee).Set("ebEmployeeLeaveLeaveDateFrom", from).Set("ebEmployeeLeaveLeaveDateTo", to)
                .Set("ebEmployeeLeaveLeaveHours", hours).Set("ebEmployeeLeaveLeaveType", type);
            // The add event is posted with the add button as sender; the tests then expect the
            // page to have searched again with the current date range.
            return b.Post("AddEmployeeLeaveLaborUsage", "ebEmployeeLeaveButtonAddSelected");
        }

        private static Browser AddOther(Browser b, string employee, string from, string to, string hours)
        {
            // The same tab check as AddLeave, for the other-time form.
            if (b.Form.Keys.All(k => !k.EndsWith("ebEmployeeOtherEmployeeID"))) b.Tab("tpEmployeeOther");
            // Pay type REG and labor type TRN are fixed here, and J9 reads TRN back in the edit
            // dialog.
            b.Set("ebEmployeeOtherEmployeeID", employee).Set("ebEmployeeOtherChargeDateFrom", from).Set("ebEmployeeOtherChargeDateTo", to)
                .Set("ebEmployeeOtherWorkHours", hours).Set("ebEmployeeOtherPayType", "REG").Set("ebLaborType", "TRN");
            return b.Post("AddEmployeeOtherLaborUsage", "ebEmployeeOtherButtonAddSelected");
        }

        /// <summary>
        /// Department and section default to empty and are sent that way, so they do not narrow the
        /// search; empty dates leave that end of the range open.
        /// </summary>
        private static Browser Search(Browser b, string employee, string from, string to, string department = "", string section = "")
        {
            b.Set("ebEmployeeID", employee).Set("ebDepartment", department).Set("ebSection", section)
                .Set("ebChargeDateFrom", from).Set("ebChargeDateTo", to);
            return b.Post("PerformSearchWithClear", "button1");
        }

        /// <summary>Sets the search's date range, which the search after an add also uses.</summary>
        private static Browser Dates(Browser b, string from, string to)
        {
            return b.Set("ebChargeDateFrom", from).Set("ebChargeDateTo", to);
        }

        private static string[] Column(Browser b, string grid, int column)
        {
            // Column 0 holds the row key used for edit and delete, 1 the employee ID and 5 the
            // hours.
            return b.Rows(grid).Select(r => r[column]).ToArray();
        }

        [Fact]
        public void J1_PageShowsSearchTabsAndTheLicenceFreeSummaryGrids()
        {
            Browser b = Open();
            // Each id is only looked up with NameOf, and its result is discarded.
            foreach (string id in new[] { "ebEmployeeID", "ebDepartment", "ebSection", "ebChargeDateFrom", "ebChargeDateTo", "ebTotalHours" })
                b.NameOf(id);
            foreach (string tab in new[] { "Summary", "Work Order", "Service Request", "Employee Leave", "Employee Other", "Asset Inspection Labor Cost" })
                Assert.Contains(">" + tab + "</a>", b.Html);
            Assert.Contains("gdEmployeeLeaveLaborUsageSummary", b.Html);
            Assert.Contains("gdEmployeeOtherLaborUsageSummary", b.Html);
            // No module licence is purchased, so their summary grids are taken off the page.
            Assert.DoesNotContain("gdWorkOrderLaborUsageSummary", b.Html);
            Assert.DoesNotContain("gdServiceRequestLaborUsageSummary", b.Html);
            // The unlicensed grid also stays away after a summary search posts back.
            Assert.DoesNotContain("gdWorkOrderLaborUsageSummary", b.Post("PerformSearchWithClear", "button1").Html);
        }

        [Fact]
        public void J2_SummarySearchFillsLeaveAndOtherGridsAndTotalHours()
        {
            Browser b = Open();
            // E200's row and a row of other time let the summary search below show that it filters
            // by employee and covers both kinds of row.
            AddLeave(b, "E100", "2031-03-02", "2031-03-02", "8");
            AddLeave(b, "E200", "2031-03-03", "2031-03-03", "4");
            AddOther(b, "E100", "2031-03-04", "2031-03-04", "2.5");
            b.Tab("tpSummary");
            Search(b, "E100", "2031-03-01", "2031-03-31");
            // The cells from columns 1, 2 and 5 are joined, so this checks the employee, the next
            // column and the hours of the only E100 leave row.
            Assert.Equal(new[] { "E100 Alice Moreno 8" }, b.Rows("gdEmployeeLeaveLaborUsageSummary").Select(r => r[1] + " " + r[2] + " " + r[5]).ToArray());
            Assert.Equal(new[] { "2.5" }, Column(b, "gdEmployeeOtherLaborUsageSummary", 5));
            // 8 leave hours plus 2.5 other hours gives 10.5; E200's 4 hours are left out by the
            // employee filter.
            Assert.Equal("10.5", b.Value("ebTotalHours"));
        }

        [Fact]
        public void TotalHoursCountEveryPageOfTheResult()
        {
            // More rows than a page (PageSize 50 in Web.config): the grid shows one page, the
            // total is summed in the database.
            m_Site.Query("INSERT INTO Employee (EmployeeID) VALUES ('E900')");
            // Days 1 to 60 after 2046-01-01 give 60 rows of 1.5 hours each, inserted with SQL
            // rather than through the page.
            for (int day = 1; day <= 60; day++)
                m_Site.Query("INSERT INTO EmployeeLeave (EmployeeKey, LeaveDateTime, LeaveHours) SELECT EmployeeKey, @p0, 1.5 FROM Employee WHERE EmployeeID = 'E900'",
                    new System.DateTime(2046, 1, 1).AddDays(day).ToString("yyyy-MM-dd HH:mm:ss"));
            // Both dates are empty, so the range is open at both ends and all 60 rows match.
            Browser b = Search(Open(), "E900", "", "");
            // Only 50 of the 60 rows come back in the grid.
            Assert.Equal(50, b.Rows("gdEmployeeLeaveLaborUsageSummary").Count);
            // The total still counts all 60 rows: 60 × 1.5 = 90.
            Assert.Equal("90", b.Value("ebTotalHours"));
        }

        [Fact]
        public void SearchMatchesExactlyOrByWildcard()
        {
            Browser b = Open();
            AddLeave(b, "E100", "2032-03-02", "2032-03-02", "1");
            AddLeave(b, "E200", "2032-03-02", "2032-03-02", "2");
            AddLeave(b, "E300", "2032-03-02", "2032-03-02", "4");
            b.Tab("tpSummary");
            // '?' stands for one character, so E?00 finds all three. The result is sorted because
            // the grid's order is not what is tested.
            Assert.Equal(new[] { "E100", "E200", "E300" }, Column(Search(b, "E?00", "2032-03-01", "2032-03-31"), "gdEmployeeLeaveLaborUsageSummary", 1).OrderBy(x => x));
            // '%' stands for any run of characters, so E2% finds only E200.
            Assert.Equal(new[] { "E200" }, Column(Search(b, "E2%", "2032-03-01", "2032-03-31"), "gdEmployeeLeaveLaborUsageSummary", 1));
            // Without a wildcard the ID must match exactly, so E20 finds nothing.
            Assert.Empty(Column(Search(b, "E20", "2032-03-01", "2032-03-31"), "gdEmployeeLeaveLaborUsageSummary", 1));
            // A department alone, with an empty employee ID, finds E100 and E200 but not E300.
            Assert.Equal(new[] { "E100", "E200" }, Column(Search(b, "", "2032-03-01", "2032-03-31", "pw"), "gdEmployeeLeaveLaborUsageSummary", 1).OrderBy(x => x));
            // Department and section wildcards used together narrow the result to E300.
            Assert.Equal(new[] { "E300" }, Column(Search(b, "", "2032-03-01", "2032-03-31", "P?", "G%"), "gdEmployeeLeaveLaborUsageSummary", 1));
            // With no employee or department filter, the total covers all three rows: 1 + 2 + 4 =
            // 7.
            Assert.Equal("7", Search(b, "", "2032-03-01", "2032-03-31").Value("ebTotalHours"));
        }

        [Fact]
        public void SearchDateEndsAreOpenWhenEmptyAndToTakesRowsWithoutEnd()
        {
            // The earliest and the latest rows of all the tests, so the open ends meet no others.
            Browser b = Open();
            // One row runs from 10 to 12 May; the next has no To date.
            AddLeave(b, "E300", "2000-05-10", "2000-05-12", "24");
            AddLeave(b, "E300", "2099-05-20", "", "8");
            b.Tab("tpSummary");
            string grid = "gdEmployeeLeaveLaborUsageSummary";
            // Only a From date is given, so the 2000 row is left out and the open-ended row is
            // found.
            Assert.Equal(new[] { "8" }, Column(Search(b, "E300", "2099-01-01", ""), grid, 5));
            Assert.Equal(new[] { "24" }, Column(Search(b, "E300", "", "2000-12-31"), grid, 5));
            // The To bound is inclusive: a search ending on 2000-05-12 finds the row that ends
            // that day.
            Assert.Equal(new[] { "24" }, Column(Search(b, "E300", "", "2000-05-12"), grid, 5));
            // A To of 05-11 finds nothing, even though the row starts on 05-10, so the bound is
            // compared with the row's end date.
            Assert.Empty(Column(Search(b, "E300", "", "2000-05-11"), grid, 5));
            // The row with no end still matches a range that closes on its start date.
            Assert.Equal(new[] { "8" }, Column(Search(b, "E300", "2099-05-01", "2099-05-20"), grid, 5));
            string[] all = Column(Search(b, "E300", "", ""), grid, 5);
            Assert.Contains("24", all);
            Assert.Contains("8", all);
        }

        [Fact]
        public void J3_TabLoadsOnceClearsItsFormSetsRequiredAndReloadsMarkedGrid()
        {
            Browser b = Open();
            b.Tab("tpEmployeeLeave");
            // Opening the leave tab marks its required fields with the wx-req span.
            Assert.Contains("<span class=\"wx-req\">", b.Html);
            // An empty event name posted through button1 is a plain postback; the employee ID
            // typed into the form must survive it.
            Dates(b, "2034-01-01", "2034-12-31").Set("ebEmployeeLeaveEmployeeID", "E100").Set("ebEmployeeLeaveLeaveDateFrom", "2034-01-05").Post("", "button1");
            Assert.Equal("E100", b.Value("ebEmployeeLeaveEmployeeID"));
            // Leaving the tab and coming back reloads it, and that clears its form.
            b.Tab("tpSummary").Tab("tpEmployeeLeave");
            Assert.Equal("", b.Value("ebEmployeeLeaveEmployeeID"));
            AddLeave(b, "E200", "2034-01-05", "2034-01-05", "6");
            // The add searched on the leave tab, which marks the summary grid for a reload.
            b.Tab("tpSummary");
            // The summary grid shows the new 6-hour row on its own; no search is posted on the
            // summary tab.
            Assert.Equal(new[] { "6" }, Column(b, "gdEmployeeLeaveLaborUsageSummary", 5));
        }

        [Fact]
        public void J4_SearchOnADetailTabFillsThatTabsGrid()
        {
            Browser b = Dates(Open(), "2035-01-01", "2035-12-31");
            AddOther(b, "E200", "2035-02-01", "2035-02-01", "3");
            b.Tab("tpEmployeeLeave");
            AddLeave(b, "E200", "2035-02-02", "2035-02-02", "5");
            // On the leave tab the search fills the leave detail grid, which gets only the 5-hour
            // leave row, not the 3-hour other row.
            Search(b, "E200", "2035-02-01", "2035-02-28");
            Assert.Equal(new[] { "5" }, Column(b, "gdEmployeeLeaveLaborUsage", 5));
            b.Tab("tpEmployeeOther");
            // The same search on the other tab fills that tab's grid instead.
            Assert.Equal(new[] { "3" }, Column(Search(b, "E200", "2035-02-01", "2035-02-28"), "gdEmployeeOtherLaborUsage", 5));
        }

        [Fact]
        public void J5_AddLeaveValidatesAsksForLongRangesAndSearchesAgain()
        {
            Browser b = Dates(Open(), "2036-01-01", "2036-12-31");
            AddLeave(b, "E100", "2036-04-01", "2036-04-01", "8");
            // After an add, the search box holds the added employee, so the repeated search finds
            // the new row.
            Assert.Equal("E100", b.Value("ebEmployeeID"));
            Assert.Equal(new[] { "8" }, Column(Search(b, "E100", "2036-01-01", "2036-12-31"), "gdEmployeeLeaveLaborUsage", 5));

            // Required fields.
            AddLeave(b, "E100", "2036-04-02", "2036-04-02", "");
            // Message with an id reads the validation text attached to that field.
            Assert.Equal("Required", b.Message("ebEmployeeLeaveLeaveHours"));
            // End before start: the message is on the From box.
            AddLeave(b, "E100", "2036-04-05", "2036-04-02", "8");
            Assert.Equal("The leave date To must not be earlier than the leave date From.", b.Message("ebEmployeeLeaveLeaveDateFrom"));
            // An unknown leave type is refused.
            AddLeave(b, "E100", "2036-04-02", "2036-04-02", "8", "NOPE");
            // Still one row, so the blank-hours, reversed-date and unknown-type adds saved
            // nothing.
            Assert.Single(Column(Search(b, "E100", "2036-01-01", "2036-12-31"), "gdEmployeeLeaveLaborUsage", 5));

            // 15 days are added at once, 16 ask first.
            AddLeave(b, "E100", "2036-05-01", "2036-05-15", "120");
            AddLeave(b, "E100", "2036-06-01", "2036-06-16", "128");
            // Message with no id reads the page-level prompt shown before a 16-day range is saved.
            Assert.Equal("The range covers 16 days. Do you want to continue?", b.Message());
            // Answering No leaves the range unsaved.
            b.Post("OnConfirmAddEmployeeLeaveDays", "", "No");
            // The same add, confirmed with Yes, saves the range.
            AddLeave(b, "E100", "2036-06-01", "2036-06-16", "128").Post("OnConfirmAddEmployeeLeaveDays", "", "Yes");
            // One row per add, whatever its length, and 128 appears once, so the No answer saved
            // nothing.
            Assert.Equal(new[] { "8", "120", "128" }, Column(Search(b, "E100", "2036-01-01", "2036-12-31"), "gdEmployeeLeaveLaborUsage", 5));
        }

        [Fact]
        public void BudgetNumbersAreCheckedSavedAndClearedOnTabChange()
        {
            Browser b = Dates(Open(), "2047-01-01", "2047-12-31").Tab("tpEmployeeLeave");
            b.Set("uccLeaveSource_v_ebBudgetNumber", "B-9999");
            AddLeave(b, "E100", "2047-02-01", "2047-02-01", "8");
            // An unknown budget number blocks the add, and no row is saved.
            Assert.Equal("Unknown budget number", b.Message("uccLeaveSource_v_ebBudgetNumber"));
            Assert.Empty(b.Rows("gdEmployeeLeaveLaborUsage"));
            b.Set("uccLeaveSource_v_ebBudgetNumber", "B-1000").Set("uccLeaveDest_v_ebBudgetNumber", "b-2000");
            AddLeave(b, "E100", "2047-02-01", "2047-02-01", "8");
            // The lower-case b-2000 is saved and shown as B-2000 in column 10; the source number
            // is in column 9.
            Assert.Equal(new[] { "B-1000 B-2000" }, b.Rows("gdEmployeeLeaveLaborUsage").Select(r => r[9] + " " + r[10]).ToArray());
            b.Tab("tpSummary").Tab("tpEmployeeLeave");
            // Changing tabs clears the budget number along with the rest of the form.
            Assert.Equal("", b.Value("uccLeaveSource_v_ebBudgetNumber"));
        }

        [Fact]
        public void J6_EditLeaveInTheDialogThenUpdateOrCancel()
        {
            Browser b = Dates(Open(), "2037-01-01", "2037-12-31");
            AddLeave(b, "E300", "2037-07-01", "2037-07-01", "8");
            // The single row's key comes from column 0 and is passed to the edit event.
            string key = b.Rows("gdEmployeeLeaveLaborUsage").Single()[0];
            // Dialog switches to the Browser of the page the edit event opened.
            Browser dialog = b.Post("EditEmployeeLeaveLaborUsage", "gdEmployeeLeaveLaborUsage", key).Dialog();
            Assert.Contains("UpdateEmployeeLeave.aspx", dialog.Url);
            Assert.Equal("8", dialog.Value("ebEmployeeLeaveLeaveHours"));
            Assert.Equal("VAC", dialog.Value("ebEmployeeLeaveLeaveType"));
            dialog.Set("ebEmployeeLeaveLeaveHours", "6").Set("EmployeeLeaveComments", "half day").Post("UpdateEmployeeLeaveLaborUsage", "btnUpdate");
            // Done hands control back to the parent, whose grid already shows 6 without a new
            // search.
            dialog.Done(b);
            Assert.Equal(new[] { "6" }, Column(b, "gdEmployeeLeaveLaborUsage", 5));

            dialog = b.Post("EditEmployeeLeaveLaborUsage", "gdEmployeeLeaveLaborUsage", key).Dialog();
            // Cancel drops the edited 1; the search below confirms that 6 is still stored.
            dialog.Set("ebEmployeeLeaveLeaveHours", "1").Post("OnCancel", "btnCancel").Done(b);
            Assert.Equal(new[] { "6" }, Column(Search(b, "E300", "2037-01-01", "2037-12-31"), "gdEmployeeLeaveLaborUsage", 5));
        }

        [Fact]
        public void EmptiedCodeInTheEditDialogRemovesThePart()
        {
            // The classification code is set on the tab before the add, so the saved row carries a
            // classification key.
            Browser b = Dates(Open(), "2048-01-01", "2048-12-31").Tab("tpEmployeeLeave").Set("ebEmployeeLeaveJobClassification", "LAB");
            AddLeave(b, "E200", "2048-03-01", "2048-03-01", "8");
            string key = b.Rows("gdEmployeeLeaveLaborUsage").Single()[0];
            Assert.Equal(new[] { "2" }, m_Site.Query("SELECT JobClassificationKey FROM EmployeeLeave WHERE CostKey = @p0", key));
            b.Post("EditEmployeeLeaveLaborUsage", "gdEmployeeLeaveLaborUsage", key).Dialog()
                .Set("ebEmployeeLeaveJobClassification", "").Post("UpdateEmployeeLeaveLaborUsage", "btnUpdate");
            // Emptying the code in the dialog clears the stored key instead of keeping the old
            // one.
            Assert.Equal(new[] { "" }, m_Site.Query("SELECT JobClassificationKey FROM EmployeeLeave WHERE CostKey = @p0", key));
        }

        [Fact]
        public void J7_DeleteLeaveFromSummaryAndFromItsTab()
        {
            Browser b = Dates(Open(), "2038-01-01", "2038-01-31");
            AddLeave(b, "E200", "2038-01-01", "2038-01-01", "1");
            AddLeave(b, "E200", "2038-01-02", "2038-01-02", "2");
            AddLeave(b, "E200", "2038-01-03", "2038-01-03", "3");
            string[] keys = Column(b, "gdEmployeeLeaveLaborUsage", 0);
            // Deleting from the detail grid posts the key as the fourth argument, with an empty
            // third.
            b.Post("DeleteEmployeeLeaveRecord", "gdEmployeeLeaveLaborUsage", "", keys[0]);
            Assert.Equal(new[] { "2", "3" }, Column(b, "gdEmployeeLeaveLaborUsage", 5));
            b.Tab("tpSummary");
            // After the delete, the total of the two remaining rows is 2 + 3 = 5.
            Assert.Equal("5", Search(b, "E200", "2038-01-01", "2038-01-31").Value("ebTotalHours"));
            // The summary grid uses its own delete event name.
            b.Post("DeleteEmployeeLeaveLaborUsage", "gdEmployeeLeaveLaborUsageSummary", "", keys[1]);
            Assert.Equal(new[] { "3" }, Column(b, "gdEmployeeLeaveLaborUsageSummary", 5));
            // The total falls to 3 in the same postback, with no new search.
            Assert.Equal("3", b.Value("ebTotalHours"));
        }

        [Fact]
        public void J8_AddOtherTimeValidatesAndSearchesAgain()
        {
            Browser b = Dates(Open(), "2039-01-01", "2039-12-31");
            AddOther(b, "E100", "2039-02-01", "2039-02-01", "7.5");
            Assert.Equal(new[] { "7.5" }, Column(b, "gdEmployeeOtherLaborUsage", 5));
            // Reversed charge dates put the message on the From box, as for leave.
            AddOther(b, "E100", "2039-02-03", "2039-02-01", "7.5");
            Assert.Equal("The charge date To must not be earlier than the charge date From.", b.Message("ebEmployeeOtherChargeDateFrom"));
            // The labor type and the To date are cleared here, and only the labor type is
            // reported.
            b.Set("ebLaborType", "").Set("ebEmployeeOtherChargeDateTo", "").Post("AddEmployeeOtherLaborUsage", "ebEmployeeOtherButtonAddSelected");
            Assert.Equal("Required", b.Message("ebLaborType"));
            // 1 to 20 March is 20 days, above the 15 added without a prompt, so the add is
            // confirmed with Yes.
            AddOther(b, "E100", "2039-03-01", "2039-03-20", "80").Post("OnConfirmAddEmployeeOtherDays", "", "Yes");
            // Only the first add and the confirmed range were saved.
            Assert.Equal(new[] { "7.5", "80" }, Column(Search(b, "E100", "2039-01-01", "2039-12-31"), "gdEmployeeOtherLaborUsage", 5));
        }

        [Fact]
        public void J9_EditOtherTimeInTheDialog()
        {
            Browser b = Dates(Open(), "2040-01-01", "2040-12-31");
            AddOther(b, "E300", "2040-02-01", "2040-02-01", "4");
            string key = b.Rows("gdEmployeeOtherLaborUsage").Single()[0];
            Browser dialog = b.Post("EditEmployeeOtherLaborUsage", "gdEmployeeOtherLaborUsage", key).Dialog();
            Assert.Equal("TRN", dialog.Value("ebLaborType"));
            dialog.Set("ebEmployeeOtherWorkHours", "5").Set("ebLaborType", "ADM").Post("UpdateEmployeeOtherLaborUsage", "btnUpdate").Done(b);
            // Column 5 shows the new hours and column 7 the new labor type.
            Assert.Equal(new[] { "5 ADM" }, b.Rows("gdEmployeeOtherLaborUsage").Select(r => r[5] + " " + r[7]).ToArray());
        }

        [Fact]
        public void J10_DeleteOtherTimeFromSummaryAndFromItsTab()
        {
            Browser b = Dates(Open(), "2041-01-01", "2041-12-31");
            AddOther(b, "E300", "2041-01-01", "2041-01-01", "1");
            AddOther(b, "E300", "2041-01-02", "2041-01-02", "2");
            string[] keys = Column(b, "gdEmployeeOtherLaborUsage", 0);
            b.Post("DeleteEmployeeOtherRecord", "gdEmployeeOtherLaborUsage", "", keys[0]);
            Assert.Equal(new[] { "2" }, Column(b, "gdEmployeeOtherLaborUsage", 5));
            b.Tab("tpSummary");
            // The search reloads the summary grid, and the last key is then deleted from it.
            Search(b, "E300", "2041-01-01", "2041-01-31").Post("DeleteEmployeeOtherLaborUsage", "gdEmployeeOtherLaborUsageSummary", "", keys[1]);
            // No rows remain after both deletes.
            Assert.Empty(Column(b, "gdEmployeeOtherLaborUsageSummary", 5));
        }

        [Fact]
        public void J16_ClearEmptiesTheSearchTheAddFormsAndTheGrids()
        {
            Browser b = AddLeave(Open(), "E100", "2042-02-01", "2042-02-01", "3");
            // The summary search fills the summary grid for 2042.
            Search(b.Tab("tpSummary"), "E100", "2042-01-01", "2042-12-31");
            b.Tab("tpEmployeeLeave").Set("ebEmployeeLeaveEmployeeID", "E100").Set("ebEmployeeLeaveLeaveHours", "3");
            // Searching on the leave tab fills its detail grid, while the summary grid keeps its
            // earlier rows.
            Search(b, "E100", "2042-01-01", "2042-12-31");
            Assert.Single(b.Rows("gdEmployeeLeaveLaborUsageSummary"));
            Assert.Single(b.Rows("gdEmployeeLeaveLaborUsage"));
            // One clear posts back for the whole page.
            b.Post("OnClear", "btnClear");
            // The search fields and the leave add form are emptied together.
            foreach (string id in new[] { "ebEmployeeID", "ebChargeDateFrom", "ebEmployeeLeaveEmployeeID", "ebEmployeeLeaveLeaveHours" })
                Assert.Equal("", b.Value(id));
            // Both the summary grid and the detail grid are emptied too.
            Assert.Empty(b.Rows("gdEmployeeLeaveLaborUsageSummary"));
            Assert.Empty(b.Rows("gdEmployeeLeaveLaborUsage"));
        }
    }
}
