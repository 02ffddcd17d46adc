/*
 * Runs an employee timesheet page whose tabs show labor hours for five categories (work order,
 * service request, employee leave, employee other, asset inspection), plus a Summary tab that
 * lists them all with a total. SetDefaultValues fills CompList with an add-form instance and an
 * edit instance of each category component, and works out three license flags that then travel
 * between requests through state. PerformSearch searches for the current tab, binds the grid,
 * stores the dataset in state and flags the matching grid on the other side as stale, and
 * OnSelectTabPage reloads that grid when its tab is opened. The Add, Edit/Update and Delete
 * handlers validate, save and then search again.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Security;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Messages;
using Welririx.UI.Web.Controls;
using Welririx.Core.Business;
using Welririx.CRM;
using Welririx.WorkManagement;
using Welririx.AssetManagement;

namespace Welririx.Resources
{
	/// <summary>
	/// Employee Timesheet Applet
	/// </summary>
	public class EmployeeTimesheetApplet : VisualApplet
	{
		#region Constants
        //ComponetList keys
        //===========================================
        private const String m_Employee = "Employee";
        /// <summary>
        /// Keys under which SetDefaultValues stores the add-form components in CompList. The delete
        /// handlers also pass these strings to PerformSearch to pick one Summary grid.
        /// SetTotalHours and SearchAssetInspectionLaborCost use them as prefixes of bound column
        /// names, as in "LaborCost.HoursWorked", so changing a value here changes those bindings
        /// too.
        /// </summary>
        private const String m_WorkOrderLaborCost = "LaborCost";
        private const String m_ServiceRequestLaborCost = "LaborInspectionCost";
        private const String m_EmployeeLeaveLaborCost = "EmployeeLeave";
        private const String m_EmployeeOtherLaborCost = "EmployeeOther";
        private const String m_AssetInspectionLaborCost = "AssetInspectionLaborCost";

        //Editing purpose only
        private const String m_WorkOrderLaborCostEdit = "LaborCostEdit";
        /// <summary>
        /// Keys for a second instance of each category component, used only by the Edit and Update
        /// handlers. A row opened for editing is loaded into these instances. The values typed on
        /// an add tab, held under the plain keys, therefore stay as they were while the modal
        /// update page is open and after it closes.
        /// </summary>
        private const String m_ServiceRequestLaborCostEdit = "LaborInspectionCostEdit";
        private const String m_EmployeeLeaveLaborCostEdit = "EmployeeLeaveEdit";
        private const String m_EmployeeOtherLaborCostEdit = "EmployeeOtherEdit";
        private const String m_AssetInspectionLaborCostEdit = "AssetInspectionLaborCostEdit";
        //===========================================

        private const String m_Moniker_Employee = "Welririx.Resources.Employee";
        /// <summary>
        /// Monikers handed to NewComponent. SetDefaultValues uses each category's moniker twice,
        /// once for the plain key and once for the Edit key. The search and delete handlers use it
        /// again to create a fresh instance on every call, so those calls never change the CompList
        /// instances.
        /// </summary>
        private const String m_Moniker_WorkOrderLaborCost = "Welririx.WorkManagement.LaborCost";
        private const String m_Moniker_ServiceRequestLaborCost = "Welririx.CRM.LaborInspectionCost";
        private const String m_Moniker_EmployeeLeaveLaborCost = "Welririx.Resources.EmployeeLeave";
        private const String m_Moniker_EmployeeOtherLaborCost = "Welririx.Resources.EmployeeOther";
        private const String m_Moniker_AssetInspectionLaborCost = "Welririx.AssetManagement.AssetInspectionLaborCost";

        //Pages
        //===========================================
        private const String m_Page_MainPage = "EmployeeTimesheet.aspx";
        /// <summary>
        /// Modal update pages that the Edit handlers open with OpenModalWindow at 600 by 466. While
        /// one is open, its name is kept under m_CurrentPage, and InitialLoad matches these names
        /// to skip the main-page tab setup. The Update handlers store the main page name again just
        /// before closing the modal.
        /// </summary>
        private const String m_Page_UpdateWorkOrder = "UpdateWorkOrder.aspx";
        private const String m_Page_UpdateServiceRequest = "UpdateServiceRequest.aspx";
        private const String m_Page_UpdateEmployeeLeave = "UpdateEmployeeLeave.aspx";
        private const String m_Page_UpdateEmployeeOther = "UpdateEmployeeOther.aspx";
        private const String m_Page_UpdateAssetInspectionLaborCost = "UpdateAssetInspectionLaborCost.aspx";

        //Tab pages
        //===========================================
        private const string m_TabPage_EmployeeLeave = "EmployeeTimesheetTab_EmployeeLeave.ascx";
        /// <summary>
        /// User controls for the tab pages, each resolved against PagePath. InitialLoad loads the
        /// Summary control into the Summary tab. The category controls are loaded later, when their
        /// tab is filled through the matching SwapTab_ handler.
        /// </summary>
        private const string m_TabPage_EmployeeOther = "EmployeeTimesheetTab_EmployeeOther.ascx";
        private const string m_TabPage_WorkOrder = "EmployeeTimesheetTab_WorkOrder.ascx";
        private const string m_TabPage_ServiceRequest = "EmployeeTimesheetTab_ServiceRequest.ascx";
        private const string m_TabPage_CDR = "EmployeeTimesheetTab_CDR.ascx";
        private const string m_TabPage_Summary = "EmployeeTimesheetTab_Summary.ascx";
        private const string m_TabPage_AssetInspectionLaborCost = "EmployeeTimesheetTab_AssetInspectionLaborCost.ascx";

        //Edit Box
        //===========================================
        private const string m_EditBox_EmployeeID = "ebEmployeeID";
        /// <summary>
        /// Names of the shared search filter boxes, which PerformSearch reads through
        /// GetControlValueContaining. After a successful add, the add handlers write the saved
        /// record's employee ID into m_EditBox_EmployeeID before searching. The refreshed grid then
        /// shows rows for that employee.
        /// </summary>
        private const string m_EditBox_Department = "ebDepartment";
        private const string m_EditBox_Section = "ebSection";
        private const string m_EditBox_ChargeDateFrom = "ebChargeDateFrom";
        private const string m_EditBox_ChargeDateTo = "ebChargeDateTo";

        //Page Controls
        //===========================================
        private const string m_TabPane = "tpEmployeeTimesheet";
        /// <summary>
        /// Tab pages whose Moniker equals this value belong to this applet. InitialLoad stamps each
        /// such page with this applet instance's id before loading any content into it. Tab pages
        /// with another moniker are left untouched.
        /// </summary>
        private const string m_TabPageMoniker = "Welririx.Resources.EmployeeTimesheetApplet";
        /// <summary>
        /// Tab page IDs. InitialLoad stores the Summary ID under m_CurrentTabPage, and
        /// OnSelectTabPage stores whichever ID it receives. PerformSearch and OnSelectTabPage both
        /// switch on the stored value, and InitialLoad compares these IDs with each TabPage's ID,
        /// so they have to match the IDs used on the page.
        /// </summary>
        private const string m_TabPageID_EmployeeLeave = "tpEmployeeLeave";
        private const string m_TabPageID_EmployeeOther = "tpEmployeeOther";
        private const string m_TabPageID_WorkOrder = "tpWorkOrder";
        private const string m_TabPageID_ServiceRequest = "tpServiceRequest";
        private const string m_TabPageID_CDR = "tpCDR";
        private const string m_TabPageID_Summary = "tpSummary";
        private const string m_TabPageID_AssetInspectionLaborCost = "tpAssetInspectionLaborCost";
        /// <summary>
        /// Grid names. Each category has a detail grid on its own tab and a grid on the Summary
        /// tab. A search fills the grid for the tab in use and marks the other grid stale through
        /// the refresh flags below. LoadDataToGrid looks a name up first as a posted GridState and
        /// then as a server Grid control.
        /// </summary>
        private const string m_Grid_WorkOrder = "gdWorkOrderLaborUsage";
        private const string m_Grid_ServiceRequest = "gdServiceRequestLaborUsage";
        private const string m_Grid_EmployeeLeave = "gdEmployeeLeaveLaborUsage";
        private const string m_Grid_EmployeeOther = "gdEmployeeOtherLaborUsage";
        private const string m_Grid_AssetInspectionLaborCost = "gdAssetInspectionLaborCost";
        private const string m_Grid_WorkOrderSummary = "gdWorkOrderLaborUsageSummary";
        private const string m_Grid_ServiceRequestSummary = "gdServiceRequestLaborUsageSummary";
        private const string m_Grid_EmployeeLeaveSummary = "gdEmployeeLeaveLaborUsageSummary";
        private const string m_Grid_EmployeeOtherSummary = "gdEmployeeOtherLaborUsageSummary";
        private const string m_Grid_AssetInspectionLaborCostSummary = "gdAssetInspectionLaborCostSummary";

        //===========================================
		private const String m_CurrentPage = "CurrentPage"; 
		/// <summary>
		/// State keys for which page is showing (the main page or a modal update page) and which
		/// tab is selected. InitView sets the page, InitialLoad resets the tab to Summary on the
		/// main page, and CleanUpStateSettings clears both.
		/// </summary>
		private const String m_CurrentTabPage = "CurrentTabPage"; 

        //Datasets
        //===========================================
        private const String m_DataSet_WorkOrder = "WorkOrderDataSet";
        /// <summary>
        /// State keys for the last search result of each category, stored as a DataSetPager.
        /// Keeping the results lets OnSelectTabPage refill a grid on a tab switch without searching
        /// again. It also lets SetTotalHours count categories that were searched in earlier
        /// requests.
        /// </summary>
        private const String m_DataSet_ServiceRequest = "ServiceRequestDataSet";
        private const String m_DataSet_EmployeeLeave = "EmployeeLeaveDataSet";
        private const String m_DataSet_EmployeeOther = "EmployeeOtherDataSet";
        private const String m_DataSet_AssetInspectionLaborCost = "AssetInspectinLaborCostDataSet";

        //Booleans
        //===========================================
        private const String m_Boolean_RefreshWorkOrderGrid = "RefreshWorkOrderGrid";
        /// <summary>
        /// Refresh flags, one per grid; true means the stored dataset is newer than what that grid
        /// shows. PerformSearch sets the flag of the grid it did not fill, and OnSelectTabPage
        /// reloads that grid and sets the flag back to false. InitView starts every flag at false,
        /// and OnSelectTabPage unboxes them with (bool) casts, so they have to be stored before it
        /// runs.
        /// </summary>
        private const String m_Boolean_RefreshServiceRequestGrid = "RefreshServiceRequestGrid";
        private const String m_Boolean_RefreshEmployeeLeaveGrid = "RefreshEmployeeLeaveGrid";
        private const String m_Boolean_RefreshEmployeeOtherGrid = "RefreshEmployeeOtherGrid";
        private const String m_Boolean_RefreshAssetInspectionLaborCostGrid = "RefreshAssetInspectinLaborCostGrid";
        /// <summary>
        /// Flags for the Summary grids. A search run from a category tab sets one of these, and the
        /// flag is cleared when the Summary tab reloads that grid from the stored dataset.
        /// </summary>
        private const String m_Boolean_RefreshWorkOrderSummaryGrid = "RefreshWorkOrderSummaryGrid";
        private const String m_Boolean_RefreshServiceRequestSummaryGrid = "RefreshServiceRequestSummaryGrid";
        private const String m_Boolean_RefreshEmployeeLeaveSummaryGrid = "RefreshEmployeeLeaveSummaryGrid";
        private const String m_Boolean_RefreshEmployeeOtherSummaryGrid = "RefreshEmployeeOtherSummaryGrid";
        private const String m_Boolean_RefreshAssetInspectionLaborCostSummaryGrid = "RefreshAssetInspectinLaborCostSummaryGrid";

        //===========================================
        //
        private const String m_Boolean_HasWMLicense = "HasWorkManagementLicense";
        /// <summary>
        /// State keys that carry the three license flags between requests. SaveStateSettings writes
        /// them, RetrieveStateSettings reads them back, and CleanUpStateSettings removes them.
        /// </summary>
        private const String m_Boolean_HasCSLicense = "HasCustormServiceLicense";
        private const String m_Boolean_HasAMLicense = "HasAssetManagementLicense";
        #endregion

        #region Fields
        /// <summary>
        /// License flags. SetDefaultValues reads them from the current user's purchased server
        /// licenses, and later requests restore them from state. Each flag gates its category's
        /// search, Summary grid, share of the total and required-field toggles. Employee leave and
        /// employee other have no flag, so they are handled whatever licenses the user holds.
        /// </summary>
        private bool m_HasCustomerServiceLicense;
        private bool m_HasWorkManagementLicense;
        private bool m_HasAssetManagementLicense;

        /// <summary>
        /// Modal window titles. As static initialisers they are filled once, when the class is
        /// first used, through the loaders below. The same strings are then reused for every later
        /// request and every user of this class.
        /// </summary>
        private static string m_PageTitle_WorkOrder = WorkOrder();
        private static string m_PageTitle_ServiceRequest = ServiceRequest();
        private static string m_PageTitle_EmployeeLeave = EmployeeLeave();
        private static string m_PageTitle_EmployeeOther = EmployeeUsage();
        private static string m_PageTitle_AssetInspectionLaborCost = AssetInspectionLaborCost();
        #endregion

        #region Page Titles
        /// <summary>
        /// Each title loader starts from an empty string and returns whatever LoadLocalString has
        /// put into it for the given key. The Result of the load is discarded, so the caller
        /// receives only the string.
        /// </summary>
        public static string WorkOrder()
        {
            string sTitle = "";
            ServerApplication.Strings.LoadLocalString(ref sTitle, "EmployeeTimesheetApplet_EditWorkOrder");
            return sTitle;
        }
        public static string ServiceRequest()
        {
            string sTitle = "";
            ServerApplication.Strings.LoadLocalString(ref sTitle, "EmployeeTimesheetApplet_ServiceRequestOrder");
            return sTitle;
        }
        public static string EmployeeLeave()
        {
            string sTitle = "";
            ServerApplication.Strings.LoadLocalString(ref sTitle, "EmployeeTimesheetApplet_EmployeeLeaveOrder");
            return sTitle;
        }
        /// <summary>
        /// Loader for the Employee Other update window's title; its value is assigned to
        /// m_PageTitle_EmployeeOther.
        /// </summary>
        public static string EmployeeUsage()
        {
            string sTitle = "";
            ServerApplication.Strings.LoadLocalString(ref sTitle, "EmployeeTimesheetApplet_EmplyeeUsageOrder");
            return sTitle;
        }
        public static string AssetInspectionLaborCost()
        {
            string sTitle = "";
            ServerApplication.Strings.LoadLocalString(ref sTitle, "EmployeeTimesheetApplet_AssetInspectionLaborCost");
            return sTitle;
        }
        #endregion

        #region Application Pages
        /// <summary>
        /// Full path of the main timesheet page under the applet's PagePath. InitView shows this
        /// page through SetViewPage.
        /// </summary>
        protected override String PageUrl { get { return base.PagePath + "/" + m_Page_MainPage; } }
        #endregion

        #region Setting & Clearing Page & Session Values
        /// <summary>
        /// Rebuilds CompList from scratch: base defaults first, then a clear, then the employee
        /// component and two instances of each of the five category components, all created for the
        /// current user. The list is filled only when both earlier steps succeed, while the license
        /// flags below are set whatever the outcome. Handlers that later find a component missing
        /// from the list report it as an expired session.
        /// </summary>
        protected override Result SetDefaultValues()
        {
            Result res = Result.Success;
            res = base.SetDefaultValues();
            if (res.IsSuccess)
            {
              // Clearing before adding keeps a rebuilt view from holding components from an
              // earlier one under the same keys.
              res = base.CompList.Clear();
            }
            if (res.IsSuccess)
            {
                //Add Components
                base.CompList.Add(this.NewComponent(m_Moniker_Employee, base.Context.CurrentUser), m_Employee);
                base.CompList.Add(this.NewComponent(m_Moniker_WorkOrderLaborCost, base.Context.CurrentUser), m_WorkOrderLaborCost);
                base.CompList.Add(this.NewComponent(m_Moniker_ServiceRequestLaborCost, base.Context.CurrentUser), m_ServiceRequestLaborCost);
                base.CompList.Add(this.NewComponent(m_Moniker_EmployeeLeaveLaborCost, base.Context.CurrentUser), m_EmployeeLeaveLaborCost);
                base.CompList.Add(this.NewComponent(m_Moniker_EmployeeOtherLaborCost, base.Context.CurrentUser), m_EmployeeOtherLaborCost);
                base.CompList.Add(this.NewComponent(m_Moniker_AssetInspectionLaborCost, base.Context.CurrentUser), m_AssetInspectionLaborCost);

                // The edit instances are separate objects created from the same monikers, so
                // editing a row and filling an add form never share one component.
                base.CompList.Add(this.NewComponent(m_Moniker_WorkOrderLaborCost, base.Context.CurrentUser), m_WorkOrderLaborCostEdit);
                base.CompList.Add(this.NewComponent(m_Moniker_ServiceRequestLaborCost, base.Context.CurrentUser), m_ServiceRequestLaborCostEdit);
                base.CompList.Add(this.NewComponent(m_Moniker_EmployeeLeaveLaborCost, base.Context.CurrentUser), m_EmployeeLeaveLaborCostEdit);
                base.CompList.Add(this.NewComponent(m_Moniker_EmployeeOtherLaborCost, base.Context.CurrentUser), m_EmployeeOtherLaborCostEdit);
                base.CompList.Add(this.NewComponent(m_Moniker_AssetInspectionLaborCost, base.Context.CurrentUser), m_AssetInspectionLaborCostEdit);
            }
            // Each flag holds HasPurchasedServerLicense's answer for its license name. A false
            // flag makes that category's search return success with no data, removes its Summary
            // grid in InitialLoad, leaves it out of the total and skips its required-field
            // commands.
            m_HasWorkManagementLicense = base.CurrentUser.HasPurchasedServerLicense("Work Management");
            m_HasCustomerServiceLicense = base.CurrentUser.HasPurchasedServerLicense("Customer Service");
            m_HasAssetManagementLicense = base.CurrentUser.HasPurchasedServerLicense("Asset Management");
            return res;
        }
        /// <summary>
        /// Clears each state key this applet writes, after the base class clears its own. Any new
        /// state key added to this class belongs in this list as well, so that it does not carry
        /// over once the view is cleaned up.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            ClearStateValue(m_CurrentPage);
            ClearStateValue(m_CurrentTabPage);
            ClearStateValue(m_DataSet_WorkOrder);
            ClearStateValue(m_DataSet_ServiceRequest);
            ClearStateValue(m_DataSet_EmployeeLeave);
            ClearStateValue(m_DataSet_EmployeeOther);
            ClearStateValue(m_DataSet_AssetInspectionLaborCost);
            ClearStateValue(m_Boolean_RefreshWorkOrderGrid);
            ClearStateValue(m_Boolean_RefreshServiceRequestGrid);
            ClearStateValue(m_Boolean_RefreshEmployeeLeaveGrid);
            ClearStateValue(m_Boolean_RefreshEmployeeOtherGrid);
            ClearStateValue(m_Boolean_RefreshAssetInspectionLaborCostGrid);
            ClearStateValue(m_Boolean_RefreshWorkOrderSummaryGrid);
            ClearStateValue(m_Boolean_RefreshServiceRequestSummaryGrid);
            ClearStateValue(m_Boolean_RefreshEmployeeLeaveSummaryGrid);
            ClearStateValue(m_Boolean_RefreshEmployeeOtherSummaryGrid);
            ClearStateValue(m_Boolean_RefreshAssetInspectionLaborCostSummaryGrid);
            ClearStateValue(m_Boolean_HasCSLicense);
            ClearStateValue(m_Boolean_HasWMLicense);
            ClearStateValue(m_Boolean_HasAMLicense);
        }
        /// <summary>
        /// Only the license flags are written here. Datasets, refresh flags and page names are
        /// saved with SaveStateValue at the moment they change, so nothing more is needed at save
        /// time. The final argument is passed to the base class unchanged.
        /// </summary>
        protected override void SaveStateSettings(bool final)
        {
            base.SaveStateSettings(final);
            SaveStateValue(m_Boolean_HasWMLicense, m_HasWorkManagementLicense);
            SaveStateValue(m_Boolean_HasCSLicense, m_HasCustomerServiceLicense);
            SaveStateValue(m_Boolean_HasAMLicense, m_HasAssetManagementLicense);
        }
        /// <summary>
        /// Restores the license flags before the base class retrieves its own state. The (bool)
        /// casts unbox the stored values, so SaveStateSettings must have saved all three in an
        /// earlier request.
        /// </summary>
        protected override Result RetrieveStateSettings()
        {
            m_HasCustomerServiceLicense = (bool)GetStateValue(m_Boolean_HasCSLicense);
            m_HasWorkManagementLicense = (bool)GetStateValue(m_Boolean_HasWMLicense);
            m_HasAssetManagementLicense = (bool)GetStateValue(m_Boolean_HasAMLicense);
            return base.RetrieveStateSettings();
        }
        #endregion

        #region Initial Load
        /// <summary>
        /// Starts a fresh view on the main page with every refresh flag false, so no grid is
        /// reloaded from a stored dataset until a search sets a flag again. Datasets from earlier
        /// searches are not removed here. The method returns whatever SetViewPage returns for
        /// PageUrl.
        /// </summary>
        public override Result InitView()
        {
            Result r = Result.Success;

            //Init values that can be reset by performing search
            SaveStateValue(m_CurrentPage, m_Page_MainPage);
            SaveStateValue(m_Boolean_RefreshWorkOrderGrid, false);
            SaveStateValue(m_Boolean_RefreshServiceRequestGrid, false);
            SaveStateValue(m_Boolean_RefreshEmployeeLeaveGrid, false);
            SaveStateValue(m_Boolean_RefreshEmployeeOtherGrid, false);
            SaveStateValue(m_Boolean_RefreshAssetInspectionLaborCostGrid, false);
            SaveStateValue(m_Boolean_RefreshWorkOrderSummaryGrid, false);
            SaveStateValue(m_Boolean_RefreshServiceRequestSummaryGrid, false);
            SaveStateValue(m_Boolean_RefreshEmployeeLeaveSummaryGrid, false);
            SaveStateValue(m_Boolean_RefreshEmployeeOtherSummaryGrid, false);
            SaveStateValue(m_Boolean_RefreshAssetInspectionLaborCostSummaryGrid, false);

            r = base.SetViewPage(PageUrl, false);
            return r;
        }
        /// <summary>
        /// Branches on the page name stored in state. For an update page nothing is done. For the
        /// main page, the current tab is reset to Summary, this applet's tab pages are claimed and
        /// the Summary content is loaded, with the Summary grids of unlicensed categories removed.
        /// Any other name does nothing. When the Summary content loads, its result replaces the
        /// base InitialLoad result.
        /// </summary>
        protected override Result InitialLoad()
        {
            Result r = Result.Success;
            r = base.InitialLoad();
            String currentPage = GetStateValue(m_CurrentPage) as String;
            switch (currentPage)
            {
                #region Load
                case m_Page_UpdateWorkOrder:
                case m_Page_UpdateServiceRequest:
                case m_Page_UpdateEmployeeLeave:
                case m_Page_UpdateEmployeeOther:
                case m_Page_UpdateAssetInspectionLaborCost:
                    break;
                case m_Page_MainPage:
                    {
                        //Load Page Components
                        SaveStateValue(m_CurrentTabPage, m_TabPageID_Summary);
                        //Get TabPane
                        EmployeeTimesheet pp = this.VContext.Page as EmployeeTimesheet;
                        TabPane tabPane = pp.FindControl(m_TabPane) as TabPane;

                        // Every child of the pane is cast to TabPage. Only pages with this
                        // applet's moniker get the instance id, and of those only the Summary tab
                        // has content loaded here.
                        foreach (Control oConChild in tabPane.Controls)
                        {
                            TabPage oTabPage = oConChild as TabPage;
                            if (oTabPage.Moniker == m_TabPageMoniker)
                            {
                                oTabPage.AppletId = this.VContext.InstanceId;
                                //Load contents to the tabs of own applet
                                switch (oTabPage.ID)
                                {
                                    case m_TabPageID_Summary:
                                        // Only Summary is loaded at startup; the category tabs get
                                        // their user control later through the SwapTab_ handlers.
                                        // The grids of unlicensed categories are then taken out of
                                        // the control tree, so they are absent from the page
                                        // rather than shown empty. A grid that cannot be found is
                                        // skipped.
                                        r = oTabPage.LoadContent(base.PagePath + "/" + m_TabPage_Summary);
                                        if (!m_HasWorkManagementLicense)
                                        {
                                            //Workmgmt item doesn't have a license. Hide them
                                            Grid gdTemp = FindControl(m_Grid_WorkOrderSummary) as Grid;
                                            if (gdTemp != null)
                                            {
                                                gdTemp.Parent.Controls.Remove(gdTemp);
                                            }
                                        }
                                        if (!m_HasCustomerServiceLicense)
                                        {
                                            Grid gdTemp = FindControl(m_Grid_ServiceRequestSummary) as Grid;
                                            if (gdTemp != null)
                                            {
                                                gdTemp.Parent.Controls.Remove(gdTemp);
                                            }
                                        }
                                        if (!m_HasAssetManagementLicense)
                                        {
                                            Grid gdTemp = FindControl(m_Grid_AssetInspectionLaborCostSummary) as Grid;
                                            if (gdTemp != null)
                                            {
                                                gdTemp.Parent.Controls.Remove(gdTemp);
                                            }
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                    break;
                #endregion
                default:
                    break;
            }
            return r;
        }
        #endregion

        #region Loading Tabpages
        /// <summary>
        /// Handle event for tab page change - from Summary to WorkOrder
        /// </summary>
        public Result SwapTab_WorkOrder(params object[] oInput)
        {
            // oInput[0] names the tab page to fill, and FillTab loads the work order user control
            // into it. The tab's key fields are marked Required only when that load succeeds. The
            // AtInitialSwap method finds those fields by their plain IDs with FindControl, whereas
            // EnableWorkOrderControl later sends client commands using names found in
            // VContext.ControlValues.
            Result r = Result.Success;

            r = FillTab(VContext.SourceID, oInput[0] as String, base.PagePath + "/" + m_TabPage_WorkOrder);
            if (r.IsSuccess)
            {
                r = EnableWorkOrderControlAtInitialSwap();
            }
            return r;
        }

        /// <summary>
        /// Handle event for tab page change - from Summary to Service request
        /// </summary>
        public Result SwapTab_ServiceRequest(params object[] oInput)
        {
            // Same fill-then-mark sequence as SwapTab_WorkOrder, using the service request
            // control. The Required marking is skipped without the customer service license.
            Result r = Result.Success;

            r = FillTab(VContext.SourceID, oInput[0] as String, base.PagePath + "/" + m_TabPage_ServiceRequest);
            if (r.IsSuccess)
            {
                r = EnableServiceRequestControlAtInitialSwap();
            }
            return r;
        }

        /// <summary>
        /// Handle event for tab page change - from Summary to Employee Leave
        /// </summary>
        public Result SwapTab_EmployeeLeave(params object[] oInput)
        {
            // Same sequence for the employee leave control. The leave fields are marked Required
            // with no license check.
            Result r = Result.Success;

            r = FillTab(VContext.SourceID, oInput[0] as String, base.PagePath + "/" + m_TabPage_EmployeeLeave);
            if (r.IsSuccess)
            {
                r = EnableEmployeeLeaveControlAtInitialSwap();
            }
            return r;
        }

        /// <summary>
        /// Handle event for tab page change - from Summary to Employee Other
        /// </summary>
        public Result SwapTab_EmployeeOther(params object[] oInput)
        {
            // Same sequence for the employee other control, which adds the labor type box to the
            // fields marked Required.
            Result r = Result.Success;

            r = FillTab(VContext.SourceID, oInput[0] as String, base.PagePath + "/" + m_TabPage_EmployeeOther);
            if (r.IsSuccess)
            {
                r = EnableEmployeeOtherControlAtInitialSwap();
            }
            return r;
        }

        /// <summary>
        /// Swap handler for the asset inspection tab, following the same fill-then-mark pattern.
        /// Its Required marking, which also covers the asset type dropdown, is skipped without the
        /// asset management license.
        /// </summary>
        public Result SwapTab_AssetInspectionLaborCost(params object[] oInput)
        {
            Result r = Result.Success;

            r = FillTab(VContext.SourceID, oInput[0] as String, base.PagePath + "/" + m_TabPage_AssetInspectionLaborCost);
            if (r.IsSuccess)
            {
                r = EnableAssetInspectionLaborCostControlAtInitialSwap();
            }
            return r;
        }
        #endregion

        #region Add
        /// <summary>
        /// Searches with no argument and then clears the add-form components. Both calls run
        /// whatever the first one returns, and their results are merged with +=, so the forms are
        /// cleared even when the search fails.
        /// </summary>
        public Result PerformSearchWithClear()
        {
            Result r = Result.Success;
            r += PerformSearch();
            r += ClearLaborCostComponents();
            return r;
        }

        /// <summary>
        /// Handles the Search button
        /// </summary>
        public Result PerformSearch(params object[] oInput)
        {
            Result r = Result.Success;

            // The text filters are passed on exactly as read. Wildcard handling belongs to each
            // category's search; SearchAssetInspectionLaborCost, for one, switches to LIKE when %
            // or ? appears.
            String strEmployeeID = GetControlValueContaining(m_EditBox_EmployeeID) as String;
            String strDepartment = GetControlValueContaining(m_EditBox_Department) as String;
            String strSection = GetControlValueContaining(m_EditBox_Section) as String;

            DateTime dtChargeDateFrom;
            // A From or To date that does not parse becomes the empty date (year 1), so that end
            // of the range is dropped from the search.
            if (!DateTime.TryParse(GetControlValueContaining(m_EditBox_ChargeDateFrom).ToString(), out dtChargeDateFrom))
            {
                dtChargeDateFrom = NullDefault.DateTimeDefault;
            }
            DateTime dtChargeDateTo;
            if (!DateTime.TryParse(GetControlValueContaining(m_EditBox_ChargeDateTo).ToString(), out dtChargeDateTo))
            {
                dtChargeDateTo = NullDefault.DateTimeDefault;
            }
            // A To date entered without a time is pushed to 23:59:59 of that day, so records
            // charged during that day still match. The empty date is left alone.
            if ((dtChargeDateTo != NullDefault.DateTimeDefault) && (dtChargeDateTo.TimeOfDay == TimeSpan.Zero))
            {
                dtChargeDateTo = new DateTime(dtChargeDateTo.Year, dtChargeDateTo.Month, dtChargeDateTo.Day, 23, 59, 59);
            }

            // ds is shared by every search below. Each search method assigns it afresh, and to
            // null when the search is skipped for lack of a license, so a category that finds
            // nothing cannot reload the previous category's data.
            DataSetPager ds = null;
            String currentTab = GetStateValue(m_CurrentTabPage) as String;
            // The stored tab decides the work. A category tab searches only that category, fills
            // its detail grid and flags its Summary grid as stale. The Summary tab fills Summary
            // grids, flags the detail grids as stale and then recalculates the total. With no
            // stored tab, or an unknown one, nothing is searched and success is returned.
            switch (currentTab)
            {
                case m_TabPageID_WorkOrder:
                    // Without the work management license this search returns success with a null
                    // ds, so nothing is loaded or flagged. The dataset and the flag are saved even
                    // when LoadDataToGrid fails, because the load's result only replaces r.
                    r = SearchWorkOrderLaborUsage(strEmployeeID, strDepartment, strSection, dtChargeDateFrom, dtChargeDateTo, out ds);
                    if (r.IsSuccess && ds!= null)
                    {
                        r = LoadDataToGrid(ds, m_Grid_WorkOrder);
                        SaveStateValue(m_DataSet_WorkOrder, ds);
                        SaveStateValue(m_Boolean_RefreshWorkOrderSummaryGrid, true);
                    }
                    break;
                case m_TabPageID_ServiceRequest:
                    // Same handling for service requests. On a category tab the total is not
                    // recalculated; that happens through the Summary tab.
                    r = SearchServiceRequestLaborUsage(strEmployeeID, strDepartment, strSection, dtChargeDateFrom, dtChargeDateTo, out ds);
                    if (r.IsSuccess && ds != null)
                    {
                        r = LoadDataToGrid(ds, m_Grid_ServiceRequest);
                        SaveStateValue(m_DataSet_ServiceRequest, ds);
                        SaveStateValue(m_Boolean_RefreshServiceRequestSummaryGrid, true);
                    }
                    break;
                case m_TabPageID_EmployeeLeave:
                    r = SearchEmployeeLeaveLaborUsage(strEmployeeID, strDepartment, strSection, dtChargeDateFrom, dtChargeDateTo, out ds);
                    if (r.IsSuccess && ds != null)
                    {
                        r = LoadDataToGrid(ds, m_Grid_EmployeeLeave);
                        SaveStateValue(m_DataSet_EmployeeLeave, ds);
                        SaveStateValue(m_Boolean_RefreshEmployeeLeaveSummaryGrid, true);
                    }
                    break;
                case m_TabPageID_EmployeeOther:
                    r = SearchEmployeeOtherLaborUsage(strEmployeeID, strDepartment, strSection, dtChargeDateFrom, dtChargeDateTo, out ds);
                    if (r.IsSuccess && ds != null)
                    {
                        r = LoadDataToGrid(ds, m_Grid_EmployeeOther);
                        SaveStateValue(m_DataSet_EmployeeOther, ds);
                        SaveStateValue(m_Boolean_RefreshEmployeeOtherSummaryGrid, true);
                    }
                    break;
                case m_TabPageID_AssetInspectionLaborCost:
                    r = SearchAssetInspectionLaborCost(strEmployeeID, strDepartment, strSection, dtChargeDateFrom, dtChargeDateTo, out ds);
                    if (r.IsSuccess && ds != null)
                    {
                        r = LoadDataToGrid(ds, m_Grid_AssetInspectionLaborCost);
                        SaveStateValue(m_DataSet_AssetInspectionLaborCost, ds);
                        SaveStateValue(m_Boolean_RefreshAssetInspectionLaborCostSummaryGrid, true);
                    }
                    break;
                case m_TabPageID_Summary:
                    // No argument means a full Summary search. The delete handlers pass a
                    // component key, such as m_EmployeeLeaveLaborCost, to refresh just that
                    // category's Summary grid after one of its rows is removed.
                    if (oInput.Length == 0)
                    {
                        // Categories are searched in a fixed order, and after the first one each
                        // search starts only while r is still successful. One failure therefore
                        // leaves the later grids and stored datasets as they were. Work order,
                        // service request and asset inspection are also gated by their license
                        // flags; leave and other are not.
                        if (m_HasWorkManagementLicense)
                        {
                            r = SearchWorkOrderLaborUsage(strEmployeeID, strDepartment, strSection, dtChargeDateFrom, dtChargeDateTo, out ds);
                            if (r.IsSuccess && ds != null)
                            {
                                r = LoadDataToGrid(ds, m_Grid_WorkOrderSummary);
                                SaveStateValue(m_DataSet_WorkOrder, ds);
                                SaveStateValue(m_Boolean_RefreshWorkOrderGrid, true);
                            }
                        }

                        if (r.IsSuccess && m_HasCustomerServiceLicense)
                        {
                            r = SearchServiceRequestLaborUsage(strEmployeeID, strDepartment, strSection, dtChargeDateFrom, dtChargeDateTo, out ds);
                            if (r.IsSuccess && ds != null)
                            {
                                r = LoadDataToGrid(ds, m_Grid_ServiceRequestSummary);
                                SaveStateValue(m_DataSet_ServiceRequest, ds);
                                SaveStateValue(m_Boolean_RefreshServiceRequestGrid, true);
                            }
                        }
                        if (r.IsSuccess)
                        {
                            r = SearchEmployeeLeaveLaborUsage(strEmployeeID, strDepartment, strSection, dtChargeDateFrom, dtChargeDateTo, out ds);
                        }
                        // If the leave search was skipped, ds still holds the previous category's
                        // data. r is then a failure, however, so the check below keeps that data
                        // out of the leave grid.
                        if (r.IsSuccess && ds != null)
                        {
                            r = LoadDataToGrid(ds, m_Grid_EmployeeLeaveSummary);
                            SaveStateValue(m_DataSet_EmployeeLeave, ds);
                            SaveStateValue(m_Boolean_RefreshEmployeeLeaveGrid, true);
                        }
                        if (r.IsSuccess)
                        {
                            r = SearchEmployeeOtherLaborUsage(strEmployeeID, strDepartment, strSection, dtChargeDateFrom, dtChargeDateTo, out ds);
                        }
                        if (r.IsSuccess && ds != null)
                        {
                            r = LoadDataToGrid(ds, m_Grid_EmployeeOtherSummary);
                            SaveStateValue(m_DataSet_EmployeeOther, ds);
                            SaveStateValue(m_Boolean_RefreshEmployeeOtherGrid, true);
                        }

                        if (r.IsSuccess && m_HasAssetManagementLicense)
                        {
                            r = SearchAssetInspectionLaborCost(strEmployeeID, strDepartment, strSection, dtChargeDateFrom, dtChargeDateTo, out ds);
                            if (r.IsSuccess && ds != null)
                            {
                                r = LoadDataToGrid(ds, m_Grid_AssetInspectionLaborCostSummary);
                                SaveStateValue(m_DataSet_AssetInspectionLaborCost, ds);
                                SaveStateValue(m_Boolean_RefreshAssetInspectionLaborCostGrid, true);
                            }
                        }
                    }
                    else
                    {
                        // The argument is compared as a string with the CompList keys. A value
                        // that matches none of them searches nothing, but the total below is still
                        // recalculated from the stored datasets.
                        switch (oInput[0].ToString())
                        {
                            case m_WorkOrderLaborCost:
                                // These single-category branches have no license check of their
                                // own; the search methods supply it by returning a null ds when
                                // unlicensed.
                                r = SearchWorkOrderLaborUsage(strEmployeeID, strDepartment, strSection, dtChargeDateFrom, dtChargeDateTo, out ds);
                                if (r.IsSuccess && ds != null)
                                {
                                    r = LoadDataToGrid(ds, m_Grid_WorkOrderSummary);
                                    SaveStateValue(m_DataSet_WorkOrder, ds);
                                    SaveStateValue(m_Boolean_RefreshWorkOrderGrid, true);
                                }
                                break;
                            case m_ServiceRequestLaborCost:
                                r = SearchServiceRequestLaborUsage(strEmployeeID, strDepartment, strSection, dtChargeDateFrom, dtChargeDateTo, out ds);
                                if (r.IsSuccess && ds != null)
                                {
                                    r = LoadDataToGrid(ds, m_Grid_ServiceRequestSummary);
                                    SaveStateValue(m_DataSet_ServiceRequest, ds);
                                    SaveStateValue(m_Boolean_RefreshServiceRequestGrid, true);
                                }
                                break;
                            case m_EmployeeLeaveLaborCost:
                                r = SearchEmployeeLeaveLaborUsage(strEmployeeID, strDepartment, strSection, dtChargeDateFrom, dtChargeDateTo, out ds);
                                if (r.IsSuccess && ds != null)
                                {
                                    r = LoadDataToGrid(ds, m_Grid_EmployeeLeaveSummary);
                                    SaveStateValue(m_DataSet_EmployeeLeave, ds);
                                    SaveStateValue(m_Boolean_RefreshEmployeeLeaveGrid, true);
                                }
                                break;
                            case m_EmployeeOtherLaborCost:
                                r = SearchEmployeeOtherLaborUsage(strEmployeeID, strDepartment, strSection, dtChargeDateFrom, dtChargeDateTo, out ds);
                                if (r.IsSuccess && ds != null)
                                {
                                    r = LoadDataToGrid(ds, m_Grid_EmployeeOtherSummary);
                                    SaveStateValue(m_DataSet_EmployeeOther, ds);
                                    SaveStateValue(m_Boolean_RefreshEmployeeOtherGrid, true);
                                }
                                break;
                            case m_AssetInspectionLaborCost:
                                r = SearchAssetInspectionLaborCost(strEmployeeID, strDepartment, strSection, dtChargeDateFrom, dtChargeDateTo, out ds);
                                if (r.IsSuccess && ds != null)
                                {
                                    r = LoadDataToGrid(ds, m_Grid_AssetInspectionLaborCostSummary);
                                    SaveStateValue(m_DataSet_AssetInspectionLaborCost, ds);
                                    SaveStateValue(m_Boolean_RefreshAssetInspectionLaborCostGrid, true);
                                }
                                break;
                            default:
                                break;
                        }
                    }

                    // The total is recalculated after a full Summary search and after a
                    // single-category search.
                    if (r.IsSuccess)
                    {
                        // SetTotalHours reads every stored dataset, so categories searched in
                        // earlier requests still count toward the total alongside the ones just
                        // searched.
                        r = SetTotalHours();
                    }
                    break;
            }
            return r;
        }

        /// <summary>
        /// Adds up hours from the stored datasets. Work order, service request and asset inspection
        /// count only when licensed; leave and other count whenever stored. Each category uses its
        /// own bound column: HoursWorked, LeaveHours or WorkHours. For example, stored totals of
        /// 7.5, 0, 4 and 2.25 give 13.75. The sum reaches ebTotalHours only when that box has a
        /// posted value; otherwise it is dropped and r stays success.
        /// </summary>
        private Result SetTotalHours()
        {
            Result r = Result.Success;
            double totalHours = 0;
            DataSetPager loDS = null;
            if (m_HasWorkManagementLicense)
            {
                // A category that was never searched has no stored dataset and adds nothing to the
                // total.
                if (GetStateValue(m_DataSet_WorkOrder) != null)
                {
                    loDS = GetStateValue(m_DataSet_WorkOrder) as DataSetPager;
                    totalHours += GetSumHours(loDS, "WorkManagement", m_WorkOrderLaborCost + ".HoursWorked");
                }
            }
            if (m_HasCustomerServiceLicense)
            {
                if (GetStateValue(m_DataSet_ServiceRequest) != null)
                {
                    loDS = GetStateValue(m_DataSet_ServiceRequest) as DataSetPager;
                    totalHours += GetSumHours(loDS, "CRM", m_ServiceRequestLaborCost + ".HoursWorked");
                }
            }

            if (GetStateValue(m_DataSet_EmployeeLeave) != null)
            {
                loDS = GetStateValue(m_DataSet_EmployeeLeave) as DataSetPager;
                totalHours += GetSumHours(loDS, "Resources", m_EmployeeLeaveLaborCost + ".LeaveHours");
            }

            if (GetStateValue(m_DataSet_EmployeeOther) != null)
            {
                loDS = GetStateValue(m_DataSet_EmployeeOther) as DataSetPager;
                totalHours += GetSumHours(loDS, "Resources", m_EmployeeOtherLaborCost + ".WorkHours");
            }

            if (m_HasAssetManagementLicense)
            {
                if (GetStateValue(m_DataSet_AssetInspectionLaborCost) != null)
                {
                    loDS = GetStateValue(m_DataSet_AssetInspectionLaborCost) as DataSetPager;
                    totalHours += GetSumHours(loDS, "AssetManagement", m_AssetInspectionLaborCost + ".HoursWorked");
                }
            }
            // A null value from GetControlValContaining is taken to mean the total box is not on
            // the posted page, so no value is set.
            if (GetControlValContaining("ebTotalHours") != null)
            {
                r = SetControlValueContaining("ebTotalHours", totalHours);
            }
            return r;
        }

        /// <summary>
        /// This method sums up the hours of the DS
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="family"></param>
        /// <param name="bind"></param>
        /// <returns></returns>
        private double GetSumHours(DataSetPager ds, string family, string bind)
        {
            // column name always 'USAGE'... can change at anytime, but requires code change for this to work
            string column = "USAGE";

            // The bind names the hours property to sum on the server, looked up within the given
            // family.
            DBOperativeCollection oColDbOpSelect = new DBOperativeCollection();
            oColDbOpSelect.Add(new IDOperativeByCommonID(family, bind));

            double usage = 0;
            // When the table has rows and reports more records than it holds, the loaded page is
            // not the whole result. The sum is then asked of the data source using the dataset's
            // own where clause, and Assert handles a failed sum with a message naming the bind.
            // Otherwise the rows in hand are summed from the USAGE column, each value converted to
            // double. A missing USAGE column gives 0, and so does an empty table.
            if (ds.Tables[0].Rows.Count > 0 && ds.Tables[0].HasMoreRecords != null && ds.Tables[0].HasMoreRecords.Value)
            {
                ds.DataSource.SelectSum(oColDbOpSelect, ds.WhereOps, ref usage).Assert("Unable to select the sum for bind " + bind);
            }
            else
            {
                if (ds.Tables[0].Columns[column] != null)
                {
                    usage = ds.Tables[0].Rows.Cast<DataRow>().Sum(x => Converter.ConvertToType<Double>(x[column]));
                }
            }
            // Rounding to four places trims binary floating-point noise: 0.1 + 0.2, which sums to
            // 0.30000000000000004, is returned as 0.3.
            return Math.Round(usage, 4);
        }

        /// <summary>
        /// Handles a tab click. The selected tab ID is stored as current, the required-field
        /// toggles are switched to that tab, and its grid is refilled from the stored dataset only
        /// when its refresh flag marks it stale, after which the flag is cleared. Opening a
        /// category tab first clears its add-form component and any budget number child applets, so
        /// the form starts empty. An unknown ID is stored but changes nothing else.
        /// </summary>
        public Result OnSelectTabPage(params object[] oInput)
        {
            Result r = Result.Success;
            VisualApplet oApplet;
            DataSetPager oDSP = null;
            Boolean bRefreshWorkOrderGrid, bRefreshServiceRequestGrid, bRefreshEmployeeLeaveGrid, bRefreshEmployeeOtherGrid, bRefreshAssetInspectionLaborCostGrid;
            Boolean bRefreshWorkOrderSummaryGrid, bRefreshServiceRequestSummaryGrid, bRefreshEmployeeLeaveSummaryGrid, bRefreshEmployeeOtherSummaryGrid, bRefreshAssetInspectionLaborCostSummaryGrid;
            // All ten flags are read up front with unboxing casts, which relies on InitView having
            // stored them for this view.
            bRefreshWorkOrderGrid = (bool)GetStateValue(m_Boolean_RefreshWorkOrderGrid);
            bRefreshServiceRequestGrid = (bool)GetStateValue(m_Boolean_RefreshServiceRequestGrid);
            bRefreshEmployeeLeaveGrid = (bool)GetStateValue(m_Boolean_RefreshEmployeeLeaveGrid);
            bRefreshEmployeeOtherGrid = (bool)GetStateValue(m_Boolean_RefreshEmployeeOtherGrid);
            bRefreshAssetInspectionLaborCostGrid = (bool)GetStateValue(m_Boolean_RefreshAssetInspectionLaborCostGrid);
            bRefreshWorkOrderSummaryGrid = (bool)GetStateValue(m_Boolean_RefreshWorkOrderSummaryGrid);
            bRefreshServiceRequestSummaryGrid = (bool)GetStateValue(m_Boolean_RefreshServiceRequestSummaryGrid);
            bRefreshEmployeeLeaveSummaryGrid = (bool)GetStateValue(m_Boolean_RefreshEmployeeLeaveSummaryGrid);
            bRefreshEmployeeOtherSummaryGrid = (bool)GetStateValue(m_Boolean_RefreshEmployeeOtherSummaryGrid);
            bRefreshAssetInspectionLaborCostSummaryGrid = (bool)GetStateValue(m_Boolean_RefreshAssetInspectionLaborCostSummaryGrid);
            String selectedtab = oInput[0] as String;
            // The tab is stored before any other step, so a later search in this view targets the
            // newly selected tab even if a step below fails.
            SaveStateValue(m_CurrentTabPage, selectedtab);
            bool bSetTotalHours = false;
            switch (selectedtab)
            {
                case m_TabPageID_Summary:
                    // On Summary, no category's fields stay marked required. Each Summary grid is
                    // reloaded only if its category is licensed, has been searched before and is
                    // stale. The total is recalculated only when at least one grid was reloaded
                    // and every step so far succeeded.
                    r += DisableWorkOrderControl();
                    r += DisableServiceRequestControl();
                    r += DisableEmployeeLeaveControl();
                    r += DisableEmployeeOtherControl();
                    r += DisableAssetInspectionLaborCostControl();

                    if (m_HasWorkManagementLicense)
                    {
                        if (GetStateValue(m_DataSet_WorkOrder) != null)
                        {
                            if (bRefreshWorkOrderSummaryGrid)
                            {
                                oDSP = GetStateValue(m_DataSet_WorkOrder) as DataSetPager;
                                r += LoadDataToGrid(oDSP, m_Grid_WorkOrderSummary);
                                SaveStateValue(m_Boolean_RefreshWorkOrderSummaryGrid, false);
                                bSetTotalHours = true;
                            }
                        }
                    }
                    if (m_HasCustomerServiceLicense)
                    {
                        if (GetStateValue(m_DataSet_ServiceRequest) != null)
                        {
                            if (bRefreshServiceRequestSummaryGrid)
                            {
                                oDSP = GetStateValue(m_DataSet_ServiceRequest) as DataSetPager;
                                r += LoadDataToGrid(oDSP, m_Grid_ServiceRequestSummary);
                                SaveStateValue(m_Boolean_RefreshServiceRequestSummaryGrid, false);
                                bSetTotalHours = true;
                            }
                        }
                    }
                    if (GetStateValue(m_DataSet_EmployeeLeave) != null)
                    {
                        if (bRefreshEmployeeLeaveSummaryGrid)
                        {
                            oDSP = GetStateValue(m_DataSet_EmployeeLeave) as DataSetPager;
                            r += LoadDataToGrid(oDSP, m_Grid_EmployeeLeaveSummary);
                            SaveStateValue(m_Boolean_RefreshEmployeeLeaveSummaryGrid, false);
                            bSetTotalHours = true;
                        }

                    }
                    if (GetStateValue(m_DataSet_EmployeeOther) != null)
                    {
                        if (bRefreshEmployeeOtherSummaryGrid)
                        {
                            oDSP = GetStateValue(m_DataSet_EmployeeOther) as DataSetPager;
                            r += LoadDataToGrid(oDSP, m_Grid_EmployeeOtherSummary);
                            SaveStateValue(m_Boolean_RefreshEmployeeOtherSummaryGrid, false);
                            bSetTotalHours = true;
                        }
                    }

                    if (m_HasAssetManagementLicense)
                    {
                        if (GetStateValue(m_DataSet_AssetInspectionLaborCost) != null)
                        {
                            if (bRefreshAssetInspectionLaborCostSummaryGrid)
                            {
                                oDSP = GetStateValue(m_DataSet_AssetInspectionLaborCost) as DataSetPager;
                                r += LoadDataToGrid(oDSP, m_Grid_AssetInspectionLaborCostSummary);
                                SaveStateValue(m_Boolean_RefreshAssetInspectionLaborCostSummaryGrid, false);
                                bSetTotalHours = true;
                            }
                        }
                    }

                    if (r.IsSuccess && bSetTotalHours)
                    {
                        r = SetTotalHours();
                    }
                    break;
                case m_TabPageID_WorkOrder:
                    //Retrieve the Labor Cost object
                    ILaborCost ilstLaborCost = CompList.GetByID(m_WorkOrderLaborCost) as ILaborCost;
                    if (ilstLaborCost != null)
                    {
                        r = ilstLaborCost.Clear();
                        //Clear Budget Number
                        foreach (VisualDelegate laboVD in this.ChildDelegates)
                        {
                            // Child applets are matched by a substring of their applet ID. Each
                            // budget number applet is instantiated for this page with its
                            // delegate's own moniker and told to clear, and the results accumulate
                            // in r.
                            if (laboVD.AppletID.Contains("Welririx.Resources.BudgetNumberControlApplet"))
                            {
                                r += VisualApplet.GetAppletInstance(out oApplet, new VisualContext(null, this.Page, null, laboVD.AppletID, laboVD.Moniker, VContext.Data));

                                if (r.IsSuccess)
                                {
                                    r += oApplet.Execute("ClearBudgetNumber");
                                }
                            }
                        }
                        if (r.IsSuccess)
                        {
                            // The required-field switch and the grid refill happen only when all
                            // the clears succeeded. The detail grid is refilled only when a
                            // Summary search left it stale, after which its flag goes back to
                            // false.
                            r += EnableWorkOrderControl();
                            r += DisableServiceRequestControl();
                            r += DisableEmployeeLeaveControl();
                            r += DisableEmployeeOtherControl();
                            r += DisableAssetInspectionLaborCostControl();
                            if (GetStateValue(m_DataSet_WorkOrder) != null)
                            {
                                if (bRefreshWorkOrderGrid)
                                {
                                    oDSP = GetStateValue(m_DataSet_WorkOrder) as DataSetPager;
                                    r += LoadDataToGrid(oDSP, m_Grid_WorkOrder);
                                    SaveStateValue(m_Boolean_RefreshWorkOrderGrid, false);
                                }
                            }
                        }
                    }
                    else
                    {
                        r = HandleSessionExpiration();
                    }
                    break;
                case m_TabPageID_ServiceRequest:
                    //Retrieve the Labor Cost object
                    ILaborInspectionCost ilistLaborCost = CompList.GetByID(m_ServiceRequestLaborCost) as ILaborInspectionCost;
                    if (ilistLaborCost != null)
                    {
                        r = ilistLaborCost.Clear();
                        //Clear Budget Number
                        foreach (VisualDelegate laboVD in this.ChildDelegates)
                        {
                            if (laboVD.AppletID.Contains("Welririx.Resources.BudgetNumberControlApplet"))
                            {
                                r += VisualApplet.GetAppletInstance(out oApplet, new VisualContext(null, this.Page, null, laboVD.AppletID, laboVD.Moniker, VContext.Data));

                                if (r.IsSuccess)
                                {
                                    r += oApplet.Execute("ClearBudgetNumber");
                                }
                            }
                        }
                        if (r.IsSuccess)
                        {
                            r += DisableWorkOrderControl();
                            r += EnableServiceRequestControl();
                            r += DisableEmployeeLeaveControl();
                            r += DisableEmployeeOtherControl();
                            r += DisableAssetInspectionLaborCostControl();
                            if (GetStateValue(m_DataSet_ServiceRequest) != null)
                            {
                                if (bRefreshServiceRequestGrid)
                                {
                                    oDSP = GetStateValue(m_DataSet_ServiceRequest) as DataSetPager;
                                    r += LoadDataToGrid(oDSP, m_Grid_ServiceRequest);
                                    SaveStateValue(m_Boolean_RefreshServiceRequestGrid,false);
                                }
                            }
                        }
                    }
                    else
                    {
                        r = HandleSessionExpiration();
                    }

                    break;
                case m_TabPageID_EmployeeLeave:
                    // Employee leave tab: the same clear, budget reset, toggle and refill steps,
                    // applied to the leave component and grid.
                    IEmployeeLeave iltEmployeeLeave = CompList.GetByID(m_EmployeeLeaveLaborCost) as IEmployeeLeave;
                    if (iltEmployeeLeave != null)
                    {
                        r = iltEmployeeLeave.Clear();
                        //Clear Budget Number
                        foreach (VisualDelegate laboVD in this.ChildDelegates)
                        {
                            if (laboVD.AppletID.Contains("Welririx.Resources.BudgetNumberControlApplet"))
                            {
                                r += VisualApplet.GetAppletInstance(out oApplet, new VisualContext(null, this.Page, null, laboVD.AppletID, laboVD.Moniker, VContext.Data));

                                if (r.IsSuccess)
                                {
                                    r += oApplet.Execute("ClearBudgetNumber");
                                }
                            }
                        }
                        if (r.IsSuccess)
                        {
                            r += DisableWorkOrderControl();
                            r += DisableServiceRequestControl();
                            r += EnableEmployeeLeaveControl();
                            r += DisableEmployeeOtherControl();
                            r += DisableAssetInspectionLaborCostControl();
                            if (GetStateValue(m_DataSet_EmployeeLeave) != null)
                            {
                                if (bRefreshEmployeeLeaveGrid)
                                {
                                    oDSP = GetStateValue(m_DataSet_EmployeeLeave) as DataSetPager;
                                    r += LoadDataToGrid(oDSP, m_Grid_EmployeeLeave);
                                    SaveStateValue(m_Boolean_RefreshEmployeeLeaveGrid, false);
                                }
                            }
                        }
                    }
                    else
                    {
                        r = HandleSessionExpiration();
                    }
                    break;
                case m_TabPageID_EmployeeOther:
                    // Employee other tab: the same steps again, applied to the other-work
                    // component and grid.
                    IEmployeeOther ilcEmployeeOther = CompList.GetByID(m_EmployeeOtherLaborCost) as IEmployeeOther;
                    if (ilcEmployeeOther != null)
                    {
                        r = ilcEmployeeOther.Clear();
                        //Clear Budget Number
                        foreach (VisualDelegate laboVD in this.ChildDelegates)
                        {
                            if (laboVD.AppletID.Contains("Welririx.Resources.BudgetNumberControlApplet"))
                            {
                                r += VisualApplet.GetAppletInstance(out oApplet, new VisualContext(null, this.Page, null, laboVD.AppletID, laboVD.Moniker, VContext.Data));

                                if (r.IsSuccess)
                                {
                                    r += oApplet.Execute("ClearBudgetNumber");
                                }
                            }
                        }
                        if (r.IsSuccess)
                        {
                            r += DisableWorkOrderControl();
                            r += DisableServiceRequestControl();
                            r += DisableEmployeeLeaveControl();
                            r += EnableEmployeeOtherControl();
                            r += DisableAssetInspectionLaborCostControl();
                            if (GetStateValue(m_DataSet_EmployeeOther) != null)
                            {
                                if (bRefreshEmployeeOtherGrid)
                                {
                                    oDSP = GetStateValue(m_DataSet_EmployeeOther) as DataSetPager;
                                    r += LoadDataToGrid(oDSP, m_Grid_EmployeeOther);
                                    SaveStateValue(m_Boolean_RefreshEmployeeOtherGrid, false);
                                }
                            }
                        }
                    }
                    else
                    {
                        r =HandleSessionExpiration();
                    }

                    break;
                case m_TabPageID_AssetInspectionLaborCost:
                    // Asset inspection tab: besides the usual steps, the asset type dropdown is
                    // set to the Blank value before the toggles. FillAssetTypeDropdown runs last
                    // whatever r holds by then, and its result is added to r.
                    IAssetInspectionLaborCost iaLabourCost = CompList.GetByID(m_AssetInspectionLaborCost) as IAssetInspectionLaborCost;
                    if (iaLabourCost != null)
                    {
                        r = iaLabourCost.Clear();
                        //Clear Budget Number
                        foreach (VisualDelegate asstVD in this.ChildDelegates)
                        {
                            if (asstVD.AppletID.Contains("Welririx.Resources.BudgetNumberControlApplet"))
                            {
                                r += VisualApplet.GetAppletInstance(out oApplet, new VisualContext(null, this.Page, null, asstVD.AppletID, asstVD.Moniker, this.VContext.Data));

                                if (r.IsSuccess)
                                {
                                    r += oApplet.Execute("ClearBudgetNumber");
                                }
                            }
                        }
                        // GetDecoratedName gives the dropdown's posted name; "Blank" is the value
                        // of the empty item that FillAssetTypeDropdown puts into the list.
                        String strCntrlID = GetDecoratedName("ddbCompType");
                        r += SetControlValueContaining(strCntrlID,"Blank");
                        if (r.IsSuccess)
                        {
                            r += DisableWorkOrderControl();
                            r += DisableServiceRequestControl();
                            r += DisableEmployeeLeaveControl();
                            r += DisableEmployeeOtherControl();
                            r += EnableAssetInspectionLaborCostControl();
                            if (GetStateValue(m_DataSet_AssetInspectionLaborCost) != null)
                            {
                                if (bRefreshAssetInspectionLaborCostGrid)
                                {
                                    oDSP = GetStateValue(m_DataSet_AssetInspectionLaborCost) as DataSetPager;
                                    r += LoadDataToGrid(oDSP, m_Grid_AssetInspectionLaborCost);
                                    SaveStateValue(m_Boolean_RefreshAssetInspectionLaborCostGrid,false);
                                }
                            }
                        }
                        r += FillAssetTypeDropdown();
                    }
                    else
                    {
                        r = HandleSessionExpiration();
                    }
                    break;
                default:
                    break;
            }
            return r;
        }

        public Result OnCancel()
        {
            Result r = Result.Success;
            // Closes the modal update window, passing false to CloseModalView, and returns that
            // result.
            r = CloseModalView(false);
            return r;
        }
        /// <summary>
        /// Clears the five add-form components, each only if it is present in CompList, and merges
        /// the results with += so one failed clear does not stop the rest. The asset type dropdown
        /// is reset to Blank inside the branch for the service request component, whenever that
        /// component is present and the decorated name is not null.
        /// </summary>
        public Result ClearLaborCostComponents()
        {
            Result r = Result.Success;
            IAssetInspectionLaborCost iAstIspcLabourCost =CompList.GetByID(m_AssetInspectionLaborCost) as IAssetInspectionLaborCost;
            if (iAstIspcLabourCost != null)
            {
                r += iAstIspcLabourCost.Clear();
            }
            ILaborInspectionCost iltInspectionCost = CompList.GetByID(m_ServiceRequestLaborCost) as ILaborInspectionCost;
            if (iltInspectionCost != null)
            {
                r += iltInspectionCost.Clear();
                string compControl = GetDecoratedName("ddbCompType");
                if (compControl != null)
                {
                    r += SetControlValueContaining(compControl, "Blank");
                }
            }
            ILaborCost iltLaborCost = CompList.GetByID(m_WorkOrderLaborCost) as ILaborCost;
            if (iltLaborCost != null)
            {
                r += iltLaborCost.Clear();
            }
            IEmployeeLeave iltEmployeeLeave = CompList.GetByID(m_EmployeeLeaveLaborCost) as IEmployeeLeave;
            if (iltEmployeeLeave != null)
            {
                r += iltEmployeeLeave.Clear();
            }
            IEmployeeOther iltEmployeeOther = CompList.GetByID(m_EmployeeOtherLaborCost) as IEmployeeOther;
            if (iltEmployeeOther != null)
            {
                r += iltEmployeeOther.Clear();
            }
            return r;
        }
        /// <summary>
        /// This method clears all values on the Page and Clears each component on the CompList
        /// </summary>
        /// <returns></returns>
        public Result OnClear()
        {
            Result r = Result.Success;
            // The base clear rule has to succeed first. Then every budget number child applet is
            // cleared, followed by every component in CompList, which includes the edit instances
            // and the employee component.
            r = base.DefaultClearRule();
            if (r.IsSuccess)
            {
                foreach (VisualDelegate laboVD in this.ChildDelegates)
                {
                    if (laboVD.AppletID.Contains("Welririx.Resources.BudgetNumberControlApplet"))
                    {
                        VisualApplet oApplet;
                        r += VisualApplet.GetAppletInstance(out oApplet, new VisualContext(null, this.Page, null, laboVD.AppletID, laboVD.Moniker, VContext.Data));

                        if (r.IsSuccess)
                        {
                            r += oApplet.Execute("ClearBudgetNumber");
                        }
                    }
                }

                // Each component's clear result goes through Assert with a fixed message rather
                // than into r. The returned r therefore reflects only the base rule and the budget
                // applets.
                CompList.ToList().ForEach(x => x.Clear().Assert("Unable to clear component"));
            }
            return r;
        }
        #endregion

        #region Work Order
        #region Search
        /// <summary>
        /// Retrieval of Work Order Employee Labor Usage
        /// </summary>
        /// <param name="sEmployeeID"></param>
        /// <param name="sDepartment"></param>
        /// <param name="sSection"></param>
        /// <param name="dtChargeDateFrom"></param>
        /// <param name="dtChargeDateTo"></param>
        /// <param name="ds"></param>
        /// <returns></returns>
        private Result SearchWorkOrderLaborUsage(String sEmployeeID, String sDepartment, String sSection, DateTime dtChargeDateFrom, DateTime dtChargeDateTo, out DataSetPager ds)
        {
            Result r = Result.Success;
            ds = null;
            // Without the work management license this returns success with ds null, which callers
            // read as nothing to show. The search runs on a new component, so the CompList
            // instances keep their values.
            if (m_HasWorkManagementLicense)
            {
                ILaborCost oLabourCost = NewComponent(m_Moniker_WorkOrderLaborCost) as ILaborCost;
                r = oLabourCost.SearchWorkOrderLaborUsage(sEmployeeID, sDepartment, sSection, dtChargeDateFrom, dtChargeDateTo, ref ds);
            }
            return r;
        }
        #endregion

        #region Add

        /// <summary>
        /// Adds a work order labor row from the add form. The work order's activity definition key
        /// is first copied onto the task's parent activity, before ValidateTask runs. Then come
        /// validation of the task, page controls and child applets, and the date order check. Spans
        /// over 15 days ask for confirmation; shorter ones are saved at once, followed by a search
        /// so the new row shows.
        /// </summary>
        public Result AddWorkOrderLaborUsage()
        {
            Result r = Result.Success;
            ILaborCost iltLaborCost = CompList.GetByID(m_WorkOrderLaborCost) as ILaborCost;
            if (iltLaborCost != null)
            {
                // This line needs Task, its ParentActivity, WorkOrder and its Activity all to be
                // present on the component.
                iltLaborCost.Task.ParentActivity.ActivityDefinitionKey = iltLaborCost.WorkOrder.Activity.ActivityDefinitionKey;

                //Validate the data in the query
                bool bValidateTask;
                r += ValidateTask(iltLaborCost.Task, out bValidateTask);
                // Because of &&, the page controls are validated only when the task is valid. An
                // invalid task leaves its message on ebTask and nothing else happens, while r
                // keeps the task's result.
                if (bValidateTask && ValidatePageControls())
                {
                    r += base.ValidateChildApplets();

                    // Going on requires the merged result to be both successful and of Information
                    // severity. Any other severity from a child applet stops the add, even when
                    // IsSuccess is true.
                    if (r.IsSuccess && r.Severity == ResultSeverity.Information)
                    {
                        /*Validate Charge Date Range*/
                        // An empty end date (NullDefault.DateTimeDefault) skips the order check.
                        // Otherwise an end before the start puts a message on the From field and
                        // nothing is saved.
                        if (iltLaborCost.ChargeDateTimeEnd.CompareTo(NullDefault.DateTimeDefault) != 0 && iltLaborCost.ChargeDateTimeEnd < iltLaborCost.ChargeDateTime)
                        {
                            String strMsg1Temp = "";
                            r += ServerApplication.Strings.LoadLocalString(ref strMsg1Temp, "EmployeeTimesheetApplet_ChargeToGTChargeFrom");
                            String strCntrlID1 = base.GetDecoratedName("ebWorkOrderChargeDateFrom");
                            base.SetValidationMessage(strCntrlID1, strMsg1Temp);
                        }
                        else
                        {
                            // The span counts both ends of the range by adding a day to the end. A
                            // start at 09:00 on day 1 and an end at 17:00 on day 16 give 16 days 8
                            // hours, so Days is 16 and confirmation is asked. An end on day 15
                            // gives Days 15 and saves directly. An empty end (year 1) passes the
                            // order check above and gives a negative span, so it also saves
                            // directly.
                            TimeSpan tsDays = iltLaborCost.ChargeDateTimeEnd.AddDays(1) - iltLaborCost.ChargeDateTime;
                            if (tsDays.Days > 15)
                            {
                                String strMsgTemp = base.LoadLocalString("WarningNumberDays", tsDays.Days.ToString());
                                // The save continues in OnConfirmWorkOrderUsageDays once the user
                                // answers. This request returns the message box result without
                                // saving anything.
                                r = base.OpenMessageBox(strMsgTemp, OnConfirmWorkOrderUsageDays, CmdShowMessageBox.MessageBoxButton.YesNo);
                            }
                            else
                            {
                                r = AddWorkOrderLaborUsageConfirmed();
                            }
                        }
                    }
                }
            }
            else
            {
                r = HandleSessionExpiration();
            }
            return r;
        }

        /// <summary>
        /// Confirmation callback. Only a first argument whose string form equals "Yes" exactly,
        /// case included, saves the row. Any other answer, or none, returns success without saving.
        /// </summary>
        public Result OnConfirmWorkOrderUsageDays(params Object[] objYesNo)
        {
            Result r = Result.Success;
            if (objYesNo.Length > 0 && Converter.CastToString(objYesNo[0]).Equals("Yes"))
                r = AddWorkOrderLaborUsageConfirmed();
            return r;
        }
        /// <summary>
        /// Saves from the add-form component, which is fetched again because this may run on the
        /// confirmation callback's request. On success, the employee ID goes into the search box
        /// and a no-argument search runs, so the current tab, or the full Summary, is refreshed for
        /// that employee. Each step runs only if the one before it succeeded.
        /// </summary>
        private Result AddWorkOrderLaborUsageConfirmed()
        {
            Result r = Result.Success;
            ILaborCost iltLaborCost = CompList.GetByID(m_WorkOrderLaborCost) as ILaborCost;
            r = iltLaborCost.AddWorkOrderLaborUsage();
            if (r.IsSuccess)
            {
                r = SetControlValueContaining(m_EditBox_EmployeeID, iltLaborCost.Employee.EmployeeID);
            }
            if (r.IsSuccess)
            {
                r = PerformSearch();
            }
            return r;
        }
        #endregion

        #region Edit
        /// <summary>
        /// Opens the modal update page for a clicked row; oInput[0] is the row's cost key, cast to
        /// int. The edit instance is cleared before loading so nothing from an earlier edit
        /// remains, and m_CurrentPage records the update page so InitialLoad leaves the tabs alone.
        /// A null oInput returns success and does nothing.
        /// </summary>
        public Result EditWorkOrderLaborUsage(params Object[] oInput)
        {
            Result r = Result.Success;

            if (oInput != null)
            {
                //Clear component & fill keys
                ILaborCost iltLaborCost = CompList.GetByID(m_WorkOrderLaborCostEdit) as ILaborCost;
                if (iltLaborCost != null)
                {
                    r = iltLaborCost.Clear();
                    if (r.IsSuccess)
                    {
                        iltLaborCost.CostKey = Converter.CastToInt(oInput[0]);
                        r = iltLaborCost.LoadByKey();
                    }
                    //Open Window
                    if (r.IsSuccess)
                    {
                        this.SaveStateValue(m_CurrentPage, m_Page_UpdateWorkOrder);
                        r = base.OpenModalWindow(base.PagePath + "/" + m_Page_UpdateWorkOrder, 600, 466, m_PageTitle_WorkOrder);
                    }
                }
                else
                {
                    r = HandleSessionExpiration();
                }
            }
            return r;
        }
        /// <summary>
        /// Saves the edited row from the modal. Task, page and child-applet validation and the date
        /// order check match the add path, but there is no long-span confirmation. The budget keys
        /// are loaded by key, the hours go through CalculateHoursWorked when both dates are set,
        /// and UpdateCost saves. The modal then closes, asking the main page to run PerformSearch.
        /// </summary>
        public Result UpdateWorkOrderLaborUsage()
        {
            Result r = Result.Success;
            ILaborCost iltLaborCost = CompList.GetByID(m_WorkOrderLaborCostEdit) as ILaborCost;
            //Validate the data in the query
            if (iltLaborCost != null)
            {
                iltLaborCost.Task.ParentActivity.ActivityDefinitionKey = iltLaborCost.WorkOrder.Activity.ActivityDefinitionKey;
                bool bValidateTask;
                r += ValidateTask(iltLaborCost.Task, out bValidateTask);
                if (bValidateTask && base.ValidatePageControls())
                {
                    r += base.ValidateChildApplets();

                    if (r.IsSuccess && r.Severity == ResultSeverity.Information)
                    {
                        /*Validate Charge Date Range*/
                        if (iltLaborCost.ChargeDateTimeEnd.CompareTo(NullDefault.DateTimeDefault) != 0 && iltLaborCost.ChargeDateTimeEnd < iltLaborCost.ChargeDateTime)
                        {
                            String strMsg1Temp = "";
                            r += ServerApplication.Strings.LoadLocalString(ref strMsg1Temp, "EmployeeTimesheetApplet_ChargeToGTChargeFrom");
                            String strCntrlID1 = base.GetDecoratedName("ebWorkOrderChargeDateFrom");
                            base.SetValidationMessage(strCntrlID1, strMsg1Temp);
                        }
                        else
                        {
                            r += iltLaborCost.SourceBudgetKey.LoadByKey();
                            if (r.IsSuccess)
                            {
                                r += iltLaborCost.DestinationBudgetKey.LoadByKey();
                            }
                            if (r.IsSuccess)
                            {
                                if (!Component.IsEmptyValue(iltLaborCost.ChargeDateTime) && !Component.IsEmptyValue(iltLaborCost.ChargeDateTimeEnd))
                                {
                                    // Example: 08:00 on day 1 to 16:00 on day 3 becomes 3 days 8
                                    // hours after a day is added to the end, so GetDays is asked
                                    // for 3 days from the start. The number of dates it returns is
                                    // passed to CalculateHoursWorked together with the entered
                                    // hours and a share of 1.
                                    TimeSpan tsTemp = iltLaborCost.ChargeDateTimeEnd.AddDays(1) - iltLaborCost.ChargeDateTime;
                                    DateTime[] olistDTs;
                                    r += DateUtils.GetDays(out olistDTs, iltLaborCost.ChargeDateTime, 0, tsTemp.Days, false, true, true, base.CurrentUser);
                                    double dblTemp = 0;
                                    r += iltLaborCost.CalculateHoursWorked(iltLaborCost.HoursWorked, olistDTs.Length, 1, ref dblTemp);
                                }
                            }
                            if (r.IsSuccess)
                            {
                                r += iltLaborCost.UpdateCost();
                            }
                            if (r.IsSuccess)
                            {
                                // The page name goes back to the main page before closing, so the
                                // next InitialLoad runs the main-page branch again.
                                this.SaveStateValue(m_CurrentPage, m_Page_MainPage);
                                r += base.CloseModalView("PerformSearch");
                            }
                        }
                    }
                }
            }
            else
            {
                r = HandleSessionExpiration();
            }
            return r;
        }
        #endregion

        #region Delete
        /// <summary>
        /// Removes a row deleted from the work order Summary grid. The first deleted key is loaded
        /// into a new component and deleted, then PerformSearch refreshes just this category. Only
        /// DeletedKeys[0] is used, so one row is handled per call.
        /// </summary>
        public Result DeleteWorkOrderLaborUsage()
        {
            Result r = Result.Success;
            GridState gds = GetControlValueContaining(m_Grid_WorkOrderSummary) as GridState;
            if (gds != null)
            {
                ILaborCost iltLaborCost = NewComponent(m_Moniker_WorkOrderLaborCost, base.CurrentUser) as ILaborCost;
                if (iltLaborCost != null)
                {
                    iltLaborCost.CostKey = Converter.CastToInt(gds.DeletedKeys[0]);
                    r = iltLaborCost.LoadByKey();
                    if (r.IsSuccess)
                    {
                        r = iltLaborCost.DeleteCost();
                    }
                    if (r.IsSuccess)
                    {
                        // The key string routes PerformSearch to the single-category branch only
                        // when Summary is the stored tab. From a category tab the argument is
                        // ignored and that tab's own search runs.
                        r = PerformSearch(m_WorkOrderLaborCost);
                    }
                }
            }
            return r;
        }
        /// <summary>
        /// Same as the Summary delete but for the detail grid. With no GridState or no deleted key,
        /// it returns success and does nothing.
        /// </summary>
        public Result DeleteWorkOrderRecord()
        {
            Result r = Result.Success;
            GridState gds = GetControlValueContaining(m_Grid_WorkOrder) as GridState;
            if (gds != null && gds.DeletedKeys.Count > 0)
            {
                ILaborCost iltLaborCost = NewComponent(m_Moniker_WorkOrderLaborCost, base.CurrentUser) as ILaborCost;
                if (iltLaborCost != null)
                {
                    iltLaborCost.CostKey = Converter.CastToInt(gds.DeletedKeys[0]);
                    r = iltLaborCost.LoadByKey();
                    if (r.IsSuccess)
                    {
                        r = iltLaborCost.DeleteCost();
                    }
                    if (r.IsSuccess)
                    {
                        r = PerformSearch(m_WorkOrderLaborCost);
                    }
                }
            }
            return r;
        }
        #endregion

        #region Page Control Configuration
        /// <summary>
        /// Enable Work Order tab page controls
        /// </summary>
        /// <returns></returns>
        private Result EnableWorkOrderControl()
        {
            // Queues client commands that mark the four work order fields required. GetControlName
            // supplies the full posted name, or an empty string when no posted control ends with
            // the short name. Without the license no command is sent.
            Result r = Result.Success;
            if (m_HasWorkManagementLicense)
            {
                r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebWorkOrderEmployeeID"), "Required", true));
                r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebWorkOrderHoursWorked"), "Required", true));
                r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebWorkOrderPayType"), "Required", true));
                r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebWorkOrderNumber"), "Required", true));
            }
            return r;
        }
        /// <summary>
        /// Disable Work Order tab page controls
        /// </summary>
        /// <returns></returns>
        private Result DisableWorkOrderControl()
        {
            // Mirror of EnableWorkOrderControl that sets Required to false on the same four
            // fields.
            Result r = Result.Success;
            if (m_HasWorkManagementLicense)
            {
                r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebWorkOrderEmployeeID"), "Required", false));
                r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebWorkOrderHoursWorked"), "Required", false));
                r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebWorkOrderPayType"), "Required", false));
                r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebWorkOrderNumber"), "Required", false));
            }
            return r;
        }

        /// <summary>
        /// Enable Work Order tab page controls for initial tab swap
        /// The difference is that the object names are "ebWorkOrderEmployeeID" instead of
        /// "_ctl0_ctl10_ctl11_ctl0_ebWorkOrderEmployeeID"
        /// </summary>
        /// <returns></returns>
        private Result EnableWorkOrderControlAtInitialSwap()
        {
            // Sets Required on the server controls found by their plain IDs; a control that is not
            // found is skipped. r is never changed, so this returns success.
            Result r = Result.Success;
            if (m_HasWorkManagementLicense)
            {
                EditBox oEmployeeIDebTemp = FindControl("ebWorkOrderEmployeeID") as EditBox;
                EditBox oHoursWorkedebTemp = FindControl("ebWorkOrderHoursWorked") as EditBox;
                EditBox oPayTypebTemp = FindControl("ebWorkOrderPayType") as EditBox;
                if (oEmployeeIDebTemp != null)
                {
                    oEmployeeIDebTemp.Required = true;
                }
                if (oHoursWorkedebTemp != null)
                {
                    oHoursWorkedebTemp.Required = true;
                }
                if (oPayTypebTemp != null)
                {
                    oPayTypebTemp.Required = true;
                }
                EditBox oWorkOrderNumberebTemp = FindControl("ebWorkOrderNumber") as EditBox;
                if (oWorkOrderNumberebTemp != null)
                {
                    oWorkOrderNumberebTemp.Required = true;
                }
            }
            return r;
        }

        /// <summary>
        /// Opens the work order lookup as a child applet; the choice comes back through
        /// WorkOrderPopupClosed.
        /// </summary>
        public Result OnWorkOrderPopup()
        {
            Result r = Result.Success;
            r += base.CallChildApplet("Welririx.WorkManagement.WorkOrderPopupApplet", new EventDelegate(WorkOrderPopupClosed));
            return r;
        }
        /// <summary>
        /// Event handler for when the return has come from the Work Order popup applet
        /// </summary>
        public Result WorkOrderPopupClosed(params Object[] parameters)
        {
            // Takes cell 0 of the first selected row as the work order number, so a selection has
            // to be present when the GridState arrives.
            Result r = Result.Success;
            if (parameters != null && parameters.Length > 0 && parameters[0] is GridState)
            {
                //receive parameters
                GridState gds = (GridState)parameters[0];
                string sWorkOrderNumber = Converter.CastToString(gds.SelectedRows[0].Cells[0].Value);
                r += SetControlValueContaining("ebWorkOrderNumber", sWorkOrderNumber);
            }
            return r;
        }
        public Result OnServiceRequestPopup()
        {
            Result r = Result.Success;
            // The typed service request number, cast to int, goes to the lookup after two false
            // flags; the answer returns through BackFromRequestPopup.
            int iTempSrNum = Converter.CastToInt(GetControlValueContaining("ebServiceRequestNumber"));
            //Call the Service Request Search Pop-up
            r = base.CallChildApplet("Welririx.CRM.SRLookupApplet", new EventDelegate(BackFromRequestPopup), new Object[] { false, false, iTempSrNum });
            return r;
        }

        /// <summary>
        /// Event handler for when the return has come from the Service Request lookup applet
        /// </summary>
        public Result BackFromRequestPopup(params Object[] info)
        {
            // Uses the GridState's SelectedKey rather than a cell. A null key leaves the box
            // unchanged, and the result of setting the box is not merged into r.
            Result r = Result.Success;
            if (info != null && info.Length > 0 && info[0] is GridState)
            {
                //receive parameters
                GridState gds = info[0] as GridState;
                if (gds.SelectedKey != null)
                {
                    string sServiceRequestNumber = gds.SelectedKey.ToString();
                    SetControlValueContaining("ebServiceRequestNumber", sServiceRequestNumber);
                }
            }
            return r;
        }
        #endregion
        #region TaskPopup
        /// <summary>
        /// Asks the task definition to validate itself. When the task is invalid, sTemp starts as
        /// the message key, is replaced by the localised text and is shown on the ebTask box.
        /// Callers decide whether to go on from the out flag, not from the Result.
        /// </summary>
        public Result ValidateTask(ITaskDefinition oTD, out bool bValid)
        {
            Result r = oTD.ValidateTask(out bValid);
            if (!bValid)
            {
                string sTemp = "EmployeeTimesheetApplet_InvalidTask";
                r += ServerApplication.Strings.LoadLocalString(ref sTemp, sTemp);
                string ctlMessage = GetDecoratedName("ebTask");
                r += SetValidationMessage(ctlMessage, sTemp);
            }
            return r;
        }

        /// <summary>
        /// Opens the task popup for the typed work order, whose activity definition key is found by
        /// loading it. A key above 1 opens TaskMilestonePopupApplet with that key, exactly 1 shows
        /// the no-activity message, and 0 or less shows the invalid work order message. For
        /// example, a load that finds no data keeps the key at 0, and the invalid message is set on
        /// ebWorkOrderNumber.
        /// </summary>
        public Result TaskPopup()
        {
            Result r = Result.Success;
            int iWorkOrderNumber = Converter.CastToInt(GetControlValueContaining("ebWorkOrderNumber"));
            int iParentDefKey = 0;
            IWorkOrder oTempWO = NewComponent("Welririx.WorkManagement.WorkOrder") as IWorkOrder;
            if (oTempWO != null)
            {
                oTempWO.WorkOrderNumber = iWorkOrderNumber;
                r += oTempWO.Load();
                if (r.IsSuccess && !r.IsNoDataFound)
                {
                    iParentDefKey = oTempWO.Activity.ActivityDefinitionKey;
                }
            }
            if (iParentDefKey > 1)
            {
                r += base.CallChildApplet("Welririx.WorkManagement.TaskMilestonePopupApplet", new EventDelegate(TaskPopupClosed), iParentDefKey);
            }
            else if (iParentDefKey == 1)
            {
                string sTemp = "EmployeeTimesheetApplet_NoActivity";
                r += ServerApplication.Strings.LoadLocalString(ref sTemp, sTemp);
                string ctlMessage = GetDecoratedName("ebWorkOrderNumber");
                r += SetValidationMessage(ctlMessage, sTemp);
            }
            else
            {
                string sTemp = "EmployeeTimesheetApplet_InvalidWorkOrder";
                r += ServerApplication.Strings.LoadLocalString(ref sTemp, sTemp);
                string ctlMessage = GetDecoratedName("ebWorkOrderNumber");
                r += SetValidationMessage(ctlMessage, sTemp);
            }
            return r;
        }
        /// <summary>
        /// Event handler for when the return has come from the Task popup
        /// </summary>
        public Result TaskPopupClosed(params Object[] parameters)
        {
            Result r = Result.Success;
            if (parameters != null && parameters.Length > 0 && parameters[0] is GridState)
            {

                //receive parameters
                GridState gds = (GridState)parameters[0];
                string sTask = Converter.CastToString(gds.SelectedRows[0].Cells[1].Value);
                r += SetControlValueContaining("ebTask", sTask);
            }
            return r;
        }
        #endregion
        #endregion

        #region Service Request
        #region Search
        /// <summary>
        /// Retrieval of Service Request Employee Labor Usage
        /// </summary>
        /// <param name="sEmployeeID"></param>
        /// <param name="sDepartment"></param>
        /// <param name="sSection"></param>
        /// <param name="dtChargeDateFrom"></param>
        /// <param name="dtChargeDateTo"></param>
        /// <param name="ds"></param>
        /// <returns></returns>
        private Result SearchServiceRequestLaborUsage(String sEmployeeID, String sDepartment, String sSection, DateTime dtChargeDateFrom, DateTime dtChargeDateTo, out DataSetPager ds)
        {
            Result r = Result.Success;
            ds = null;
            // Gated on the customer service license in the same way as the work order search: when
            // unlicensed, it returns success with a null ds.
            if (m_HasCustomerServiceLicense)
            {
                ILaborInspectionCost oLabourCost = NewComponent(m_Moniker_ServiceRequestLaborCost) as ILaborInspectionCost;
                r = oLabourCost.SearchServiceRequestLaborUsage(sEmployeeID, sDepartment, sSection, dtChargeDateFrom, dtChargeDateTo, ref ds);
            }
            return r;
        }
       #endregion
        #region Add

        /// <summary>
        /// Adds a service request labor row. There is no task validation here. The component is
        /// looked up only after page and child-applet validation pass, so a missing component is
        /// reported only at that point. The 15-day confirmation rule matches the work order path.
        /// </summary>
        public Result AddServiceRequestLaborUsage()
        {
            Result r = Result.Success;
            if (ValidatePageControls())
            {
                r += base.ValidateChildApplets();

                if (r.IsSuccess && r.Severity == ResultSeverity.Information)
                {
                    ILaborInspectionCost iltVisitInspectionCost = CompList.GetByID(m_ServiceRequestLaborCost) as ILaborInspectionCost;
                    if (iltVisitInspectionCost != null)
                    {
                        /*Validate Charge Date Range*/
                        // Service request rows use ChargeDateTimeStart where the other categories
                        // use ChargeDateTime.
                        if (iltVisitInspectionCost.ChargeDateTimeEnd.CompareTo(NullDefault.DateTimeDefault) != 0 && iltVisitInspectionCost.ChargeDateTimeEnd < iltVisitInspectionCost.ChargeDateTimeStart)
                        {
                            String strMsgTemp = "";
                            r += ServerApplication.Strings.LoadLocalString(ref strMsgTemp, "EmployeeTimesheetApplet_ChargeToGTChargeFrom");
                            String strCntrlID = base.GetDecoratedName("ebServiceRequestChargeDateFrom");
                            base.SetValidationMessage(strCntrlID, strMsgTemp);
                        }
                        else
                        {
                            // Example: a start and an end at the same clock time on day 1 and day
                            // 16 give 16 days once the extra day is added. That is above 15, so
                            // confirmation is asked.
                            TimeSpan tsDays = iltVisitInspectionCost.ChargeDateTimeEnd.AddDays(1) - iltVisitInspectionCost.ChargeDateTimeStart;
                            if (tsDays.Days > 15)
                            {
                                String strMsgTemp = base.LoadLocalString("WarningNumberDays", tsDays.Days.ToString());
                                r = base.OpenMessageBox(strMsgTemp, OnConfirmServiceRequestUsageDays, CmdShowMessageBox.MessageBoxButton.YesNo);
                            }
                            else
                            {
                                r = AddServiceRequestLaborUsageConfirmed();
                            }
                        }
                    }
                    else
                    {
                        r = HandleSessionExpiration();
                    }
                }
            }
            return r;
        }

        public Result OnConfirmServiceRequestUsageDays(params Object[] objYesNo)
        {
            Result r = Result.Success;
            // Only an exact "Yes" saves; any other answer returns success.
            if (objYesNo.Length > 0 && Converter.CastToString(objYesNo[0]).Equals("Yes"))
                r = AddServiceRequestLaborUsageConfirmed();
            return r;
        }
        private Result AddServiceRequestLaborUsageConfirmed()
        {
            // Saves from the add-form component, then writes its employee ID to the search box and
            // searches, each step only after the one before it succeeded.
            ILaborInspectionCost iltVisitInspectionCost = CompList.GetByID(m_ServiceRequestLaborCost) as ILaborInspectionCost;
            Result r = iltVisitInspectionCost.AddServiceRequestLaborUsage();
            if (r.IsSuccess)
            {
                r = SetControlValueContaining(m_EditBox_EmployeeID, iltVisitInspectionCost.Employee.EmployeeID);
            }
            if (r.IsSuccess)
            {
                r = PerformSearch();
            }
            return r;
        }
        #endregion

        #region Edit
        public Result EditServiceRequestLaborUsage(params Object[] oInput)
        {
            Result r = Result.Success;

            // Same as the work order edit, using the service request edit instance and update
            // page.
            if (oInput != null)
            {
                //Clear component & fill keys
                ILaborInspectionCost iltVisitInspectionCost = CompList.GetByID(m_ServiceRequestLaborCostEdit) as ILaborInspectionCost;
                if (iltVisitInspectionCost != null)
                {
                    r = iltVisitInspectionCost.Clear();
                    if (r.IsSuccess)
                    {
                        iltVisitInspectionCost.CostKey = Converter.CastToInt(oInput[0]);
                        r = iltVisitInspectionCost.LoadByKey();
                    }
                    //Open Window
                    if (r.IsSuccess)
                    {
                        this.SaveStateValue(m_CurrentPage, m_Page_UpdateServiceRequest);
                        r = base.OpenModalWindow(base.PagePath + "/" + m_Page_UpdateServiceRequest, 600, 466, m_PageTitle_ServiceRequest);
                    }
                }
                else
                {
                    r = HandleSessionExpiration();
                }
            }
            return r;
        }
        public Result UpdateServiceRequestLaborUsage()
        {
            Result r = Result.Success;
            // Service request update: page and child-applet validation come first. Then the edit
            // instance's date order, budget keys and hours recalculation over GetDays' dates are
            // handled, UpdateCost saves, and the modal closes with PerformSearch.
            if (base.ValidatePageControls())
            {
                r += base.ValidateChildApplets();

                if (r.IsSuccess && r.Severity == ResultSeverity.Information)
                {
                    ILaborInspectionCost iltVisitInspectionCost = CompList.GetByID(m_ServiceRequestLaborCostEdit) as ILaborInspectionCost;
                    //Validate the data in the query
                    if (iltVisitInspectionCost != null)
                    {
                        /*Validate Charge Date Range*/
                        if (iltVisitInspectionCost.ChargeDateTimeEnd.CompareTo(NullDefault.DateTimeDefault) != 0 && iltVisitInspectionCost.ChargeDateTimeEnd < iltVisitInspectionCost.ChargeDateTimeStart)
                        {
                            String strMsg1Temp = "";
                            r += ServerApplication.Strings.LoadLocalString(ref strMsg1Temp, "EmployeeTimesheetApplet_ChargeToGTChargeFrom");
                            String strCntrlID1 = base.GetDecoratedName("ebServiceRequestChargeDateFrom");
                            base.SetValidationMessage(strCntrlID1, strMsg1Temp);
                        }
                        else
                        {
                            r += iltVisitInspectionCost.SourceBudgetKey.LoadByKey();
                            if (r.IsSuccess)
                            {
                                r += iltVisitInspectionCost.DestinationBudgetKey.LoadByKey();
                            }
                            if (r.IsSuccess)
                            {
                                if (!Component.IsEmptyValue(iltVisitInspectionCost.ChargeDateTimeStart) && !Component.IsEmptyValue(iltVisitInspectionCost.ChargeDateTimeEnd))
                                {
                                    TimeSpan tsTemp = iltVisitInspectionCost.ChargeDateTimeEnd.AddDays(1) - iltVisitInspectionCost.ChargeDateTimeStart;
                                    DateTime[] olistDTs;
                                    r += DateUtils.GetDays(out olistDTs, iltVisitInspectionCost.ChargeDateTimeStart, 0, tsTemp.Days, false, true, true, base.CurrentUser);
                                    double dblTemp = 0;
                                    r += iltVisitInspectionCost.CalculateHoursWorked(iltVisitInspectionCost.HoursWorked, olistDTs.Length, 1, ref dblTemp);
                                }

                            }
                            if (r.IsSuccess)
                            {
                                r += iltVisitInspectionCost.UpdateCost();
                            }
                            if (r.IsSuccess)
                            {
                                this.SaveStateValue(m_CurrentPage, m_Page_MainPage);
                                r += base.CloseModalView("PerformSearch");

                            }
                        }
                    }
                    else
                    {
                        r = HandleSessionExpiration();
                    }
                }
            }
            return r;
        }
        #endregion

        #region Delete
        public Result DeleteServiceRequestLaborUsage()
        {
            Result r = Result.Success;
            // Summary-grid delete for service requests. It loads the first deleted key into a new
            // component, deletes it and refreshes only the service request Summary grid.
            GridState gds = GetControlValueContaining(m_Grid_ServiceRequestSummary) as GridState;
            if (gds != null)
            {
                ILaborInspectionCost iltVisitInspectionCost = NewComponent(m_Moniker_ServiceRequestLaborCost, base.CurrentUser) as ILaborInspectionCost;
                if (iltVisitInspectionCost != null)
                {
                    iltVisitInspectionCost.CostKey = Converter.CastToInt(gds.DeletedKeys[0]);
                    r = iltVisitInspectionCost.LoadByKey();
                    if (r.IsSuccess)
                    {
                        r = iltVisitInspectionCost.DeleteCost();
                    }
                    if (r.IsSuccess)
                    {
                        r = PerformSearch(m_ServiceRequestLaborCost);
                    }
                }
            }
            return r;
        }
        public Result DeleteServiceRequestRecord()
        {
            Result r = Result.Success;
            // Detail-grid delete for service requests; nothing happens without a deleted key.
            GridState gds = GetControlValueContaining(m_Grid_ServiceRequest) as GridState;
            if (gds != null && gds.DeletedKeys.Count > 0)
            {
                ILaborInspectionCost iltVisitInspectionCost = NewComponent(m_Moniker_ServiceRequestLaborCost, base.CurrentUser) as ILaborInspectionCost;
                if (iltVisitInspectionCost != null)
                {
                    iltVisitInspectionCost.CostKey = Converter.CastToInt(gds.DeletedKeys[0]);
                    r = iltVisitInspectionCost.LoadByKey();
                    if (r.IsSuccess)
                    {
                        r = iltVisitInspectionCost.DeleteCost();
                    }
                    if (r.IsSuccess)
                    {
                        r = PerformSearch(m_ServiceRequestLaborCost);
                    }
                }
            }
            return r;
        }
        #endregion

        #region Page Control Configuration
        public Result EnableServiceRequestControl()
        {
            // Marks the four service request fields required through client commands; nothing is
            // sent without the customer service license.
            Result r = Result.Success;
            if (m_HasCustomerServiceLicense)
            {
                r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebServiceRequestEmployeeID"), "Required", true));
                r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebServiceRequestHoursWorked"), "Required", true));
                r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebServiceRequestPayType"), "Required", true));
                r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebServiceRequestNumber"), "Required", true));
            }
            return r;
        }

        public Result DisableServiceRequestControl()
        {
            // Clears Required on the same four fields, under the same license check.
            Result r = Result.Success;
            if (m_HasCustomerServiceLicense)
            {
                r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebServiceRequestEmployeeID"), "Required", false));
                r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebServiceRequestHoursWorked"), "Required", false));
                r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebServiceRequestPayType"), "Required", false));
                r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebServiceRequestNumber"), "Required", false));
            }
            return r;
        }

        /// <summary>
        /// Enable Service Request tab page controls for initial tab swap
        /// The difference is that the object names are "ebServiceRequestEmployeeID" instead of
        /// "_ctl0_ctl10_ctl11_ctl0_ebServiceRequestEmployeeID"
        /// </summary>
        /// <returns></returns>
        private Result EnableServiceRequestControlAtInitialSwap()
        {
            Result r = Result.Success;

            // Server-side Required marking by plain control ID, skipped without the license; it
            // returns success in every case.
            if (m_HasCustomerServiceLicense)
            {
                EditBox oEmployeeIDebTemp = FindControl("ebServiceRequestEmployeeID") as EditBox;
                EditBox oHoursWorkedebTemp = FindControl("ebServiceRequestHoursWorked") as EditBox;
                EditBox oPayTypebTemp = FindControl("ebServiceRequestPayType") as EditBox;
                if (oEmployeeIDebTemp != null)
                {
                    oEmployeeIDebTemp.Required = true;
                }
                if (oHoursWorkedebTemp != null)
                {
                    oHoursWorkedebTemp.Required = true;
                }
                if (oPayTypebTemp != null)
                {
                    oPayTypebTemp.Required = true;
                }
                EditBox oServiceRequestNumberebTemp = FindControl("ebServiceRequestNumber") as EditBox;
                if (oServiceRequestNumberebTemp != null)
                {
                    oServiceRequestNumberebTemp.Required = true;
                }
            }
            return r;
        }
        #endregion
        #region Work Template Popup
        #endregion
        #endregion

        #region Employee Leave
        #region Search
        /// <summary>
        /// Retrieval of Employee Leave Labor Usage
        /// </summary>
        /// <param name="sEmployeeID"></param>
        /// <param name="sDepartment"></param>
        /// <param name="sSection"></param>
        /// <param name="dtChargeDateFrom"></param>
        /// <param name="dtChargeDateTo"></param>
        /// <param name="ds"></param>
        /// <returns></returns>
        private Result SearchEmployeeLeaveLaborUsage(String sEmployeeID, String sDepartment, String sSection, DateTime dtChargeDateFrom, DateTime dtChargeDateTo, out DataSetPager ds)
        {
            // There is no license check, so the leave search runs whenever it is called. ds is set
            // to null and then filled through ref by the component's search.
            ds = null;
            IEmployeeLeave oEmployeeLeave = NewComponent(m_Moniker_EmployeeLeaveLaborCost) as IEmployeeLeave;
            return oEmployeeLeave.SearchEmployeeLeaveLaborUsage(sEmployeeID, sDepartment, sSection, dtChargeDateFrom, dtChargeDateTo, ref ds);
        }
        #endregion

        #region Add

        /// <summary>
        /// Adds an employee leave row. It checks LeaveDateTime and LeaveDateTimeEnd, shows
        /// misordered dates on the leave From box with the leave-specific message, and follows the
        /// same 15-day confirmation rule as the other categories.
        /// </summary>
        public Result AddEmployeeLeaveLaborUsage()
        {
            Result r = Result.Success;
            if (base.ValidatePageControls())
            {
                r += base.ValidateChildApplets();

                if (r.IsSuccess && r.Severity == ResultSeverity.Information)
                {
                    IEmployeeLeave iltEmployeeLeave = CompList.GetByID(m_EmployeeLeaveLaborCost) as IEmployeeLeave;
                    if (iltEmployeeLeave != null)
                    {
                        /*Validate Charge Date Range*/
                        if (iltEmployeeLeave.LeaveDateTimeEnd.CompareTo(NullDefault.DateTimeDefault) != 0 && iltEmployeeLeave.LeaveDateTimeEnd < iltEmployeeLeave.LeaveDateTime)
                        {
                            String strMsgTemp = "";
                            r += ServerApplication.Strings.LoadLocalString(ref strMsgTemp, "EmployeeTimesheetApplet_LeaveToGTLeaveFrom");
                            String strCntrlID = base.GetDecoratedName("ebEmployeeLeaveLeaveDateFrom");
                            base.SetValidationMessage(strCntrlID, strMsgTemp);
                        }
                        else
                        {
                            TimeSpan tsDays = iltEmployeeLeave.LeaveDateTimeEnd.AddDays(1) - iltEmployeeLeave.LeaveDateTime;
                            if (tsDays.Days > 15)
                            {
                                String strMsgTemp = base.LoadLocalString("WarningNumberDays", tsDays.Days.ToString());
                                r = base.OpenMessageBox(strMsgTemp, OnConfirmAddEmployeeLeaveDays, CmdShowMessageBox.MessageBoxButton.YesNo);
                            }
                            else
                            {
                                r = AddEmployeeLeaveLaborUsageConfirmed();
                            }
                        }
                    }
                    else
                    {
                        // Here the session-expiry result is merged into r with += rather than
                        // replacing it.
                        r += HandleSessionExpiration();
                    }
                }
            }
            return r;
        }

        public Result OnConfirmAddEmployeeLeaveDays(params Object[] objYesNo)
        {
            Result r = Result.Success;
            // Only an exact "Yes" continues the leave add.
            if (objYesNo.Length > 0 && Converter.CastToString(objYesNo[0]).Equals("Yes"))
                r = AddEmployeeLeaveLaborUsageConfirmed();
            return r;
        }
        private Result AddEmployeeLeaveLaborUsageConfirmed()
        {
            Result r = Result.Success;
            // The leave save result starts r. The employee ID and search results are merged in
            // with +=, each only while r is still successful.
            IEmployeeLeave iltEmployeeLeave = CompList.GetByID(m_EmployeeLeaveLaborCost) as IEmployeeLeave;
            r = iltEmployeeLeave.AddEmployeeLeaveLaborUsage();
            if (r.IsSuccess)
            {
                r += SetControlValueContaining(m_EditBox_EmployeeID, iltEmployeeLeave.Employee.EmployeeID);
            }
            if (r.IsSuccess)
            {
                r += PerformSearch();
            }
            return r;
        }
        #endregion

        #region Edit
        public Result EditEmployeeLeaveLaborUsage(params Object[] oInput)
        {
            Result r = Result.Success;

            // Leave edit: clears the leave edit instance, loads the clicked cost key and opens the
            // leave update page.
            if (oInput != null)
            {
                //Clear component & fill keys
                IEmployeeLeave iltEmployeeLeave = CompList.GetByID(m_EmployeeLeaveLaborCostEdit) as IEmployeeLeave;
                if (iltEmployeeLeave != null)
                {
                    r = iltEmployeeLeave.Clear();
                    if (r.IsSuccess)
                    {
                        iltEmployeeLeave.CostKey = Converter.CastToInt(oInput[0]);
                        r = iltEmployeeLeave.LoadByKey();
                    }
                    //Open Window
                    if (r.IsSuccess)
                    {
                        this.SaveStateValue(m_CurrentPage, m_Page_UpdateEmployeeLeave);
                        r = base.OpenModalWindow(base.PagePath + "/" + m_Page_UpdateEmployeeLeave, 600, 466, m_PageTitle_EmployeeLeave);
                    }
                }
                else
                {
                    r = HandleSessionExpiration();
                }
            }
            return r;
        }
        public Result UpdateEmployeeLeaveLaborUsage()
        {
            Result r = Result.Success;
            // Leave update: the leave dates take the place of the charge dates, budget numbers are
            // loaded through SourceBudgetNumber and DestBudgetNumber, LeaveHours feeds
            // CalculateHoursWorked, and the row is saved with UpdateEmployeeLeaveLaborUsage.
            if (base.ValidatePageControls())
            {
                r += base.ValidateChildApplets();

                if (r.IsSuccess && r.Severity == ResultSeverity.Information)
                {
                    IEmployeeLeave iltEmployeeLeave = CompList.GetByID(m_EmployeeLeaveLaborCostEdit) as IEmployeeLeave;
                    if (iltEmployeeLeave != null)
                    {
                        /*Validate Charge Date Range*/
                        if (iltEmployeeLeave.LeaveDateTimeEnd.CompareTo(NullDefault.DateTimeDefault) != 0 && iltEmployeeLeave.LeaveDateTimeEnd < iltEmployeeLeave.LeaveDateTime)
                        {
                            String strMsg1Temp = "";
                            r += ServerApplication.Strings.LoadLocalString(ref strMsg1Temp, "EmployeeTimesheetApplet_LeaveToGTLeaveFrom");
                            String strCntrlID1 = base.GetDecoratedName("ebEmployeeLeaveLeaveDateFrom");
                            base.SetValidationMessage(strCntrlID1, strMsg1Temp);
                        }
                        else
                        {
                            r += iltEmployeeLeave.SourceBudgetNumber.LoadByKey();
                            if (r.IsSuccess)
                            {
                                r += iltEmployeeLeave.DestBudgetNumber.LoadByKey();
                            }
                            if (r.IsSuccess)
                            {
                                if (!Component.IsEmptyValue(iltEmployeeLeave.LeaveDateTime) && !Component.IsEmptyValue(iltEmployeeLeave.LeaveDateTimeEnd))
                                {
                                    TimeSpan tsTemp = iltEmployeeLeave.LeaveDateTimeEnd.AddDays(1) - iltEmployeeLeave.LeaveDateTime;
                                    DateTime[] olistDTs;
                                    r += DateUtils.GetDays(out olistDTs, iltEmployeeLeave.LeaveDateTime, 0, tsTemp.Days, false, true, true, base.CurrentUser);
                                    double dblTemp = 0;
                                    r += iltEmployeeLeave.CalculateHoursWorked(iltEmployeeLeave.LeaveHours, olistDTs.Length, 1, ref dblTemp);
                                }
                            }
                            if (r.IsSuccess)
                            {
                                r += iltEmployeeLeave.UpdateEmployeeLeaveLaborUsage();
                            }
                            if (r.IsSuccess)
                            {
                                this.SaveStateValue(m_CurrentPage, m_Page_MainPage);
                                r += base.CloseModalView("PerformSearch");
                            }
                        }
                    }
                    else
                    {
                        r = HandleSessionExpiration();
                    }
                }
            }
            return r;
        }
        #endregion

        #region Delete
        public Result DeleteEmployeeLeaveLaborUsage(params Object[] oInput)
        {
            Result r = Result.Success;
            // Summary-grid delete for leave rows; only the leave Summary grid is refreshed
            // afterwards.
            GridState gds = GetControlValueContaining(m_Grid_EmployeeLeaveSummary) as GridState;
            if (gds != null)
            {
                IEmployeeLeave iltEmployeeLeave = NewComponent(m_Moniker_EmployeeLeaveLaborCost, base.CurrentUser) as IEmployeeLeave;
                if (iltEmployeeLeave != null)
                {
                    iltEmployeeLeave.CostKey = Converter.CastToInt(gds.DeletedKeys[0]);
                    r = iltEmployeeLeave.LoadByKey();
                    if (r.IsSuccess)
                    {
                        r = iltEmployeeLeave.DeleteCost();
                    }
                    if (r.IsSuccess)
                    {
                        r = PerformSearch(m_EmployeeLeaveLaborCost);
                    }
                }
            }
            return r;
        }
        public Result DeleteEmployeeLeaveRecord(params Object[] oInput)
        {
            Result r = Result.Success;
            // Detail-grid delete for leave rows, which needs at least one deleted key.
            GridState gds = GetControlValueContaining(m_Grid_EmployeeLeave) as GridState;
            if (gds != null && gds.DeletedKeys.Count > 0)
            {
                IEmployeeLeave iltEmployeeLeave = NewComponent(m_Moniker_EmployeeLeaveLaborCost, base.CurrentUser) as IEmployeeLeave;
                if (iltEmployeeLeave != null)
                {
                    iltEmployeeLeave.CostKey = Converter.CastToInt(gds.DeletedKeys[0]);
                    r = iltEmployeeLeave.LoadByKey();
                    if (r.IsSuccess)
                    {
                        r = iltEmployeeLeave.DeleteCost();
                    }
                    if (r.IsSuccess)
                    {
                        r = PerformSearch(m_EmployeeLeaveLaborCost);
                    }
                }
            }
            return r;
        }
        #endregion

        #region Page Control Configuration
        public Result EnableEmployeeLeaveControl()
        {
            Result r = Result.Success;
            // Leave fields have no license check, so these four required-field commands are sent
            // whenever this method runs.
            r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebEmployeeLeaveEmployeeID"), "Required", true));
            r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebEmployeeLeaveLeaveDateFrom"), "Required", true));
            r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebEmployeeLeaveLeaveHours"), "Required", true));
            r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebEmployeeLeaveLeaveType"), "Required", true));
            return r;
        }

        public Result DisableEmployeeLeaveControl()
        {
            Result r = Result.Success;
            r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebEmployeeLeaveEmployeeID"), "Required", false));
            r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebEmployeeLeaveLeaveDateFrom"), "Required", false));
            r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebEmployeeLeaveLeaveHours"), "Required", false));
            r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebEmployeeLeaveLeaveType"), "Required", false));
            return r;
        }

        /// <summary>
        /// Enable Employee Leave tab page controls for initial tab swap
        /// The difference is that the object names are "ebEmployeeLeaveEmployeeID" instead of
        /// "_ctl0_ctl10_ctl11_ctl0_ebEmployeeLeaveEmployeeID"
        /// </summary>
        /// <returns></returns>
        private Result EnableEmployeeLeaveControlAtInitialSwap()
        {
            Result r = Result.Success;
            // Server-side Required marking for the four leave fields found by plain ID; it returns
            // success in every case.
            EditBox oEmployeeIDebTemp = FindControl("ebEmployeeLeaveEmployeeID") as EditBox;
            EditBox oLeaveDateFromebTemp = FindControl("ebEmployeeLeaveLeaveDateFrom") as EditBox;
            EditBox oLeaveHoursebTemp = FindControl("ebEmployeeLeaveLeaveHours") as EditBox;
            EditBox oLeaveTypeebTemp = FindControl("ebEmployeeLeaveLeaveType") as EditBox;
            if (oEmployeeIDebTemp != null)
            {
                oEmployeeIDebTemp.Required = true;
            }
            if (oLeaveDateFromebTemp != null)
            {
                oLeaveDateFromebTemp.Required = true;
            }
            if (oLeaveHoursebTemp != null)
            {
                oLeaveHoursebTemp.Required = true;
            }
            if (oLeaveTypeebTemp != null)
            {
                oLeaveTypeebTemp.Required = true;
            }
            return r;
        }
        #endregion
        #endregion

        #region Employee Other

        #region Search
        /// <summary>
        /// Retrieval of Employee Other Labor Usage
        /// </summary>
        /// <param name="sEmployeeID"></param>
        /// <param name="sDepartment"></param>
        /// <param name="sSection"></param>
        /// <param name="dtChargeDateFrom"></param>
        /// <param name="dtChargeDateTo"></param>
        /// <param name="ds"></param>
        /// <returns></returns>
        private Result SearchEmployeeOtherLaborUsage(String sEmployeeID, String sDepartment, String sSection, DateTime dtChargeDateFrom, DateTime dtChargeDateTo, out DataSetPager ds)
        {
            // No license check. ds is an out argument here, so the component's search assigns it.
            IEmployeeOther oEmployeeOther = NewComponent(m_Moniker_EmployeeOtherLaborCost) as IEmployeeOther;
            return oEmployeeOther.SearchEmployeeOtherLaborUsage(sEmployeeID, sDepartment, sSection, dtChargeDateFrom, dtChargeDateTo, out ds);
        }
        #endregion

        #region Add

        public Result AddEmployeeOtherLaborUsage()
        {
            Result r = Result.Success;
            // Adds an employee other row with the same validation, date order and 15-day
            // confirmation steps as leave. It uses the charge dates and shows messages on the
            // other-work From box.
            if (base.ValidatePageControls())
            {
                r += base.ValidateChildApplets();

                if (r.IsSuccess && r.Severity == ResultSeverity.Information)
                {
                    IEmployeeOther iltEmployeeOther = CompList.GetByID(m_EmployeeOtherLaborCost) as IEmployeeOther;
                    if (iltEmployeeOther != null)
                    {
                        /*Validate Charge Date Range*/
                        if (iltEmployeeOther.ChargeDateTimeEnd.CompareTo(NullDefault.DateTimeDefault) != 0 && iltEmployeeOther.ChargeDateTimeEnd < iltEmployeeOther.ChargeDateTime)
                        {
                            String strMsgTemp = "";
                            r += ServerApplication.Strings.LoadLocalString(ref strMsgTemp, "EmployeeTimesheetApplet_ChargeToGTChargeFrom");
                            String strCntrlID = base.GetDecoratedName("ebEmployeeOtherChargeDateFrom");
                            base.SetValidationMessage(strCntrlID, strMsgTemp);
                        }
                        else
                        {
                            TimeSpan tsDays = iltEmployeeOther.ChargeDateTimeEnd.AddDays(1) - iltEmployeeOther.ChargeDateTime;
                            if (tsDays.Days > 15)
                            {
                                String strMsgTemp = base.LoadLocalString("WarningNumberDays", tsDays.Days.ToString());
                                r = base.OpenMessageBox(strMsgTemp, OnConfirmAddEmployeeOtherDays, CmdShowMessageBox.MessageBoxButton.YesNo);
                            }
                            else
                            {
                                r = AddEmployeeOtherLaborUsageConfirmed();
                            }
                        }
                    }
                    else
                    {
                        r = HandleSessionExpiration();
                    }
                }
            }
            return r;
        }       

        public Result OnConfirmAddEmployeeOtherDays(params Object[] objYesNo)
        {
            Result r = Result.Success;
            // Only an exact "Yes" continues the add.
            if (objYesNo.Length > 0 && Converter.CastToString(objYesNo[0]).Equals("Yes"))
                r = AddEmployeeOtherLaborUsageConfirmed();
            return r;
        }
        private Result AddEmployeeOtherLaborUsageConfirmed()
        {
            Result r = Result.Success;
            // Saves the other-work row, then sets the employee ID filter and searches, each step
            // only after the one before it succeeded.
            IEmployeeOther iltEmployeeOther = CompList.GetByID(m_EmployeeOtherLaborCost) as IEmployeeOther;
            r += iltEmployeeOther.AddEmployeeOtherLaborUsage();
            if (r.IsSuccess)
            {
                r = SetControlValueContaining(m_EditBox_EmployeeID, iltEmployeeOther.Employee.EmployeeID);
            }
            if (r.IsSuccess)
            {
                r = PerformSearch();
            }
            return r;
        }
        #endregion

        #region Edit
        public Result EditEmployeeOtherLaborUsage(params Object[] oInput)
        {
            Result r = Result.Success;

            // Edit for other-work rows: clears the edit instance, loads the cost key from
            // oInput[0] and opens its update page.
            if (oInput != null)
            {
                //Clear component & fill keys
                IEmployeeOther iltEmployeeOther = CompList.GetByID(m_EmployeeOtherLaborCostEdit) as IEmployeeOther;
                if (iltEmployeeOther != null)
                {
                    r = iltEmployeeOther.Clear();
                    if (r.IsSuccess)
                    {
                        iltEmployeeOther.CostKey = Converter.CastToInt(oInput[0]);
                        r = iltEmployeeOther.LoadByKey();
                    }
                    //Open Window
                    if (r.IsSuccess)
                    {
                        this.SaveStateValue(m_CurrentPage, m_Page_UpdateEmployeeOther);
                        r = base.OpenModalWindow(base.PagePath + "/" + m_Page_UpdateEmployeeOther, 600, 466, m_PageTitle_EmployeeOther);
                    }
                }
                else
                {
                    r = HandleSessionExpiration();
                }
            }
            return r;
        }
        public Result UpdateEmployeeOtherLaborUsage()
        {
            Result r = Result.Success;
            // Other-work update: WorkHours feeds CalculateHoursWorked and
            // UpdateEmployeeOtherLaborUsage saves; the other steps match the leave update.
            if (base.ValidatePageControls())
            {
                r += base.ValidateChildApplets();

                if (r.IsSuccess && r.Severity == ResultSeverity.Information)
                {
                    IEmployeeOther iltEmployeeOther = CompList.GetByID(m_EmployeeOtherLaborCostEdit) as IEmployeeOther;
                    //Validate the data in the query
                    if (iltEmployeeOther != null)
                    {
                        if (iltEmployeeOther.ChargeDateTimeEnd.CompareTo(NullDefault.DateTimeDefault) != 0 && iltEmployeeOther.ChargeDateTimeEnd < iltEmployeeOther.ChargeDateTime)
                        {
                            String strMsg1Temp = "";
                            r += ServerApplication.Strings.LoadLocalString(ref strMsg1Temp, "EmployeeTimesheetApplet_ChargeToGTChargeFrom");
                            String strCntrlID1 = base.GetDecoratedName("ebEmployeeOtherChargeDateFrom");
                            base.SetValidationMessage(strCntrlID1, strMsg1Temp);
                        }
                        else
                        {
                            r += iltEmployeeOther.SourceBudgetNumber.LoadByKey();
                            if (r.IsSuccess)
                            {
                                r += iltEmployeeOther.DestBudgetNumber.LoadByKey();
                            }
                            if (r.IsSuccess)
                            {
                                if (!Component.IsEmptyValue(iltEmployeeOther.ChargeDateTime) && !Component.IsEmptyValue(iltEmployeeOther.ChargeDateTimeEnd))
                                {
                                    TimeSpan tsTemp = iltEmployeeOther.ChargeDateTimeEnd.AddDays(1) - iltEmployeeOther.ChargeDateTime;
                                    DateTime[] olistDTs;
                                    r += DateUtils.GetDays(out olistDTs, iltEmployeeOther.ChargeDateTime, 0, tsTemp.Days, false, true, true, base.CurrentUser);
                                    double dblTemp = 0;
                                    r += iltEmployeeOther.CalculateHoursWorked(iltEmployeeOther.WorkHours, olistDTs.Length, 1, ref dblTemp);
                                }
                            }
                            if (r.IsSuccess)
                            {
                                r += iltEmployeeOther.UpdateEmployeeOtherLaborUsage();
                            }
                            if (r.IsSuccess)
                            {
                                this.SaveStateValue(m_CurrentPage, m_Page_MainPage);
                                r += base.CloseModalView("PerformSearch");
                            }
                        }
                    }
                    else
                    {
                        r = HandleSessionExpiration();
                    }
                }
            }
            return r;
        }
        #endregion

        #region Delete
        public Result DeleteEmployeeOtherLaborUsage()
        {
            Result r = Result.Success;
            // Summary-grid delete for other-work rows.
            GridState gds = GetControlValueContaining(m_Grid_EmployeeOtherSummary) as GridState;
            if (gds != null)
            {
                IEmployeeOther iltEmployeeOther = NewComponent(m_Moniker_EmployeeOtherLaborCost, base.CurrentUser) as IEmployeeOther;
                if (iltEmployeeOther != null)
                {
                    iltEmployeeOther.CostKey = Converter.CastToInt(gds.DeletedKeys[0]);
                    r = iltEmployeeOther.LoadByKey();
                    if (r.IsSuccess)
                    {
                        r = iltEmployeeOther.DeleteCost();
                    }
                    if (r.IsSuccess)
                    {
                        r = PerformSearch(m_EmployeeOtherLaborCost);
                    }
                }
            }
            return r;
        }
        public Result DeleteEmployeeOtherRecord()
        {
            Result r = Result.Success;
            // Detail-grid delete for other-work rows, which needs at least one deleted key.
            GridState gds = GetControlValueContaining(m_Grid_EmployeeOther) as GridState;
            if (gds != null && gds.DeletedKeys.Count > 0)
            {
                IEmployeeOther iltEmployeeOther = NewComponent(m_Moniker_EmployeeOtherLaborCost, base.CurrentUser) as IEmployeeOther;
                if (iltEmployeeOther != null)
                {
                    iltEmployeeOther.CostKey = Converter.CastToInt(gds.DeletedKeys[0]);
                    r = iltEmployeeOther.LoadByKey();
                    if (r.IsSuccess)
                    {
                        r = iltEmployeeOther.DeleteCost();
                    }
                    if (r.IsSuccess)
                    {
                        r = PerformSearch(m_EmployeeOtherLaborCost);
                    }
                }
            }
            return r;
        }
        #endregion

        #region Page Control Configuration
        public Result EnableEmployeeOtherControl()
        {
            Result r = Result.Success;
            // Five required fields here, including ebLaborType, with no license check.
            r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebEmployeeOtherEmployeeID"), "Required", true));
            r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebEmployeeOtherChargeDateFrom"), "Required", true));
            r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebEmployeeOtherWorkHours"), "Required", true));
            r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebEmployeeOtherPayType"), "Required", true));
            r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebLaborType"), "Required", true));
            return r;
        }

        public Result DisableEmployeeOtherControl()
        {
            Result r = Result.Success;
            // Clears Required on the same five fields.
            r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebEmployeeOtherEmployeeID"), "Required", false));
            r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebEmployeeOtherChargeDateFrom"), "Required", false));
            r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebEmployeeOtherWorkHours"), "Required", false));
            r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebEmployeeOtherPayType"), "Required", false));
            r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebLaborType"), "Required", false));
            return r;
        }

        /// <summary>
        /// Enable Employee Other tab page controls for initial tab swap
        /// The difference is that the object names are "ebEmployeeOtherEmployeeID" instead of
        /// "_ctl0_ctl10_ctl11_ctl0_ebEmployeeOtherEmployeeID"
        /// </summary>
        /// <returns></returns>
        private Result EnableEmployeeOtherControlAtInitialSwap()
        {
            Result r = Result.Success;
            // Server-side Required marking for the five fields found by plain ID; it returns
            // success in every case.
            EditBox oEmployeeIDebTemp = FindControl("ebEmployeeOtherEmployeeID") as EditBox;
            EditBox oChargeDateFromebTemp = FindControl("ebEmployeeOtherChargeDateFrom") as EditBox;
            EditBox oWorkHoursebTemp = FindControl("ebEmployeeOtherWorkHours") as EditBox;
            EditBox oPayTypebTemp = FindControl("ebEmployeeOtherPayType") as EditBox;
            EditBox oLaborTypeebTemp = FindControl("ebLaborType") as EditBox;
            if (oEmployeeIDebTemp != null)
            {
                oEmployeeIDebTemp.Required = true;
            }
            if (oChargeDateFromebTemp != null)
            {
                oChargeDateFromebTemp.Required = true;
            }
            if (oWorkHoursebTemp != null)
            {
                oWorkHoursebTemp.Required = true;
            }
            if (oPayTypebTemp != null)
            {
                oPayTypebTemp.Required = true;
            }
            if (oLaborTypeebTemp != null)
            {
                oLaborTypeebTemp.Required = true;
            }
            return r;
        }
        #endregion
        #endregion
        #region Asset Inspection Labor Cost
        #region Search
        /// <summary>
        /// Retrieval of Asset Inspection Employee Labor Usage
        /// </summary>
        /// <param name="sEmployeeID"></param>
        /// <param name="sDepartment"></param>
        /// <param name="sSection"></param>
        /// <param name="dtChargeDateFrom"></param>
        /// <param name="dtChargeDateTo"></param>
        /// <param name="ds"></param>
        /// <returns></returns>
        private Result SearchAssetInspectionLaborCost(String sEmployeeID, String sDepartment, String sSection, DateTime dtChargeDateFrom, DateTime dtChargeDateTo, out DataSetPager ds)
        {
            // Builds the query itself rather than delegating to the component: a select list of
            // fourteen bound columns, a where list from the filters, and a schema joining
            // employee, department, section, job classification, pay type, asset type, contact,
            // identity and both budget keys. Without the asset management license it returns
            // success with a null ds.
            Result r = Result.Success;
            ds = null;
            if (m_HasAssetManagementLicense)
            {
                DataSource oDataSource = new DataSource();
                Welririx.Core.Data.ComparisonOperator eCompareOp = ComparisonOperator.EqualTo;
                string sFamily = "AssetManagement";
                string sComponent = m_AssetInspectionLaborCost;
                DBOperativeCollection oColSelect = new DBOperativeCollection();
                oColSelect.Add(new IDOperativeByCommonID(sFamily, sComponent + ".CostKey"));
                oColSelect.Add(new IDOperativeByCommonID(sFamily, sComponent + ".Employee.EmployeeID"));
                oColSelect.Add(new IDOperativeByCommonID(sFamily, sComponent + ".Employee.Contact.Identity.FullName"));
                oColSelect.Add(new IDOperativeByCommonID(sFamily, sComponent + ".ChargeDateTime"));
                oColSelect.Add(new IDOperativeByCommonID(sFamily, sComponent + ".ChargeDateTimeEnd"));
                oColSelect.Add(new IDOperativeByCommonID(sFamily, sComponent + ".HoursWorked"));
                oColSelect.Add(new IDOperativeByCommonID(sFamily, sComponent + ".JobClassification.Code"));
                oColSelect.Add(new IDOperativeByCommonID(sFamily, sComponent + ".Rate"));
                oColSelect.Add(new IDOperativeByCommonID(sFamily, sComponent + ".PayType.Code"));
                oColSelect.Add(new IDOperativeByCommonID(sFamily, sComponent + ".InspectionKey"));
                oColSelect.Add(new IDOperativeByCommonID(sFamily, sComponent + ".AssetType.Description"));
                oColSelect.Add(new IDOperativeByCommonID(sFamily, sComponent + ".Comments"));
                oColSelect.Add(new IDOperativeByCommonID(sFamily, sComponent + ".SourceBudgetKey.Code"));
                oColSelect.Add(new IDOperativeByCommonID(sFamily, sComponent + ".DestinationBudgetKey.Code"));

                DBOperativeCollection oColWhere = new DBOperativeCollection();
                // Each non-empty text filter adds one condition. Text containing % or ? uses LIKE
                // with ? replaced by _, so 12?4% becomes 12_4% and matches 1234 and 12345; other
                // text is compared for equality. The operator is reset for every filter, so a
                // wildcard in one filter does not carry over to the next.
                if (sEmployeeID != "")
                {
                    if ((sEmployeeID.IndexOf("%") != -1) || (sEmployeeID.IndexOf("?") != -1))
                    {
                        sEmployeeID = sEmployeeID.Replace("?", "_");
                        eCompareOp = ComparisonOperator.LikeTo;
                    }
                    else
                        eCompareOp = ComparisonOperator.EqualTo;
                    oColWhere.Add(new IDOperativeByCommonID(sFamily, sComponent + ".Employee.EmployeeID", eCompareOp, sEmployeeID));
                }

                if (sDepartment != "")
                {
                    if ((sDepartment.IndexOf("%") != -1) || (sDepartment.IndexOf("?") != -1))
                    {
                        sDepartment = sDepartment.Replace("?", "_");
                        eCompareOp = ComparisonOperator.LikeTo;
                    }
                    else
                        eCompareOp = ComparisonOperator.EqualTo;

                    oColWhere.Add(new IDOperativeByCommonID(sFamily, sComponent + ".Employee.Department.Code", eCompareOp, sDepartment));
                }

                if (sSection != "")
                {
                    if ((sSection.IndexOf("%") != -1) || (sSection.IndexOf("?") != -1))
                    {
                        sSection = sSection.Replace("?", "_");
                        eCompareOp = ComparisonOperator.LikeTo;
                    }
                    else
                        eCompareOp = ComparisonOperator.EqualTo;
                    oColWhere.Add(new IDOperativeByCommonID(sFamily, sComponent + ".Employee.Section.Code", eCompareOp, sSection));
                }

                // The empty date (year 1) leaves that end of the range unfiltered; an unparsed
                // date arrives as the empty date too.
                if (dtChargeDateFrom != NullDefault.DateTimeDefault)
                {
                    oColWhere.Add(new IDOperativeByCommonID(sFamily, sComponent + ".ChargeDateTime", ComparisonOperator.GreaterThanEqualTo, dtChargeDateFrom));
                }

                if (dtChargeDateTo != NullDefault.DateTimeDefault)
                {
                    // The To bound requires the record's end to be on or before dtChargeDateTo or
                    // to be null, grouped with OR and joined to the rest with AND. The record's
                    // start must also be on or before that date. A record with no end that started
                    // inside the range therefore still matches.
                    DBOperativeCollection oCol = new DBOperativeCollection();
                    oCol.Add(new IDOperativeByCommonID(sFamily, sComponent + ".ChargeDateTimeEnd", ComparisonOperator.LessThanEqualTo, dtChargeDateTo));
                    oCol.Add(new IDOperativeByCommonID(sFamily, sComponent + ".ChargeDateTimeEnd", ComparisonOperator.IsNull, "null"));
                    oColWhere.Add(new IDOpNestCollection(oCol, Concatinator.Or, Concatinator.And));
                    oColWhere.Add(new IDOperativeByCommonID(sFamily, sComponent + ".ChargeDateTime", ComparisonOperator.LessThanEqualTo, dtChargeDateTo));
                }

                if (oDataSource != null)
                {

                    // Schema pieces are added one at a time, each only after the previous step
                    // succeeded. The first failing step's result is returned, and no select runs.
                    SchemaLoader oSchemaLoader = Welririx.Core.ServerApplication.GetSchemaLoader(CurrentUser.GetProvider());
                    CDBSchema cSchema = null;
                    r = oSchemaLoader.GenerateSchemaByCommonID(sFamily, sComponent + ".Employee", ref cSchema);
                    if (r.IsSuccess)
                        r = oSchemaLoader.AddToSchemaByCommonID(sFamily, sComponent + ".Employee.Department", ref cSchema);
                    if (r.IsSuccess)
                        r = oSchemaLoader.AddToSchemaByCommonID(sFamily, sComponent + ".Employee.Section", ref cSchema);
                    if (r.IsSuccess)
                        r = oSchemaLoader.AddToSchemaByCommonID(sFamily, sComponent + ".JobClassification", ref cSchema);
                    if (r.IsSuccess)
                        r = oSchemaLoader.AddToSchemaByCommonID(sFamily, sComponent + ".PayType", ref cSchema);
                    if (r.IsSuccess)
                        r = oSchemaLoader.AddToSchemaByCommonID(sFamily, sComponent + ".AssetType", ref cSchema);
                    if (r.IsSuccess)
                        r = oSchemaLoader.AddToSchemaByCommonID(sFamily, sComponent + ".Employee.Contact", ref cSchema);
                    if (r.IsSuccess)
                        r = oSchemaLoader.AddToSchemaByCommonID(sFamily, sComponent + ".Employee.Contact.Identity", ref cSchema);
                    if (r.IsSuccess)
                        r = oSchemaLoader.AddToSchemaByCommonID(sFamily, sComponent + ".SourceBudgetKey", ref cSchema);
                    if (r.IsSuccess)
                        r = oSchemaLoader.AddToSchemaByCommonID(sFamily, sComponent + ".DestinationBudgetKey", ref cSchema);
                    if (r.IsSuccess)
                        r = oDataSource.Init(cSchema, CurrentUser.GetProvider());

                    if (r.IsSuccess)
                        r = oDataSource.Select_AsSingleTable(oColSelect, oColWhere, null, ref ds);
                }
            }
            return r;
        }
        #endregion

        #region Add

        /// <summary>
        /// Adds asset inspection labor. An empty end is first filled from the start, then the date
        /// order is checked and an asset type must be chosen in the dropdown. Spans over 15 days
        /// ask for confirmation before AddAssetInspectionLaborCostConfirmed saves the entry.
        /// </summary>
        public Result AddAssetInspectionLaborCost()
        {
            Result r = Result.Success;
            if (base.ValidatePageControls())
            {
                r += base.ValidateChildApplets();

                if (r.IsSuccess && r.Severity == ResultSeverity.Information)
                {
                    IAssetInspectionLaborCost oAssetInspectionLaborCost = CompList.GetByID(m_AssetInspectionLaborCost) as IAssetInspectionLaborCost;
                    if (oAssetInspectionLaborCost != null)
                    {
                        /*Validate Charge Date Range*/
                        // An empty end date is set to the start date when a start exists, so a
                        // single-day entry needs only the From date.
                        if ( oAssetInspectionLaborCost.ChargeDateTimeEnd.Date == NullDefault.DateTimeDefault)
                        {
                            if ( oAssetInspectionLaborCost.ChargeDateTime.Date > NullDefault.DateTimeDefault)
                            {
                                oAssetInspectionLaborCost.ChargeDateTimeEnd = oAssetInspectionLaborCost.ChargeDateTime;
                            }
                        }
                        // After the fill-in above, an entry with only a From date has equal start
                        // and end, so it passes this check.
                        if (oAssetInspectionLaborCost.ChargeDateTimeEnd.CompareTo(NullDefault.DateTimeDefault) != 0 && oAssetInspectionLaborCost.ChargeDateTimeEnd < oAssetInspectionLaborCost.ChargeDateTime)
                        {

                            String strMsgTemp = "";
                            r += ServerApplication.Strings.LoadLocalString(ref strMsgTemp, "EmployeeTimesheetApplet_ChargeToGTChargeFrom");
                            String strCntrlID = base.GetDecoratedName("ebInspectionLaborCostChargeDateFrom");
                            base.SetValidationMessage(strCntrlID, strMsgTemp);
                        }
                        else
                        {
                            // A selected key of 0 counts as no asset type. The message shown is a
                            // fixed English string, not a localised one.
                            int iAssetTypeKey = Converter.CastToInt(GetControlValueContaining("ddbCompType"));
                            if (iAssetTypeKey == 0)
                            {
                                string strCntrlMsg = "A valid Asset Type must be selected";
                                string strCntrlID = base.GetDecoratedName("ddbCompType");
                                base.SetValidationMessage(strCntrlID, strCntrlMsg);
                            }
                            else
                            {
                                // With equal start and end, as after the fill-in, the span is 1
                                // day, so the entry saves without confirmation.
                                TimeSpan tsDays = oAssetInspectionLaborCost.ChargeDateTimeEnd.AddDays(1) - oAssetInspectionLaborCost.ChargeDateTime;
                                if (tsDays.Days > 15)
                                {
                                    String strMsgTemp = base.LoadLocalString("WarningNumberDays", tsDays.Days.ToString());
                                    r = base.OpenMessageBox(strMsgTemp, OnConfirmAssetInspectionUsageDays, CmdShowMessageBox.MessageBoxButton.YesNo);
                                }
                                else
                                {
                                    r = AddAssetInspectionLaborCostConfirmed();
                                }
                            }
                        }
                    }
                    else
                    {
                        r = HandleSessionExpiration();
                    }
                }
            }
            return r;
        }
        /// <summary>
        /// Saves inside one transaction. dtStart and dtEnd are the two dates without their time,
        /// and ResourceUsageDateAndTimeCosting receives them with the full start and end, calling
        /// AddLaborUsageRecord for each record to create. Any failure rolls back the records added
        /// so far, and success commits them together. Only then are the employee filter and the
        /// search updated.
        /// </summary>
        private Result AddAssetInspectionLaborCostConfirmed()
        {
            Result r = Result.Success;
            IAssetInspectionLaborCost iAssetInspectionLaborCost = CompList.GetByID(m_AssetInspectionLaborCost) as IAssetInspectionLaborCost;
            DateTime dtStart = new DateTime(iAssetInspectionLaborCost.ChargeDateTime.Year, iAssetInspectionLaborCost.ChargeDateTime.Month, iAssetInspectionLaborCost.ChargeDateTime.Day);
            DateTime dtEnd = new DateTime(iAssetInspectionLaborCost.ChargeDateTimeEnd.Year, iAssetInspectionLaborCost.ChargeDateTimeEnd.Month, iAssetInspectionLaborCost.ChargeDateTimeEnd.Day);

            // The same transaction name is used for begin, commit and rollback.
            r += iAssetInspectionLaborCost.BeginTransaction("AddLaborCosts");
            if (r.IsSuccess)
            {
                r += ResourceUsageUtils.ResourceUsageDateAndTimeCosting(dtStart, dtEnd, iAssetInspectionLaborCost.ChargeDateTime, iAssetInspectionLaborCost.ChargeDateTimeEnd, new ResourceUsageParams(), AddLaborUsageRecord, base.CurrentUser);
            }

            if (r.IsSuccess)
            {
                r += iAssetInspectionLaborCost.CommitTransaction("AddLaborCosts");
            }
            else
            {
                r += iAssetInspectionLaborCost.RollBackTransaction("AddLaborCosts");
            }

            if (r.IsSuccess)
            {
                r = SetControlValueContaining(m_EditBox_EmployeeID, iAssetInspectionLaborCost.Employee.EmployeeID);
            }
            if (r.IsSuccess)
            {
                r = PerformSearch();
            }
            return r;
        }

        /// <summary>
        /// Callback from ResourceUsageDateAndTimeCosting. It copies the add-form component into a
        /// new instance, reloads both budget keys and sets this record's start and end. When days
        /// is above 0, the entered hours are scaled by days and percentageHours through
        /// CalculateHoursWorked; with 0 days they are kept as entered. The new record is added, and
        /// the form component itself is not saved.
        /// </summary>
        private Result AddLaborUsageRecord(DateTime chargeStart, DateTime chargeEnd, double days, double percentageHours,
            ResourceUsageParams laborParams)
        {
            Result r = Result.Success;

            IAssetInspectionLaborCost original = CompList.GetByID(m_AssetInspectionLaborCost) as IAssetInspectionLaborCost;
            IAssetInspectionLaborCost iAssetInspectionLaborCost = NewComponent(m_Moniker_AssetInspectionLaborCost) as IAssetInspectionLaborCost;
            if (iAssetInspectionLaborCost != null)
            {
                r = iAssetInspectionLaborCost.CopyFrom(original);
                if (r.IsSuccess)
                {
                    r += iAssetInspectionLaborCost.SourceBudgetKey.LoadByKey();
                    if (r.IsSuccess)
                    {
                        r += iAssetInspectionLaborCost.DestinationBudgetKey.LoadByKey();
                        if (r.IsSuccess)
                        {
                            iAssetInspectionLaborCost.ChargeDateTime = chargeStart;
                            iAssetInspectionLaborCost.ChargeDateTimeEnd = chargeEnd;
                            double dblTemp = iAssetInspectionLaborCost.HoursWorked;
                            if (days > 0)
                            {
                                r += iAssetInspectionLaborCost.CalculateHoursWorked(iAssetInspectionLaborCost.HoursWorked, days, percentageHours, ref dblTemp);
                            }
                            if (r.IsSuccess)
                            {
                                iAssetInspectionLaborCost.HoursWorked = dblTemp;
                                r = iAssetInspectionLaborCost.Add();
                            }
                        }
                    }
                }
            }
            return r;
        }

        public Result OnConfirmAssetInspectionUsageDays(params Object[] objYesNo)
        {
            Result r = Result.Success;
            // Only an exact "Yes" continues to the transactional save.
            if (objYesNo.Length > 0 && Converter.CastToString(objYesNo[0]).Equals("Yes"))
                r = AddAssetInspectionLaborCostConfirmed();
            return r;
        }
        #endregion

        #region Edit
        public Result EditAssetInspectionLaborCost(params Object[] oInput)
        {
            Result r = Result.Success;

            // Asset edit: clears the asset edit instance, loads the cost key from oInput[0] and
            // opens its update page.
            if (oInput != null)
            {
                //Clear component & fill keys
                IAssetInspectionLaborCost oAssetInspectionLaborCost = CompList.GetByID(m_AssetInspectionLaborCostEdit) as IAssetInspectionLaborCost;
                if (oAssetInspectionLaborCost != null)
                {
                    r = oAssetInspectionLaborCost.Clear();
                    if (r.IsSuccess)
                    {
                        oAssetInspectionLaborCost.CostKey = Converter.CastToInt(oInput[0]);
                        r = oAssetInspectionLaborCost.LoadByKey();
                    }
                    //Open Window
                    if (r.IsSuccess)
                    {
                        this.SaveStateValue(m_CurrentPage, m_Page_UpdateAssetInspectionLaborCost);
                        r = base.OpenModalWindow(base.PagePath + "/" + m_Page_UpdateAssetInspectionLaborCost, 600, 466, m_PageTitle_AssetInspectionLaborCost);
                    }
                }
                else
                {
                    r = HandleSessionExpiration();
                }
            }
            return r;
        }
        public Result UpdateAssetInspectionLaborCost()
        {
            Result r = Result.Success;

            // Asset update: the same steps as the other updates, saving with Update(). The
            // end-from-start fill-in done when adding is not applied here.
            if (base.ValidatePageControls())
            {
                r += base.ValidateChildApplets();

                if (r.IsSuccess && r.Severity == ResultSeverity.Information)
                {
                    IAssetInspectionLaborCost oAssetInspectionLaborCost = CompList.GetByID(m_AssetInspectionLaborCostEdit) as IAssetInspectionLaborCost;
                    //Validate the data in the query
                    if (oAssetInspectionLaborCost != null)
                    {
                        /*Validate Charge Date Range*/
                        if (oAssetInspectionLaborCost.ChargeDateTimeEnd.CompareTo(NullDefault.DateTimeDefault) != 0 && oAssetInspectionLaborCost.ChargeDateTimeEnd < oAssetInspectionLaborCost.ChargeDateTime)
                        {
                            String strMsg1Temp = "";
                            r += ServerApplication.Strings.LoadLocalString(ref strMsg1Temp, "EmployeeTimesheetApplet_ChargeToGTChargeFrom");
                            String strCntrlID1 = base.GetDecoratedName("ebInspectionLaborCostChargeDateFrom");
                            base.SetValidationMessage(strCntrlID1, strMsg1Temp);
                        }
                        else
                        {
                            r += oAssetInspectionLaborCost.SourceBudgetKey.LoadByKey();
                            if (r.IsSuccess)
                            {
                                r += oAssetInspectionLaborCost.DestinationBudgetKey.LoadByKey();
                            }
                            if (r.IsSuccess)
                            {
                                if (!Component.IsEmptyValue(oAssetInspectionLaborCost.ChargeDateTime) && !Component.IsEmptyValue(oAssetInspectionLaborCost.ChargeDateTimeEnd))
                                {
                                    TimeSpan tsTemp = oAssetInspectionLaborCost.ChargeDateTimeEnd.AddDays(1) - oAssetInspectionLaborCost.ChargeDateTime;
                                    DateTime[] olistDTs;
                                    r += DateUtils.GetDays(out olistDTs, oAssetInspectionLaborCost.ChargeDateTime, 0, tsTemp.Days, false, true, true, base.CurrentUser);
                                    double dblTemp = 0;
                                    r += oAssetInspectionLaborCost.CalculateHoursWorked(oAssetInspectionLaborCost.HoursWorked, olistDTs.Length, 1, ref dblTemp);
                                }
                            }
                            if (r.IsSuccess)
                            {
                                r += oAssetInspectionLaborCost.Update();
                            }
                            if (r.IsSuccess)
                            {
                                this.SaveStateValue(m_CurrentPage, m_Page_MainPage);
                                r += base.CloseModalView("PerformSearch");
                            }
                        }
                    }
                    else
                    {
                        r = HandleSessionExpiration();
                    }
                }
            }

            return r;
        }
        #endregion

        #region Delete
        public Result DeleteAssetInspectionLaborCost()
        {
            Result r = Result.Success;
            // Summary-grid delete for asset rows, removing the record with Delete() rather than
            // DeleteCost().
            GridState gds = GetControlValueContaining(m_Grid_AssetInspectionLaborCostSummary) as GridState;
            if (gds != null)
            {
                IAssetInspectionLaborCost oAssetInspectionLaborCost = NewComponent(m_Moniker_AssetInspectionLaborCost, base.CurrentUser) as IAssetInspectionLaborCost;
                if (oAssetInspectionLaborCost != null)
                {
                    oAssetInspectionLaborCost.CostKey = Converter.CastToInt(gds.DeletedKeys[0]);
                    r = oAssetInspectionLaborCost.LoadByKey();
                    if (r.IsSuccess)
                    {
                        r = oAssetInspectionLaborCost.Delete();
                    }
                    if (r.IsSuccess)
                    {
                        r = PerformSearch(m_AssetInspectionLaborCost);
                    }
                }
            }
            return r;
        }
        public Result DeleteAssetInspectionLaborCostRecord()
        {
            Result r = Result.Success;
            // Detail-grid delete for asset rows, which needs at least one deleted key.
            GridState gds = GetControlValueContaining(m_Grid_AssetInspectionLaborCost) as GridState;
            if (gds != null && gds.DeletedKeys.Count > 0)
            {
                IAssetInspectionLaborCost oAssetInspectionLaborCost = NewComponent(m_Moniker_AssetInspectionLaborCost, base.CurrentUser) as IAssetInspectionLaborCost;
                if (oAssetInspectionLaborCost != null)
                {
                    oAssetInspectionLaborCost.CostKey = Converter.CastToInt(gds.DeletedKeys[0]);
                    r = oAssetInspectionLaborCost.LoadByKey();
                    if (r.IsSuccess)
                    {
                        r = oAssetInspectionLaborCost.Delete();
                    }
                    if (r.IsSuccess)
                    {
                        r = PerformSearch(m_AssetInspectionLaborCost);
                    }
                }
            }
            return r;
        }
        #endregion

        #region Page Control Configuration
        public Result EnableAssetInspectionLaborCostControl()
        {
            Result r = Result.Success;
            // Marks five fields required, including the asset type dropdown. It also blanks the
            // inspection number on the server control found by its decorated name, so the tab
            // opens without an earlier number. Nothing happens without the asset management
            // license.
            if (m_HasAssetManagementLicense)
            {
                r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebInspectionLaborCostEmployeeID"), "Required", true));
                r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ddbCompType"), "Required", true));
                r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebInspectionLaborCostHoursWorked"), "Required", true));
                r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebInspectionLaborCostPayType"), "Required", true));
                r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebInspectionNumber"), "Required", true));
                EditBox oInspectionNumber = FindControl(GetDecoratedName("ebInspectionNumber")) as EditBox;
                if (oInspectionNumber != null)
                    oInspectionNumber.Text = "";
            }
            return r;
        }

        public Result DisableAssetInspectionLaborCostControl()
        {
            Result r = Result.Success;
            // Clears Required on the same five fields, under the same license check.
            if (m_HasAssetManagementLicense)
            {
                r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebInspectionLaborCostEmployeeID"), "Required", false));
                r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ddbCompType"), "Required", false));
                r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebInspectionLaborCostHoursWorked"), "Required", false));
                r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebInspectionLaborCostPayType"), "Required", false));
                r += Page.AddCommand(new CmdSetControlAttribute(GetControlName("ebInspectionNumber"), "Required", false));
            }
            return r;
        }

        /// <summary>
        /// Enable Asset Inspection Labor Cost tab page controls for initial tab swap
        /// The difference is that the object names are "ebInspectionLaborCostEmployeeID" instead of
        /// "ctl0_ctl10_ctl11_ctl0_ebInspectionLaborCostEmployeeID"
        /// </summary>
        /// <returns></returns>
        private Result EnableAssetInspectionLaborCostControlAtInitialSwap()
        {
            Result r = Result.Success;
            // Server-side marking by plain ID: the asset type control is a DropDownBox and the
            // others are EditBoxes. It returns success in every case.
            if (m_HasAssetManagementLicense)
            {
                EditBox oEmployeeIDebTemp = FindControl("ebInspectionLaborCostEmployeeID") as EditBox;

                DropDownBox oddbCompType = FindControl("ddbCompType") as DropDownBox;
                EditBox oHoursWorkedebTemp = FindControl("ebInspectionLaborCostHoursWorked") as EditBox;
                EditBox oPayTypebTemp = FindControl("ebInspectionLaborCostPayType") as EditBox;
                EditBox oInspectionNumber = FindControl("ebInspectionNumber") as EditBox;
                if (oEmployeeIDebTemp != null)
                {
                    oEmployeeIDebTemp.Required = true;
                }
                if (oHoursWorkedebTemp != null)
                {
                    oHoursWorkedebTemp.Required = true;
                }
                if (oPayTypebTemp != null)
                {
                    oPayTypebTemp.Required = true;
                }
                if (oInspectionNumber != null)
                {
                    oInspectionNumber.Required = true;
                }
                if (oddbCompType != null)
                {
                    oddbCompType.Required = true;
                }
            }
            return r;
        }
        #endregion
        #region Insp Num Popup
        /// <summary>
        /// Handles the Look up Inspection Number link events
        /// </summary>
        public Result OnclickAssetInspectionNumberPopup()
        {
            Result r = Result.Success;
            // Sends the clicked control's current value, false, and the selected asset type key to
            // the inspection lookup. The choice returns through OnInspectionNumberPopupClose,
            // which writes into VContext.SourceID.
            r += base.CallChildApplet("Welririx.Resources.AssetInspectionLookupApplet", new EventDelegate(OnInspectionNumberPopupClose), GetControlValContaining(VContext.SourceID), false, Converter.CastToInt(GetControlValueContaining("ddbCompType")));
            return r;
        }
        /// <summary>
        /// Event handler for when the return has come from the Asset Inspection lookup applet
        /// </summary>
        public Result OnInspectionNumberPopupClose(params Object[] parameters)
        {
            Result r = Result.Success;
            if (parameters != null && parameters.Length > 0 && parameters[0] is GridState)
            {
                //receive parameters
                GridState gds = (GridState)parameters[0];
                if (gds.SelectedRows.Count > 0)
                {
                    // The lookup row gives the inspection number to show in cell 0, the inspection
                    // type in cell 1 and the asset type key in cell 2.
                    string sInspectionNumber = gds.SelectedRows[0].Cells[0].Value.ToString();
                    string sInspectionType = gds.SelectedRows[0].Cells[1].Value.ToString();
                    int iAssetTypeKey = Converter.CastToInt(gds.SelectedRows[0].Cells[2].Value.ToString());
                    string strTableMoniker = NullDefault.StringDefault;
                    int iInspectionTypeKey = 0;

                    // The inspection type text is turned into a key by loading it from the type
                    // table for that asset type. With no table moniker, or a load that finds
                    // nothing, the key stays 0.
                    strTableMoniker = BaseClassUtil.GetAssetInspectionTypeTableMoniker(iAssetTypeKey, "s");
                    if (strTableMoniker != NullDefault.StringDefault)
                    {
                        IComponent iInspectionTypeList = NewComponent(strTableMoniker, base.CurrentUser);
                        iInspectionTypeList.SetProperty("InspectionType", sInspectionType);
                        r += iInspectionTypeList.LoadByID();
                        if (r.IsSuccess && !r.IsNoDataFound)
                        {
                            iInspectionTypeKey = (int)iInspectionTypeList.GetProperty("InspectionTypeKey");
                        }
                    }
                    // The type key and the asset type go onto the add-form component, while the
                    // inspection number is written only to the control that raised the event.
                    IAssetInspectionLaborCost oAssetInspectionLaborCost = CompList.GetByID(m_AssetInspectionLaborCost) as IAssetInspectionLaborCost;
                    oAssetInspectionLaborCost.InspectionType = iInspectionTypeKey;
                    oAssetInspectionLaborCost.AssetType.AssetType = iAssetTypeKey;
                    r += SetControlValueContaining(base.VContext.SourceID, sInspectionNumber);
                }
            }
            return r;
        }
        #endregion
        #endregion
        #region Other functions

        #region Bind Data to grids & Check DataSet
        /// <summary>
        /// This method binds data to the specified grid
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="sGridName"></param>
        /// <returns></returns>
        private Result LoadDataToGrid(DataSetPager ds, string sGridName)
        {
            // Binds the first table of ds to a grid, trying the posted GridState of that name
            // first and the server Grid control second. When neither exists, or the first table is
            // null, it returns a Result with code 32004 and Error severity that carries a
            // localised message.
            Result r = Result.Success;

            DataTablePager oTable = ds.Tables[0]; // Each object should only have one Data Table
            if (oTable != null)
            {
                GridState grds = GetControlValueContaining(sGridName) as GridState;
                if (grds != null)
                {
                    r = grds.AddData(oTable);
                }
                else
                {
                    Grid oGrid = FindControl(sGridName) as Grid;
                    if (oGrid != null)
                    {
                        r = oGrid.AddData(oTable);
                    }
                    else
                    {
                        String strMsgInvalidTable = "";
                        // The message is loaded twice into the same string: first from the shared
                        // string table, then from the applet's own strings under a short key. A
                        // fallback message is shown in a box only when the second load fails or
                        // finds nothing. In every case r is then replaced by the error result.
                        ServerApplication.Strings.LoadLocalString(ref strMsgInvalidTable, null, "EmployeeTimesheetApplet_InvalidResults");
                        r = base.LoadLocalString(ref strMsgInvalidTable, "InvalidResults");
                        if (!r.IsSuccess || r.IsNoDataFound)
                        {
                            String strMsgNoData = "";
                            ServerApplication.Strings.LoadLocalString(ref strMsgNoData, null, "EmployeeTimesheetApplet_InternationalString");
                            r = base.LoadLocalString(ref strMsgNoData, "StringNotFound");
                            base.OpenMessageBox(strMsgNoData);
                        }
                        r = new Result(32004L, ResultSeverity.Error, strMsgInvalidTable);
                    }
                }
            }
            else
            {
                String strMsg1 = "";
                ServerApplication.Strings.LoadLocalString(ref strMsg1, null, "EmployeeTimesheetApplet_InvalidDataTable");
                r = base.LoadLocalString(ref strMsg1, "InvalidDataTable");
                if (!r.IsSuccess || r.IsNoDataFound)
                {
                    String strMsgNoDataA = "";
                    ServerApplication.Strings.LoadLocalString(ref strMsgNoDataA, null, "EmployeeTimesheetApplet_InternationalStringNotFound");
                    r = base.LoadLocalString(ref strMsgNoDataA, "StringNotFoundA");
                    base.OpenMessageBox(strMsgNoDataA);
                }
                r = new Result(32004L, ResultSeverity.Error, strMsg1);
            }
            return r;
        }

        #endregion
        #region Get Control Name
        /// <summary>
        /// This method gets the control name from the name passed...
        /// It is required for Tab pages different from page that called the applet
        /// </summary>
        /// <param name="sName"></param>
        /// <returns></returns>
        private String GetControlName(String sName)
        {
            // Returns the first key in VContext.ControlValues that ends with sName, in the
            // enumerator's order, or an empty string when none does. Because the match is by
            // suffix, a short name that is also the ending of another control's name can pick that
            // control instead.
            String sRetVal = "";
            System.Collections.IDictionaryEnumerator olistCtrlName = base.VContext.ControlValues.GetEnumerator();
            if (olistCtrlName != null)
            {
                while (olistCtrlName.MoveNext())
                {
                    if (olistCtrlName.Key.ToString().EndsWith(sName))
                    {
                        sRetVal = olistCtrlName.Key.ToString();
                        break;
                    }
                }
            }
            return sRetVal;
        }

        #endregion

        #region HandleSessionExpiration
        /// <summary> 
        /// handle message for session expiration
        /// </summary> 
        protected Result HandleSessionExpiration()
        {
            // Shows the session-expiry message and closes the view if the box opens successfully.
            // The result of loading the string is overwritten by the message box result.
            Result r = Result.Success;
            String strMsg = "";
            r = ServerApplication.Strings.LoadLocalString(ref strMsg, null, "EmployeeTimesheetApplet_SessionExpiry");
            r = OpenMessageBox(strMsg);
            if (r.IsSuccess)
            {
                r = base.CloseView();
            }
            return r;
        }
        #endregion
        #region FillAssetTypeDropdown
        /// <summary>
        /// Fills the asset type dropdown. All asset types are loaded, and a blank item with value
        /// Blank goes in first, then one item for each type whose license family is purchased. The
        /// list is then sorted and index 0 selected. The Load result is returned, but the items are
        /// added whatever it is.
        /// </summary>
        private Result FillAssetTypeDropdown()
        {
            Result r = Result.Success;
            IAssetTypeCollection oAssetTypeCollections = NewComponent("Welririx.AssetManagement.AssetTypeCollection") as IAssetTypeCollection;
            if (oAssetTypeCollections != null)
            {
                DropDownBox oCompTypeControl = FindControl("ddbCompType") as DropDownBox;
                if (oCompTypeControl != null)
                {
                    r = oAssetTypeCollections.Load();
                    DropDownItem oAssetTypeItemBlank = new DropDownItem(" ", "Blank", "");
                    oCompTypeControl.AddItem(oAssetTypeItemBlank);
                    foreach (IAssetType iAssetTypes in oAssetTypeCollections)
                    {
                        if (iAssetTypes.HasPurchasedLicenseFamily())
                        {
                            DropDownItem oAssetTypeItem = new DropDownItem(iAssetTypes.Description, iAssetTypes.AssetType.ToString(), "");
                            oCompTypeControl.AddItem(oAssetTypeItem);
                        }
                    }
                    oCompTypeControl.Items.Sort();
                    oCompTypeControl.SelectedIndex = 0;
                }
            }
            return r;
        }
        #region OnAssetTypeChange
        public Result OnCompTypeChange()
        {
            Result r = Result.Success;
            // A positive selected key is copied onto the add-form component's asset type; the
            // Blank item, or any key of 0, leaves the component as it was.
            int iAssetTypeKey = Converter.CastToInt(GetControlValueContaining("ddbCompType"));
            if (iAssetTypeKey > 0)
            {
                IAssetInspectionLaborCost oAssetInspected = CompList.GetByID(m_AssetInspectionLaborCost) as IAssetInspectionLaborCost;
                oAssetInspected.AssetType.AssetType = iAssetTypeKey;
            }
            return r;
        }
        #endregion
        #endregion

        #region RefreshData

        #endregion
        #region Get full hour for leave haoue
        /// <summary>
        /// Splits a time range on theDate into one or two parts. When the start's time of day is
        /// after the end's, the range crosses midnight: part 1 runs from the start to 23:59:59,
        /// part 2 from 00:00:00 to the end, and each part gets a share of the hours. For 22:00:00
        /// to 02:00:00, part 1 counts 1 + 60/60 + 60/3600 ≈ 2.0167 hours and part 2 counts 2,
        /// giving shares of about 0.502 and 0.498.
        /// </summary>
        private Result GetChargeDates(DateTime theDate,DateTime timeStart, DateTime timeEnd, string type, out DateTime StartDateTime1, out DateTime EndDateTime1, out double percentageHours1, out DateTime StartDateTime2, out DateTime EndDatetime2, out double percentageHours2)
        {
            Result r = Result.Success;

            StartDateTime1 = NullDefault.DateTimeDefault;
            EndDateTime1 = NullDefault.DateTimeDefault;
            percentageHours1 = 0;
            StartDateTime2 = NullDefault.DateTimeDefault;
            EndDatetime2 = NullDefault.DateTimeDefault;
            percentageHours2 = 0;

            if (timeStart.Hour > timeEnd.Hour
             || (timeStart.Hour == timeEnd.Hour &&
                 (timeStart.Minute > timeEnd.Minute
                  || (timeStart.Minute == timeEnd.Minute && timeStart.Second > timeEnd.Second))))
            {
                percentageHours1 = 23 - timeStart.Hour;
                percentageHours2 = timeEnd.Hour;

                percentageHours1 = percentageHours1 + ((60 - (double)timeStart.Minute) / 60);
                percentageHours2 = percentageHours2 + ((double)timeEnd.Minute / 60);

                percentageHours1 = percentageHours1 + ((60 - (double)timeStart.Second) / 3600);
                percentageHours2 = percentageHours2 + ((double)timeEnd.Second / 3600);

                double totalHours = percentageHours1 + percentageHours2;

                // Dividing by the sum turns the two hour counts into shares that add up to 1.
                percentageHours1 = percentageHours1 / totalHours;
                percentageHours2 = percentageHours2 / totalHours;

                // Normal fills both parts with those shares, FirstDay fills only part 1 with a
                // share of 1, and LastDay fills only part 2 with a share of 1. Any other type
                // leaves both parts at the empty date while still computing the shares.
                if (type == "FirstDay" || type == "Normal")
                {
                    StartDateTime1 = new DateTime(theDate.Year, theDate.Month, theDate.Day, timeStart.Hour, timeStart.Minute, timeStart.Second);
                    EndDateTime1 = new DateTime(theDate.Year, theDate.Month, theDate.Day, 23, 59, 59);
                }
 
                if (type == "LastDay" || type == "Normal")
                {
                    StartDateTime2 = new DateTime(theDate.Year, theDate.Month, theDate.Day, 0, 0, 0);
                    EndDatetime2 = new DateTime(theDate.Year, theDate.Month, theDate.Day, timeEnd.Hour, timeEnd.Minute, timeEnd.Second);
 
                }

                if (type == "FirstDay")
                {
                    percentageHours1 = 1;
                }

                if (type == "LastDay")
                {
                    percentageHours2 = 1;
                }
            }
            else 
            {
                // With no midnight crossing, including equal times, there is a single part from
                // start to end on theDate with a share of 1.
                StartDateTime1 = new DateTime(theDate.Year, theDate.Month, theDate.Day, timeStart.Hour, timeStart.Minute, timeStart.Second);
                EndDateTime1 = new DateTime(theDate.Year, theDate.Month, theDate.Day, timeEnd.Hour, timeEnd.Minute, timeEnd.Second);
                percentageHours1 = 1;
            }
            return r;

        }
        #endregion        
        #region Job Class Popup
        public Result OpenJobClassPopup(params object[] parameters)
        {
            Result r = Result.Success;

            // The employee ID control is found by replacing JobClassification with EmployeeID in
            // the clicked control's ID, so the two controls must be named alike apart from that
            // word. With an employee ID entered, the job-class popup opens for it; with an empty
            // box, the base system popup search runs instead.
            string sJobCtrlName = VContext.SourceID.Replace("JobClassification", "EmployeeID");
            string sEmpIDControl = GetControlValueContaining(sJobCtrlName).ToString();
            if (sEmpIDControl.Length > 0)
            {
                r += base.CallChildApplet("Welririx.Resources.JobClassForEmployeePopupApplet", new EventDelegate(ReturnFromJobClassPopup), sEmpIDControl);
            }
            else
            {
                r += base.SystemPopupSearch();
            }
            return r;
        }
        public Result ReturnFromJobClassPopup(params object[] parameters)
        {
            Result r = Result.Success;
            // Writes cell 0 of the first selected row into the control that raised the event; with
            // no selection nothing changes.
            if (parameters != null && parameters.Length > 0 && parameters[0] is GridState)
            {
                //receive parameters
                GridState gds = (GridState)parameters[0];
                if (gds.SelectedRows.Count > 0)
                {
                    string sJobCode = gds.SelectedRows[0].Cells[0].Value.ToString();
                    r += SetControlValueContaining(base.VContext.SourceID, sJobCode);
                }
            }
            return r;
        }
        #endregion

        #endregion
    }
}
