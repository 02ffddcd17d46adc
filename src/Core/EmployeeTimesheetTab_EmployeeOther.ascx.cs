/*
 * Declares the server-side fields for the other-time tab's controls and hooks up its Load handler;
 * nothing beyond that binding is done in this class. ASP.NET assigns each protected field from the
 * markup control whose ID matches the field name, so renaming either side breaks the link. During
 * OnInit, InitializeComponent attaches Page_Load, which then runs in the Load stage of every
 * request, postbacks included.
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

namespace Welririx.Core
{
    /// <summary>
    /// User control for the other-time tab. Like the leave tab, it is declared in Welririx.Core, so
    /// its markup must reference Welririx.Core.EmployeeTimesheetTab_EmployeeOther.
    /// </summary>
    public class EmployeeTimesheetTab_EmployeeOther : System.Web.UI.UserControl
    {
        /// <summary>
        /// Each field below stays null unless the markup declares a control with exactly this ID
        /// and a compatible Welririx control type.
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherEmployeeID;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherChargeDateFrom;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherChargeDateTo;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherRate;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherPayType;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherJobClassification;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherComments;
        /// <summary>
        /// Both a Button and a TextButton are bound for the add-selected action; no click handler
        /// for either is attached in this class.
        /// </summary>
        protected Welririx.UI.Web.Controls.Button ebEmployeeOtherButtonAddSelected;
        protected Welririx.UI.Web.Controls.TextButton ebEmployeeOtherTextButtonAddSelected;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherWorkHours;
        protected Welririx.UI.Web.Controls.GroupBox gbEmployeeOther;
        protected Welririx.UI.Web.Controls.Label lblOtherSource;
        /// <summary>
        /// The source and destination containers are bound as UserControlContainer fields rather
        /// than loaded in code, so what they host is set by the markup.
        /// </summary>
        protected Welririx.UI.Web.Controls.UserControlContainer uccOtherSource;
        protected Welririx.UI.Web.Controls.Label lblOtherDest;
        protected Welririx.UI.Web.Controls.UserControlContainer uccOtherDest;
        protected Welririx.UI.Web.Controls.Grid gdEmployeeOtherLaborUsage;

        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the Load handler is attached during
        /// initialization, ahead of the Load stage that invokes it.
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
