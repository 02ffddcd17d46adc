/*
 * Backs a standalone service request page: a navigation bar, the service request entry fields, and
 * the lblCRM and uccCRM source and destination pairs, but not the tab's add buttons or labor usage
 * grid. Fields bind to markup controls by ID. OnInit wires Page_Load ahead of the
 * Welririx.UI.Web.Controls.Page base initialization.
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
    public class UpdateServiceRequest : Welririx.UI.Web.Controls.Page
    {
        protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
        protected Welririx.UI.Web.Controls.EditBox ebServiceRequestEmployeeID;
        protected Welririx.UI.Web.Controls.EditBox ebServiceRequestChargeDateFrom;
        protected Welririx.UI.Web.Controls.EditBox ebServiceRequestChargeDateTo;
        protected Welririx.UI.Web.Controls.EditBox ebServiceRequestHoursWorked;
        protected Welririx.UI.Web.Controls.EditBox ebServiceRequestRate;
        protected Welririx.UI.Web.Controls.EditBox ebServiceRequestPayType;
        protected Welririx.UI.Web.Controls.EditBox ebServiceRequestJobClassification;
        /// <summary>
        /// The request number follows the job classification here, while the tab declares it first;
        /// binding goes by ID, so order is free.
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox ebServiceRequestNumber;
        /// <summary>
        /// Comments are an EditBox named LaborInspectionCostComments here, not the HTMLComments
        /// control the tab binds, so both the markup ID and the control type must match this
        /// declaration.
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox LaborInspectionCostComments;
        protected Welririx.UI.Web.Controls.Label lblCRMSource;
        protected Welririx.UI.Web.Controls.UserControlContainer uccCRMSource;
        protected Welririx.UI.Web.Controls.Label lblCRMDest;
        protected Welririx.UI.Web.Controls.UserControlContainer uccCRMDest;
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
