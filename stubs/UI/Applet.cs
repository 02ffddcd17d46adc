// Stand-in for the platform's applet framework on ASP.NET Web Forms: applets, their context,
// events and the commands they queue for the page.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Security;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Messages;

namespace Welririx.UI.Web.Events
{
    public delegate Result EventDelegate(params object[] parameters);
}

namespace Welririx.UI.Web.Messages
{
    public abstract class Command { }

    /// <summary>Sets an attribute (such as Required) of the named control.</summary>
    public class CmdSetControlAttribute : Command
    {
        public string ControlName { get; private set; }
        public string Attribute { get; private set; }
        public object Value { get; private set; }
        public CmdSetControlAttribute(string controlName, string attribute, object value)
        {
            ControlName = controlName; Attribute = attribute; Value = value;
        }
    }

    public class CmdShowMessageBox : Command
    {
        public enum MessageBoxButton { OK, YesNo }
        public string Message { get; private set; }
        public MessageBoxButton Buttons { get; private set; }
        public string Handler { get; private set; }
        public CmdShowMessageBox(string message, MessageBoxButton buttons, string handler)
        {
            Message = message; Buttons = buttons; Handler = handler;
        }
    }
}

namespace Welririx.UI.Web
{
    /// <summary>Where an applet runs: its page, instance, and the values posted with the request.</summary>
    public class VisualContext
    {
        public VisualContext(object parent, System.Web.UI.Page page, object view, string instanceId, string moniker, object data)
        {
            Page = page; InstanceId = instanceId; Moniker = moniker; Data = data;
            ControlValues = new OrderedDictionary();
        }
        public System.Web.UI.Page Page { get; set; }
        public string InstanceId { get; set; }
        public string Moniker { get; set; }
        public object Data { get; set; }
        public string SourceID { get; set; }
        public ApplicationUser CurrentUser { get; set; }
        /// <summary>Posted value of every control, by decorated name.</summary>
        public OrderedDictionary ControlValues { get; private set; }
    }

    /// <summary>A child applet of an applet.</summary>
    public class VisualDelegate
    {
        public VisualDelegate(string appletId, string moniker) { AppletID = appletId; Moniker = moniker; }
        public string AppletID { get; private set; }
        public string Moniker { get; private set; }
    }

    public abstract class VisualApplet
    {
        protected virtual string PageUrl { get { return ""; } }
        public string PagePath { get { throw new NotImplementedException(); } }
        public VisualContext VContext { get; set; }
        public VisualContext Context { get { return VContext; } }
        public ApplicationUser CurrentUser { get { throw new NotImplementedException(); } }
        public Welririx.UI.Web.Controls.Page Page { get { throw new NotImplementedException(); } }
        public ComponentList CompList { get; private set; }
        public IEnumerable<VisualDelegate> ChildDelegates { get { throw new NotImplementedException(); } }

        protected VisualApplet() { CompList = new ComponentList(); }

        protected virtual Result SetDefaultValues() { throw new NotImplementedException(); }
        public virtual Result InitView() { throw new NotImplementedException(); }
        public virtual Result InitView(object arg) { throw new NotImplementedException(); }
        protected virtual Result InitialLoad() { throw new NotImplementedException(); }
        protected virtual void CleanUpStateSettings() { throw new NotImplementedException(); }
        protected virtual void SaveStateSettings(bool final) { throw new NotImplementedException(); }
        protected virtual Result RetrieveStateSettings() { throw new NotImplementedException(); }

        public void SaveStateValue(string key, object value) { throw new NotImplementedException(); }
        public object GetStateValue(string key) { throw new NotImplementedException(); }
        public void ClearStateValue(string key) { throw new NotImplementedException(); }

        public IComponent NewComponent(string moniker) { throw new NotImplementedException(); }
        public IComponent NewComponent(string moniker, ApplicationUser user) { throw new NotImplementedException(); }

        protected Result SetViewPage(string url, bool modal) { throw new NotImplementedException(); }
        public Result FillTab(string tabPaneId, string tabPageId, string contentUrl) { throw new NotImplementedException(); }
        public System.Web.UI.Control FindControl(string name) { throw new NotImplementedException(); }
        public object GetControlValueContaining(string text) { throw new NotImplementedException(); }
        public object GetControlValContaining(string text) { throw new NotImplementedException(); }
        public Result SetControlValueContaining(string text, object value) { throw new NotImplementedException(); }
        public string GetDecoratedName(string id) { throw new NotImplementedException(); }
        public Result SetValidationMessage(string controlName, string message) { throw new NotImplementedException(); }
        public bool ValidatePageControls() { throw new NotImplementedException(); }
        public Result ValidateChildApplets() { throw new NotImplementedException(); }
        public virtual Result Validate() { throw new NotImplementedException(); }

        public string LoadLocalString(string key, params string[] args) { throw new NotImplementedException(); }
        public Result LoadLocalString(ref string text, string key, params string[] args) { throw new NotImplementedException(); }

        public Result OpenMessageBox(string message) { throw new NotImplementedException(); }
        public Result OpenMessageBox(string message, EventDelegate handler, CmdShowMessageBox.MessageBoxButton buttons) { throw new NotImplementedException(); }
        public Result OpenModalWindow(string url, int width, int height, string title) { throw new NotImplementedException(); }
        public Result CloseModalView(bool refresh) { throw new NotImplementedException(); }
        public Result CloseModalView(string handler) { throw new NotImplementedException(); }
        public Result CloseView() { throw new NotImplementedException(); }
        public Result CallChildApplet(string moniker, EventDelegate callback, params object[] args) { throw new NotImplementedException(); }
        public static Result GetAppletInstance(out VisualApplet applet, VisualContext context) { throw new NotImplementedException(); }
        public Result Execute(string handler, params object[] args) { throw new NotImplementedException(); }
        public Result DefaultClearRule() { throw new NotImplementedException(); }
        public Result SystemPopupSearch() { throw new NotImplementedException(); }
    }

    /// <summary>An applet shown inside another applet's view.</summary>
    public abstract class ContainedVisualApplet : VisualApplet { }
}

namespace Welririx.Search
{
    using Welririx.UI.Web;

    /// <summary>An applet whose view declares a search and a result grid.</summary>
    public abstract class SearchApplet : VisualApplet
    {
        public Result InitView(bool clear, bool initialSearch, string url) { throw new NotImplementedException(); }
        public virtual Result ClearForm() { throw new NotImplementedException(); }
        protected virtual Result PerformSearch(DBOperativeCollection wheres, bool substitute) { throw new NotImplementedException(); }
    }
}
