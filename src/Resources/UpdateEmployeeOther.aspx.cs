/*
 * Backs a standalone page for other-time entries: a navigation bar plus the other-time tab's entry
 * fields and its source and destination containers, but without its add buttons or labor usage
 * grid. Each field is filled from the markup control with the same ID. InitializeComponent, called
 * from OnInit before the Welririx.UI.Web.Controls.Page base runs, wires Page_Load.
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
    public class UpdateEmployeeOther : Welririx.UI.Web.Controls.Page
    {
        protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherEmployeeID;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherChargeDateFrom;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherChargeDateTo;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherRate;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherPayType;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherJobClassification;
        /// <summary>
        /// Named EmployeeOtherComments, without the eb prefix the other-time tab uses, so the
        /// markup ID must drop the prefix too.
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox EmployeeOtherComments;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherWorkHours;
        protected Welririx.UI.Web.Controls.Label lblOtherSource;
        protected Welririx.UI.Web.Controls.UserControlContainer uccOtherSource;
        protected Welririx.UI.Web.Controls.Label lblOtherDest;
        protected Welririx.UI.Web.Controls.UserControlContainer uccOtherDest;
        /// <summary>
        /// GroupBoxLabor1 is the same group box ID that the leave and service request pages use;
        /// each page binds its own instance.
        /// </summary>
        protected Welririx.UI.Web.Controls.GroupBox GroupBoxLabor1;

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
