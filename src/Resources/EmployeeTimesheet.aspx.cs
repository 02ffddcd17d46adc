using System; 
using System.Web.UI;
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls; 
using Welririx.UI.Web.Controls; 


namespace Welririx.Resources
{
	/// <summary>
	/// Summary description for EmployeeTimesheet.
	/// </summary>
	public class EmployeeTimesheet : Welririx.UI.Web.Controls.Page
	{
		/// <summary>
		/// These fields bind by ID to controls in the .aspx; they must match the markup.
		/// </summary>
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
		protected Welririx.UI.Web.Controls.EditBox ebEmployeeID;
		protected Welririx.UI.Web.Controls.EditBox ebDepartment;
		protected Welririx.UI.Web.Controls.EditBox ebSection;
		protected Welririx.UI.Web.Controls.EditBox ebChargeDateFrom;
		protected Welririx.UI.Web.Controls.EditBox ebChargeDateTo;
		protected Welririx.UI.Web.Controls.Button button1;
		protected Welririx.UI.Web.Controls.TabPane tpEmployeeTimesheet;
	
		/// <summary>
		/// Load is empty; the page's work is done by its tabs and controls.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            
		}

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent must run before base.OnInit so the Load handler is attached.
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
