/*
 * Gives the timesheet summary tab typed access to four grids: work order, employee leave, employee
 * other and service request. The grids are bound from markup by ID, and OnInit attaches Page_Load
 * to the Load event through InitializeComponent.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.Adapters;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Welririx.UI.Web.Controls;
using Welririx.Controls.HarmonyWebUtility;
using Welririx.Web.AppServices;
using Welririx.Core;
using Welririx.Users;
using Welririx.Common;
using Welririx.Employees;
using Welririx.CascadingDropDown;
using Welririx.Harmony.Employees.Admin.Services;
using Welririx.Harmony.Assets.Admin.Services;
using Welririx.Common.Admin.Services;
using Welririx.Collections.Admin.Services;
using Welririx.Core.Admin.Services;
using Welririx.CommitteeReview.Admin.Services;
using Welririx.GIS;
using Welririx.Harmony.ServiceRequests.Admin.Services;
using Welririx.Harmony.WorkOrders.Admin.Services;
using Welririx.Harmony.Core.Admin.Services;

namespace Welririx.Resources
{
    /// <summary>
    /// The summary tab binds only grids, with no entry fields or buttons, and lives in
    /// Welririx.Resources, which its markup Inherits attribute must reflect.
    /// </summary>
    public class EmployeeTimesheetTab_Summary : System.Web.UI.UserControl
    {
        /// <summary>
        /// Each grid name is the matching tab's labor usage grid name plus a Summary suffix; no
        /// summary grid is declared for asset inspection.
        /// </summary>
        protected Welririx.UI.Web.Controls.Grid gdWorkOrderLaborUsageSummary;
        protected Welririx.UI.Web.Controls.Grid gdEmployeeLeaveLaborUsageSummary;
        protected Welririx.UI.Web.Controls.Grid gdEmployeeOtherLaborUsageSummary;
        protected Welririx.UI.Web.Controls.Grid gdServiceRequestLaborUsageSummary;

        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
