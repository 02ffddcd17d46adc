/*
 * Binds the asset-inspection tab's markup controls to protected fields and attaches a Load handler
 * during initialization. Its comments go through an HTMLComments control, and it holds an
 * AssetControl. Unlike the other entry tabs, it has no source or destination containers. ASP.NET
 * fills the fields from matching control IDs before OnInit runs, and OnInit then wires Page_Load
 * to the Load event.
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
    /// Declared in Welririx.Resources, so the markup's Inherits attribute has to name
    /// Welririx.Resources.EmployeeTimesheetTab_AssetInspection.
    /// </summary>
    public class EmployeeTimesheetTab_AssetInspection : System.Web.UI.UserControl
    {
        protected Welririx.UI.Web.Controls.EditBox ebAssetInspectionEmployeeID;
        protected Welririx.UI.Web.Controls.EditBox ebAssetInspectionChargeDateFrom;
        protected Welririx.UI.Web.Controls.EditBox ebAssetInspectionChargeDateTo;
        protected Welririx.UI.Web.Controls.EditBox ebAssetInspectionHoursWorked;
        protected Welririx.UI.Web.Controls.EditBox ebAssetInspectionRate;
        protected Welririx.UI.Web.Controls.EditBox ebAssetInspectionPayType;
        protected Welririx.UI.Web.Controls.EditBox ebAssetInspectionJobClassification;
        /// <summary>
        /// AssetControl1 carries no tab prefix, so the markup control's ID must be exactly
        /// AssetControl1 for this field to be set.
        /// </summary>
        protected Welririx.UI.Web.Controls.AssetControl AssetControl1;
        protected Welririx.UI.Web.Controls.HTMLComments ebAssetInspectionHTMLComments;
        protected Welririx.UI.Web.Controls.Button ebAssetInspectionButtonAddSelected;
        protected Welririx.UI.Web.Controls.TextButton ebAssetInspectionTextButtonAddSelected;
        protected Welririx.UI.Web.Controls.GroupBox gbAssetInspection;
        protected Welririx.UI.Web.Controls.Grid gdAssetInspectionLaborUsage;

        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// The Load handler is attached here, before base.OnInit, so it is in place when the Load
        /// stage later raises the event.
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
