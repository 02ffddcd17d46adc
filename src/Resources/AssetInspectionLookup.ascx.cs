using System; 
using System.Web; 
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls; 
using Welririx.UI.Web.Controls;
using Welririx.Search;
using Welririx.Core;
using Welririx.Core.Data;


namespace Welririx.Resources
{
    /// <summary>
    ///		Summary description for AssetInspectionLookup.
    /// </summary>
    public class AssetInspectionLookup : System.Web.UI.UserControl
    {
        /// <summary>
        /// Load is wired up in InitializeComponent and does nothing; the control's behaviour lives
        /// in the applet.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent must run before base.OnInit so the Load handler is attached before
        /// the page fires Load.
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
