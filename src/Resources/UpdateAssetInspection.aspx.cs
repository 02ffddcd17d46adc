/*
 * Backs a standalone page with a navigation bar and the asset-inspection tab's inspection fields,
 * but without its add buttons or labor usage grid. The page derives from
 * Welririx.UI.Web.Controls.Page rather than System.Web.UI.Page. OnInit attaches Page_Load before
 * handing off to that base class.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Welririx.UI.Web.Controls;
using Welririx.Common;
using Welririx.Utility;
using Welririx.Resources;

namespace Welririx.Resources
{
    public class UpdateAssetInspection : Welririx.UI.Web.Controls.Page
    {
        protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
        protected Welririx.UI.Web.Controls.EditBox ebAssetInspectionEmployeeID;
        protected Welririx.UI.Web.Controls.EditBox ebAssetInspectionChargeDateFrom;
        protected Welririx.UI.Web.Controls.EditBox ebAssetInspectionChargeDateTo;
        protected Welririx.UI.Web.Controls.EditBox ebAssetInspectionHoursWorked;
        protected Welririx.UI.Web.Controls.EditBox ebAssetInspectionRate;
        protected Welririx.UI.Web.Controls.EditBox ebAssetInspectionPayType;
        protected Welririx.UI.Web.Controls.EditBox ebAssetInspectionJobClassification;
        /// <summary>
        /// Comments use the ID HTMLComments1 here rather than ebAssetInspectionHTMLComments as on
        /// the tab, and the group box is GroupBox1; the markup IDs must follow these names.
        /// </summary>
        protected Welririx.UI.Web.Controls.HTMLComments HTMLComments1;
        protected Welririx.UI.Web.Controls.AssetControl AssetControl1;
        protected Welririx.UI.Web.Controls.GroupBox GroupBox1;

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
