/*
 * Holds the service request tab's control references and its Load wiring, with no data access or
 * event logic of its own. ASP.NET pairs each protected field with the markup control of the same
 * ID when the control tree is built, so the fields are set before OnInit runs.
 * InitializeComponent, called from OnInit, subscribes Page_Load, which then runs during the Load
 * stage of each request, postbacks included.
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
    /// User control for the service request tab, declared in Welririx.Resources. Its markup Inherits
    /// attribute must use that full name.
    /// </summary>
    public class EmployeeTimesheetTab_ServiceRequest : System.Web.UI.UserControl
    {
        /// <summary>
        /// Apart from declaration order, these fields match the work order tab's set field for
        /// field, including HTMLComments for notes and paired source and destination containers.
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox ebServiceRequestNumber;
        protected Welririx.UI.Web.Controls.EditBox ebServiceRequestEmployeeID;
        protected Welririx.UI.Web.Controls.EditBox ebServiceRequestChargeDateFrom;
        protected Welririx.UI.Web.Controls.EditBox ebServiceRequestChargeDateTo;
        protected Welririx.UI.Web.Controls.EditBox ebServiceRequestHoursWorked;
        protected Welririx.UI.Web.Controls.EditBox ebServiceRequestRate;
        protected Welririx.UI.Web.Controls.EditBox ebServiceRequestPayType;
        protected Welririx.UI.Web.Controls.EditBox ebServiceRequestJobClassification;
        protected Welririx.UI.Web.Controls.HTMLComments ebServiceRequestHTMLComments;
        protected Welririx.UI.Web.Controls.Button ebServiceRequestButtonAddSelected;
        protected Welririx.UI.Web.Controls.TextButton ebServiceRequestTextButtonAddSelected;
        protected Welririx.UI.Web.Controls.GroupBox gbServiceRequest;
        /// <summary>
        /// Source and destination each pair a Label with a UserControlContainer; their IDs use the
        /// lblCRM and uccCRM prefixes, which the markup must match exactly.
        /// </summary>
        protected Welririx.UI.Web.Controls.Label lblCRMSource;
        protected Welririx.UI.Web.Controls.UserControlContainer uccCRMSource;
        protected Welririx.UI.Web.Controls.Label lblCRMDest;
        protected Welririx.UI.Web.Controls.UserControlContainer uccCRMDest;
        /// <summary>
        /// gdServiceRequestLaborUsage shares its name stem with gdServiceRequestLaborUsageSummary
        /// on the summary tab, but the two are separate controls in separate user controls.
        /// </summary>
        protected Welririx.UI.Web.Controls.Grid gdServiceRequestLaborUsage;

        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Calling InitializeComponent first attaches Page_Load before the base class's
        /// initialization runs; the Load stage that invokes the handler comes after Init.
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
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
