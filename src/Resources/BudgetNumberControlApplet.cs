using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;

namespace Welririx.Resources
{
    /// <summary>
    /// Budget number box hosted in a UserControlContainer. It shows the code of the budget number
    /// part its container is bound to (e.g. "EmployeeLeave.SourceBudgetNumber") and, on
    /// Validate, checks the typed code and carries it into that part of the parent's component.
    /// </summary>
    public class BudgetNumberControlApplet : ContainedVisualApplet
    {
        #region Constants
        private const string m_PAGEURL = "/BudgetNumberControl.ascx";
        private const string m_EditBox_BudgetNumber = "ebBudgetNumber";
        private const string m_String_InvalidNumber = "BudgetNumberControlApplet_InvalidNumber";
        #endregion

        protected override string PageUrl
        {
            get { return base.PagePath + m_PAGEURL; }
        }

        public BudgetNumberControlApplet()
        {
        }

        /// <summary>Sets the control's view.</summary>
        public override Result InitView()
        {
            return SetViewPage(PageUrl, false);
        }

        /// <summary>Shows the code of the bound part.</summary>
        protected override Result InitialLoad()
        {
            Result r = base.InitialLoad();
            if (r.IsSuccess)
            {
                r += ShowBudgetNumber();
            }
            return r;
        }

        /// <summary>
        /// An empty box clears the bound part. Otherwise the code must name a budget number:
        /// unknown gives a message beside the box and an error; known sets the part's Key, Code
        /// and Description.
        /// </summary>
        public override Result Validate()
        {
            Result r = Result.Success;
            IComponent oParent;
            string sPath;
            if (!GetBoundComponent(out oParent, out sPath))
            {
                return r;
            }

            string sCode = Converter.CastToString(GetControlValueContaining(m_EditBox_BudgetNumber)).Trim();
            if (sCode.Length == 0)
            {
                r += oParent.SetProperty(sPath + ".Key", 0);
                r += oParent.SetProperty(sPath + ".Code", NullDefault.StringDefault);
                r += oParent.SetProperty(sPath + ".Description", NullDefault.StringDefault);
                return r;
            }

            BudgetNumber oBudgetNumber = new BudgetNumber();
            oBudgetNumber.User = CurrentUser;
            oBudgetNumber.Code = sCode;
            r = oBudgetNumber.LoadByID();
            if (r.IsSuccess && (r.IsNoDataFound || oBudgetNumber.Key == 0))
            {
                string sMsg = "Invalid budget number";
                ServerApplication.Strings.LoadLocalString(ref sMsg, m_String_InvalidNumber);
                SetValidationMessage(GetDecoratedName(m_EditBox_BudgetNumber), sMsg);
                r = Result.Error(sMsg);
            }
            else if (r.IsSuccess)
            {
                r += oParent.SetProperty(sPath + ".Key", oBudgetNumber.Key);
                r += oParent.SetProperty(sPath + ".Code", oBudgetNumber.Code);
                r += oParent.SetProperty(sPath + ".Description", oBudgetNumber.Description);
            }
            return r;
        }

        /// <summary>Empties the box.</summary>
        public Result ClearBudgetNumber()
        {
            return SetControlValueContaining(m_EditBox_BudgetNumber, NullDefault.StringDefault);
        }

        /// <summary>Puts the bound part's code in the box.</summary>
        private Result ShowBudgetNumber()
        {
            Result r = Result.Success;
            IComponent oParent;
            string sPath;
            if (GetBoundComponent(out oParent, out sPath))
            {
                string sCode = Converter.CastToString(oParent.GetProperty(sPath + ".Code"));
                r += SetControlValueContaining(m_EditBox_BudgetNumber, sCode);
            }
            return r;
        }

        /// <summary>
        /// The parent's component named by the container's Bind (its first segment) and the
        /// path of the part below it; false when the control is not bound.
        /// </summary>
        private bool GetBoundComponent(out IComponent parent, out string path)
        {
            parent = null;
            path = NullDefault.StringDefault;
            string sBind = ContainerBind ?? NullDefault.StringDefault;
            int iDot = sBind.IndexOf('.');
            if (ParentApplet == null || iDot <= 0 || iDot == sBind.Length - 1)
            {
                return false;
            }
            parent = ParentApplet.CompList.GetByID(sBind.Substring(0, iDot));
            path = sBind.Substring(iDot + 1);
            return parent != null;
        }
    }
}
