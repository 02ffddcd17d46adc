/*
 * Code-behind for a page that collects a labor cost entry: employee, charge dates, rate, pay type,
 * job classification, work hours and comments, with source and destination containers and a
 * navigation bar. The class only exposes these controls to server code. Its Page_Load is empty, so
 * behavior comes from the controls and the markup.
 */
using System; 
using System.Web.UI;
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls; 
using Welririx.UI.Web.Controls; 


namespace Welririx.Resources
{
    /// <summary>
    ///		Summary description for UpdateAssetInspectionLaborCost.
    /// </summary>
    public class UpdateAssetInspectionLaborCost : Welririx.UI.Web.Controls.Page
    {
        /// <summary>
        /// Each field is filled by ASP.NET from the markup control with the same ID, and stays null
        /// if no such ID exists.
        /// </summary>
        protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherEmployeeID; 
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherChargeDateFrom; 
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherChargeDateTo; 
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherRate; 
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherPayType; 
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherJobClassification; 
        protected Welririx.UI.Web.Controls.EditBox InspectionLaborCostComments; 
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherWorkHours;
        protected Welririx.UI.Web.Controls.Label lblOtherSource;
        protected Welririx.UI.Web.Controls.UserControlContainer uccOtherSource;
        protected Welririx.UI.Web.Controls.Label lblOtherDest;
        protected Welririx.UI.Web.Controls.UserControlContainer uccOtherDest;
        /// <summary>
        /// The comments box here is an EditBox field, not the HTML comments control that the tab
        /// control uses.
        /// </summary>
        protected Welririx.UI.Web.Controls.GroupBox GroupBoxLabor1; 
	
        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent attaches the empty Load handler before base.OnInit runs.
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
        #endregion
    }
}
