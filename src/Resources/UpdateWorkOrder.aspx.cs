/*
 * Backs a standalone work order page: a navigation bar, three plain buttons, and the work order
 * entry fields with their lblWO and uccWO source and destination pairs. Unlike the work order tab,
 * it subscribes no TextChanged handlers. InitializeComponent, called from OnInit before the
 * Welririx.UI.Web.Controls.Page base runs, attaches only Page_Load.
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
    public class UpdateWorkOrder : Welririx.UI.Web.Controls.Page
    {
        protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
        /// <summary>
        /// The three buttons are bound by these generic IDs, so the markup must name them button1,
        /// button2 and button3.
        /// </summary>
        protected Welririx.UI.Web.Controls.Button button1;
        protected Welririx.UI.Web.Controls.Button button2;
        protected Welririx.UI.Web.Controls.Button button3;
        protected Welririx.UI.Web.Controls.EditBox ebWorkOrderEmployeeID;
        protected Welririx.UI.Web.Controls.EditBox ebWorkOrderChargeDateFrom;
        protected Welririx.UI.Web.Controls.EditBox ebWorkOrderChargeDateTo;
        protected Welririx.UI.Web.Controls.EditBox ebWorkOrderHoursWorked;
        protected Welririx.UI.Web.Controls.EditBox ebWorkOrderRate;
        protected Welririx.UI.Web.Controls.EditBox ebWorkOrderPayType;
        protected Welririx.UI.Web.Controls.EditBox ebWorkOrderJobClassification;
        protected Welririx.UI.Web.Controls.EditBox ebWorkOrderNumber;
        /// <summary>
        /// Comments use an EditBox named LaborCostComments instead of the tab's
        /// ebWorkOrderHTMLComments control, so the markup must declare that ID with an EditBox.
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox LaborCostComments;
        protected Welririx.UI.Web.Controls.Label lblWOSource;
        protected Welririx.UI.Web.Controls.UserControlContainer uccWOSource;
        protected Welririx.UI.Web.Controls.Label lblWODest;
        protected Welririx.UI.Web.Controls.UserControlContainer uccWODest;
        /// <summary>
        /// The group box is GroupBox1, as on the asset inspection page, not the GroupBoxLabor1 that
        /// the leave, other-time and service request pages use.
        /// </summary>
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
