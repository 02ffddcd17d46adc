/*
 * Binds the work order tab's markup controls to fields and, unlike the other tabs, subscribes to
 * two edit box change events as well as Load. InitializeComponent, run from OnInit, attaches
 * TextChanged handlers to ebWorkOrderChargeDateTo and ebWorkOrderHoursWorked, then attaches
 * Page_Load. Those subscriptions dereference the fields, so both controls must already be bound
 * from markup when OnInit runs, or initialization throws a NullReferenceException.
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
    public class EmployeeTimesheetTab_WorkOrder : System.Web.UI.UserControl
    {
        /// <summary>
        /// The grid is declared first here, but binding goes by ID, not by declaration order.
        /// </summary>
        protected Welririx.UI.Web.Controls.Grid gdWorkOrderLaborUsage;
        protected Welririx.UI.Web.Controls.EditBox ebWorkOrderChargeDateFrom;
        protected Welririx.UI.Web.Controls.EditBox ebWorkOrderChargeDateTo;
        protected Welririx.UI.Web.Controls.EditBox ebWorkOrderHoursWorked;
        protected Welririx.UI.Web.Controls.EditBox ebWorkOrderRate;
        protected Welririx.UI.Web.Controls.EditBox ebWorkOrderPayType;
        protected Welririx.UI.Web.Controls.EditBox ebWorkOrderJobClassification;
        protected Welririx.UI.Web.Controls.EditBox ebWorkOrderEmployeeID;
        protected Welririx.UI.Web.Controls.HTMLComments ebWorkOrderHTMLComments;
        protected Welririx.UI.Web.Controls.Button ebWorkOrderButtonAddSelected;
        protected Welririx.UI.Web.Controls.TextButton ebWorkOrderTextButtonAddSelected;
        protected Welririx.UI.Web.Controls.GroupBox gbWorkOrder;
        protected Welririx.UI.Web.Controls.Label lblWOSource;
        protected Welririx.UI.Web.Controls.UserControlContainer uccWOSource;
        protected Welririx.UI.Web.Controls.Label lblWODest;
        protected Welririx.UI.Web.Controls.UserControlContainer uccWODest;
        protected Welririx.UI.Web.Controls.EditBox ebWorkOrderNumber;

        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// The change handlers and the Load handler are attached here, during Init, so they are in
        /// place before the page processes postback data and raises change events.
        /// </summary>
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
            this.ebWorkOrderChargeDateTo.TextChanged += new System.EventHandler(this.ebWorkOrderChargeDateTo_TextChanged);
            this.ebWorkOrderHoursWorked.TextChanged += new System.EventHandler(this.ebHoursWorked_TextChanged);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Subscribed to ebWorkOrderHoursWorked.TextChanged in InitializeComponent; despite its
        /// shorter name, no other control raises it.
        /// </summary>
        private void ebHoursWorked_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Subscribed to ebWorkOrderChargeDateTo.TextChanged; the From date box has no matching
        /// handler.
        /// </summary>
        private void ebWorkOrderChargeDateTo_TextChanged(object sender, EventArgs e)
        {
        }
    }
}
