/*
 * Code-behind for a user control that exposes the controls of an employee labor-cost tab to server
 * code: edit boxes for the employee, charge dates, rate, pay type, job classification and work
 * hours, plus comments, add buttons, source and destination containers and a usage grid. It holds
 * no logic of its own. OnInit attaches an empty Page_Load handler, so any behavior comes from the
 * controls themselves and the markup.
 */
using System; 
using System.Web; 
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls; 
using Welririx.UI.Web.Controls;


namespace Welririx.Core
{
	/// <summary>
	///		Summary description for EmployeeTimesheetTab_AssetInspectionLaborCost.
	/// </summary>
	public class EmployeeTimesheetTab_AssetInspectionLaborCost : System.Web.UI.UserControl
	{
        /// <summary>
        /// ASP.NET assigns each protected field the markup control whose ID equals the field name.
        /// If a field is renamed without its markup ID, the field stays null.
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherEmployeeID;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherChargeDateFrom;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherChargeDateTo;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherRate;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherPayType;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherJobClassification;
        protected Welririx.UI.Web.Controls.HTMLComments ebEmployeeOtherHTMLComments;
        protected Welririx.UI.Web.Controls.Button ebEmployeeOtherButtonAddSelected;
        protected Welririx.UI.Web.Controls.TextButton ebEmployeeOtherTextButtonAddSelected;
        protected Welririx.UI.Web.Controls.EditBox ebEmployeeOtherWorkHours;
        protected Welririx.UI.Web.Controls.GroupBox gbEmployeeOther;
        protected Welririx.UI.Web.Controls.Label lblOtherSource;
        /// <summary>
        /// The source and destination containers each come with a label field, so they are declared
        /// in pairs.
        /// </summary>
        protected Welririx.UI.Web.Controls.UserControlContainer uccOtherSource;
        protected Welririx.UI.Web.Controls.Label lblOtherDest;
        protected Welririx.UI.Web.Controls.UserControlContainer uccOtherDest;
        protected Welririx.UI.Web.Controls.Grid gdEmployeeOtherLaborUsage;

        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        #region Web Form Designer generated code
        /// <summary>
        /// The Load handler is attached here during Init, so it is in place before the page raises
        /// Load later in the lifecycle.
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
