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

namespace Welririx.Core
{
    /// <summary>
    /// User control for the leave tab. This class sits in Welririx.Core, not Welririx.Resources like
    /// the other tabs, so the Inherits attribute in its markup must name it with that namespace.
    /// </summary>
    public class EmployeeTimesheetTab_EmployeeLeave : System.Web.UI.UserControl
    {
        /// <summary>
        /// Each field is filled from the markup control with the same ID. A name that matches no
        /// control stays null at run time.
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeLeaveEmployeeID;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeLeaveLeaveDateFrom;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeLeaveLeaveDateTo;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeLeaveRate;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeLeaveLeaveType;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeLeaveJobClassification;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeLeaveComments;
        protected Welririx.UI.Web.Controls.Button ebEmployeeLeaveButtonAddSelected;
        protected Welririx.UI.Web.Controls.TextButton ebEmployeeLeaveTextButtonAddSelected;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeLeaveLeaveHours;
        protected Welririx.UI.Web.Controls.GroupBox gbEmployeeLeave;
        /// <summary>
        /// The source and destination labels and containers hold two user controls side by side.
        /// Their names must match the markup IDs, or the fields stay null.
        /// </summary>
        protected Welririx.UI.Web.Controls.Label lblLeaveSource;
        protected Welririx.UI.Web.Controls.UserControlContainer uccLeaveSource;
        protected Welririx.UI.Web.Controls.Label lblLeaveDest;
        protected Welririx.UI.Web.Controls.UserControlContainer uccLeaveDest;
        protected Welririx.UI.Web.Controls.Grid gdEmployeeLeaveLaborUsage;

        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Attaching handlers before base.OnInit guarantees Page_Load is wired before the Load
        /// phase. Dropping this call disconnects it.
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
