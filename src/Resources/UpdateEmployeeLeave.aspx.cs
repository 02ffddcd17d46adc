/*
 * Backs a standalone leave page with a navigation bar and the leave tab's entry fields and
 * containers, but without its add buttons or labor usage grid. Controls are bound to the fields by
 * matching markup IDs. OnInit attaches Page_Load before calling into the
 * Welririx.UI.Web.Controls.Page base class.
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
    public class UpdateEmployeeLeave : Welririx.UI.Web.Controls.Page
    {
        protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeLeaveEmployeeID;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeLeaveLeaveDateFrom;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeLeaveLeaveDateTo;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeLeaveLeaveHours;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeLeaveRate;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeLeaveLeaveType;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeLeaveJobClassification;
        /// <summary>
        /// This comments field lacks the eb prefix the leave tab uses, so its markup ID must be
        /// EmployeeLeaveComments exactly.
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox EmployeeLeaveComments;
        protected Welririx.UI.Web.Controls.Label lblLeaveSource;
        protected Welririx.UI.Web.Controls.UserControlContainer uccLeaveSource;
        protected Welririx.UI.Web.Controls.Label lblLeaveDest;
        protected Welririx.UI.Web.Controls.UserControlContainer uccLeaveDest;
        /// <summary>
        /// The group box is bound as GroupBoxLabor1 rather than gbEmployeeLeave, the leave tab's
        /// name for it.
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
