// Stand-in for the platform's applet framework on ASP.NET Web Forms: applets, their context,
// events and the commands they queue for the page. The page side (request lifecycle, session
// store, dialog host) is in Page.cs.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.Core.Security;
using Welririx.UI.Web.Controls;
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

    /// <summary>Shows a message box; with YesNo the answer is posted to Handler as "Yes"/"No".</summary>
    public class CmdShowMessageBox : Command
    {
        public enum MessageBoxButton { OK, YesNo }
        public string Message { get; private set; }
        public MessageBoxButton Buttons { get; private set; }
        public string Handler { get; private set; }
        /// <summary>Decorated name posted as the source with the answer, so it reaches the right applet.</summary>
        public string SourceID { get; set; }
        public CmdShowMessageBox(string message, MessageBoxButton buttons, string handler)
        {
            Message = message; Buttons = buttons; Handler = handler;
        }
    }

    /// <summary>Opens a URL in the in-page dialog (an iframe).</summary>
    public class CmdOpenDialog : Command
    {
        public string Url { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
        public string Title { get; private set; }
        public CmdOpenDialog(string url, int width, int height, string title)
        {
            Url = url; Width = width; Height = height; Title = title;
        }
    }

    /// <summary>Closes the dialog this page is shown in; then runs Handler on the opener page,
    /// or returns to the opener the child applet ChildID (a lookup's pick).</summary>
    public class CmdCloseDialog : Command
    {
        public string Handler { get; private set; }
        public string ChildID { get; private set; }
        public CmdCloseDialog(string handler, string childId) { Handler = handler; ChildID = childId; }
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

    /// <summary>
    /// An applet: the logic behind a view. The instance lives in the session (by InstanceId) with
    /// its state values and components; the page attaches it to the view on every request.
    /// </summary>
    public abstract class VisualApplet
    {
        internal const string StatePrefix = "wx:";
        private readonly Dictionary<string, object> m_State = new Dictionary<string, object>();
        private readonly List<VisualDelegate> m_Children = new List<VisualDelegate>();
        private string m_PagePath = "~";
        private string m_ParentId;
        private string m_ViewUrl;
        private bool m_IsLookup;
        [NonSerialized] private Control m_Root;

        protected virtual string PageUrl { get { return ""; } }
        /// <summary>Virtual folder of the page that created the applet, e.g. "~/Resources".</summary>
        public string PagePath { get { return m_PagePath; } }
        public VisualContext VContext { get; set; }
        public VisualContext Context { get { return VContext; } }
        public ApplicationUser CurrentUser { get { return AppletStore.CurrentUser; } }
        public Welririx.UI.Web.Controls.Page Page
        {
            get { return VContext == null ? null : VContext.Page as Welririx.UI.Web.Controls.Page; }
        }
        public ComponentList CompList { get; private set; }
        public IEnumerable<VisualDelegate> ChildDelegates { get { return m_Children.ToList(); } }
        /// <summary>The applet that hosts this one (container or lookup caller); null for a page's applet.</summary>
        public VisualApplet ParentApplet { get { return m_ParentId == null ? null : AppletStore.Get(m_ParentId); } }
        /// <summary>Bind of the UserControlContainer that hosts this applet.</summary>
        public string ContainerBind { get; internal set; }
        /// <summary>The view URL given to SetViewPage.</summary>
        public string ViewUrl { get { return m_ViewUrl; } }
        internal string InstanceId { get { return VContext == null ? null : VContext.InstanceId; } }
        internal bool IsLookup { get { return m_IsLookup; } }
        internal Control Root { get { return m_Root; } }

        protected VisualApplet() { CompList = new ComponentList(); }

        #region Framework plumbing
        /// <summary>Gives a new instance its identity (before SetDefaultValues).</summary>
        internal void Setup(string instanceId, string moniker, string pagePath, string parentId, bool lookup)
        {
            m_PagePath = string.IsNullOrEmpty(pagePath) ? "~" : pagePath;
            m_ParentId = parentId;
            m_IsLookup = lookup;
            VContext = new VisualContext(null, null, null, instanceId, moniker, null);
            VContext.CurrentUser = AppletStore.CurrentUser;
        }

        /// <summary>Attaches the applet to this request's page; root is the control its view lives under.</summary>
        internal void Attach(System.Web.UI.Page page, Control root)
        {
            VisualContext old = VContext;
            VContext = new VisualContext(null, page, null, old.InstanceId, old.Moniker, old.Data);
            VContext.CurrentUser = AppletStore.CurrentUser;
            m_Root = root;
        }

        internal void AddChild(string id, string moniker)
        {
            if (!m_Children.Any(x => x.AppletID == id)) m_Children.Add(new VisualDelegate(id, moniker));
        }

        internal Result CallSetDefaultValues() { return SetDefaultValues(); }
        internal Result CallInitialLoad() { return InitialLoad(); }
        internal Result CallRetrieveStateSettings() { return RetrieveStateSettings(); }
        internal void CallSaveStateSettings(bool final) { SaveStateSettings(final); }
        internal void CallCleanUpStateSettings() { CleanUpStateSettings(); }

        /// <summary>True when the applet's view is on the page of this request.</summary>
        internal bool IsOnCurrentPage
        {
            get
            {
                return m_Root != null && VContext != null && VContext.Page != null
                    && System.Web.HttpContext.Current != null
                    && ReferenceEquals(System.Web.HttpContext.Current.Handler, VContext.Page);
            }
        }

        /// <summary>The controls of this applet's view, without those of child applets' containers.</summary>
        internal IEnumerable<Control> ScopeControls()
        {
            if (!IsOnCurrentPage) return Enumerable.Empty<Control>();
            return ControlWalk.Scope(m_Root);
        }
        #endregion

        #region Lifecycle
        protected virtual Result SetDefaultValues() { return Result.Success; }
        public virtual Result InitView()
        {
            if (!string.IsNullOrEmpty(PageUrl)) return SetViewPage(PageUrl, false);
            return Result.Success;
        }
        public virtual Result InitView(object arg) { return InitView(); }
        protected virtual Result InitialLoad() { return Result.Success; }
        protected virtual void CleanUpStateSettings() { }
        protected virtual void SaveStateSettings(bool final) { }
        protected virtual Result RetrieveStateSettings() { return Result.Success; }
        #endregion

        #region State
        public void SaveStateValue(string key, object value) { m_State[key] = value; }
        /// <summary>The saved value, or null when the key is missing.</summary>
        public object GetStateValue(string key)
        {
            object o;
            return m_State.TryGetValue(key, out o) ? o : null;
        }
        public void ClearStateValue(string key) { m_State.Remove(key); }
        #endregion

        public IComponent NewComponent(string moniker) { return NewComponent(moniker, CurrentUser); }
        public IComponent NewComponent(string moniker, ApplicationUser user) { return Component.NewComponent(moniker, user); }

        #region View
        /// <summary>Sets the view (.aspx of a page applet, .ascx of a contained or dialog applet).</summary>
        protected Result SetViewPage(string url, bool modal)
        {
            m_ViewUrl = url;
            return Result.Success;
        }

        /// <summary>Loads contentUrl into the tab page tabPageId of the pane tabPaneId (ID or decorated name).</summary>
        public Result FillTab(string tabPaneId, string tabPageId, string contentUrl)
        {
            TabPane pane = FindControl(tabPaneId) as TabPane;
            if (pane == null) return Result.Error("Tab pane not found: " + tabPaneId);
            TabPage page = pane.TabPages.FirstOrDefault(x => x.ID == tabPageId);
            if (page == null) return Result.Error("Tab page not found: " + tabPageId);
            return page.LoadContent(contentUrl);
        }

        /// <summary>The control of this applet's view whose ID is name, else whose decorated name
        /// is name, ends with it, or contains it.</summary>
        public System.Web.UI.Control FindControl(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            List<Control> all = ScopeControls().ToList();
            return all.FirstOrDefault(c => c.ID == name)
                ?? all.FirstOrDefault(c => c.ID != null && c.ClientID == name)
                ?? all.FirstOrDefault(c => c.ID != null && c.ClientID.EndsWith(name, StringComparison.Ordinal))
                ?? all.FirstOrDefault(c => c.ID != null && c.ClientID.Contains(name));
        }

        /// <summary>Value of a control: EditBox text, DropDownBox value, Grid state, AssetControl type.</summary>
        public object GetControlValueContaining(string text)
        {
            Control c = FindValueControl(text);
            if (c != null) return ControlWalk.GetValue(c);
            if (string.IsNullOrEmpty(text) || VContext == null) return null;
            foreach (System.Collections.DictionaryEntry e in VContext.ControlValues)
                if (e.Key.ToString().Contains(text)) return e.Value;
            return null;
        }

        public object GetControlValContaining(string text) { return GetControlValueContaining(text); }

        /// <summary>Sets a control's value and the component property it is bound to.</summary>
        public Result SetControlValueContaining(string text, object value)
        {
            Control c = FindValueControl(text);
            if (c == null) return Result.Success;
            ControlWalk.SetValue(c, value);
            string bind = ControlWalk.GetBind(c);
            if (!string.IsNullOrEmpty(bind)) BindToComponent(bind, value);
            if (VContext != null && VContext.ControlValues.Contains(c.ClientID))
                VContext.ControlValues[c.ClientID] = ControlWalk.GetValue(c);
            return Result.Success;
        }

        private Control FindValueControl(string text)
        {
            if (string.IsNullOrEmpty(text)) return null;
            List<Control> all = ScopeControls().Where(ControlWalk.HasValue).ToList();
            return all.FirstOrDefault(c => c.ID == text)
                ?? all.FirstOrDefault(c => c.ClientID == text)
                ?? all.FirstOrDefault(c => c.ClientID.EndsWith(text, StringComparison.Ordinal))
                ?? all.FirstOrDefault(c => c.ClientID.Contains(text));
        }

        /// <summary>Decorated name (ClientID) of a control; null when there is none.</summary>
        public string GetDecoratedName(string id)
        {
            Control c = FindControl(id);
            return c == null ? null : c.ClientID;
        }

        /// <summary>Text shown beside the control (span class "wx-msg").</summary>
        public Result SetValidationMessage(string controlName, string message)
        {
            Welririx.UI.Web.Controls.Page p = Page;
            if (p == null) return Result.Success;
            Control c = FindControl(controlName);
            p.SetMessage(c != null ? c.ClientID : (controlName ?? ""), message);
            return Result.Success;
        }

        /// <summary>Required EditBoxes and DropDownBoxes with no value get the RequiredField message.</summary>
        public bool ValidatePageControls()
        {
            bool ok = true;
            string msg = null;
            foreach (Control c in ScopeControls())
            {
                bool empty = false;
                EditBox eb = c as EditBox;
                DropDownBox dd = c as DropDownBox;
                if (eb != null && eb.Required && eb.Visible) empty = (eb.Text ?? "").Trim().Length == 0;
                else if (dd != null && dd.Required && dd.Visible)
                {
                    string v = dd.SelectedValue ?? "";
                    empty = v.Trim().Length == 0 || v == "Blank";
                }
                if (empty)
                {
                    if (msg == null) msg = LoadLocalString("RequiredField");
                    SetValidationMessage(c.ClientID, msg);
                    ok = false;
                }
            }
            return ok;
        }

        /// <summary>Sum of Validate() of every child applet shown on this page.</summary>
        public Result ValidateChildApplets()
        {
            Result r = Result.Success;
            foreach (VisualDelegate vd in m_Children)
            {
                VisualApplet child = AppletStore.Get(vd.AppletID);
                if (child != null && child.IsOnCurrentPage) r += child.Validate();
            }
            return r;
        }

        public virtual Result Validate() { return Result.Success; }
        #endregion

        #region Strings
        public string LoadLocalString(string key, params string[] args)
        {
            string text = "";
            Result r = ServerApplication.Strings.LoadLocalString(ref text, key, (args ?? new string[0]).Cast<object>().ToArray());
            return string.IsNullOrEmpty(text) ? key : text;
        }

        public Result LoadLocalString(ref string text, string key, params string[] args)
        {
            return ServerApplication.Strings.LoadLocalString(ref text, key, (args ?? new string[0]).Cast<object>().ToArray());
        }
        #endregion

        #region Dialogs and messages
        public Result OpenMessageBox(string message)
        {
            Welririx.UI.Web.Controls.Page p = Page;
            if (p == null) return Result.Success;
            return p.AddCommand(new CmdShowMessageBox(message, CmdShowMessageBox.MessageBoxButton.OK, null));
        }

        /// <summary>A message box whose buttons post their text ("Yes"/"No", or "OK") to handler.</summary>
        public Result OpenMessageBox(string message, EventDelegate handler, CmdShowMessageBox.MessageBoxButton buttons)
        {
            Welririx.UI.Web.Controls.Page p = Page;
            if (p == null) return Result.Success;
            string name = null, source = null;
            if (handler != null)
            {
                name = handler.Method.Name;
                VisualApplet target = handler.Target as VisualApplet ?? this;
                source = target.ContainerClientID;
            }
            return p.AddCommand(new CmdShowMessageBox(message, buttons, name) { SourceID = source });
        }

        /// <summary>Decorated name of the container hosting this applet (routes posts to it).</summary>
        internal string ContainerClientID
        {
            get
            {
                UserControlContainer u = m_Root as UserControlContainer;
                return u != null && IsOnCurrentPage ? u.ClientID : null;
            }
        }

        /// <summary>Shows url?applet=&lt;this instance&gt; in an in-page dialog.</summary>
        public Result OpenModalWindow(string url, int width, int height, string title)
        {
            Welririx.UI.Web.Controls.Page p = Page;
            if (p == null) return Result.Error("No page");
            string u = p.ResolveUrl(url);
            u += (u.Contains("?") ? "&" : "?") + "applet=" + Uri.EscapeDataString(InstanceId);
            return p.AddCommand(new CmdOpenDialog(u, width, height, title));
        }

        public Result CloseModalView(bool refresh)
        {
            Welririx.UI.Web.Controls.Page p = Page;
            return p == null ? Result.Success : p.AddCommand(new CmdCloseDialog(null, null));
        }

        /// <summary>Closes the dialog and runs handler (no arguments) on the page that opened it.</summary>
        public Result CloseModalView(string handler)
        {
            Welririx.UI.Web.Controls.Page p = Page;
            return p == null ? Result.Success : p.AddCommand(new CmdCloseDialog(handler, null));
        }

        public Result CloseView() { return CloseModalView(false); }

        /// <summary>Creates the child applet, calls the InitView overload that fits args, and
        /// shows its view in a dialog (AppletDialog.axd). A pick calls callback with its GridState.</summary>
        public Result CallChildApplet(string moniker, EventDelegate callback, params object[] args)
        {
            Result r = Result.Success;
            Welririx.UI.Web.Controls.Page p = Page;
            if (p == null) return Result.Error("No page");
            string childId = InstanceId + "-" + moniker + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            VisualApplet child;
            r = AppletStore.Create(moniker, out child);
            if (!r.IsSuccess) return r;
            child.Setup(childId, moniker, PagePath, InstanceId, true);
            child.Attach(p, null);
            AppletStore.Put(child);
            r += child.SetDefaultValues();
            if (r.IsSuccess) r += child.InvokeInitView(args ?? new object[0]);
            if (r.IsSuccess)
            {
                SaveStateValue(StatePrefix + "pending:" + childId, new PendingCall(callback, VContext.SourceID));
                r += p.AddCommand(new CmdOpenDialog(p.ResolveUrl("~/AppletDialog.axd") + "?applet=" + Uri.EscapeDataString(childId), 640, 420, "Lookup"));
            }
            return r;
        }

        /// <summary>Calls the public InitView whose parameters fit the arguments.</summary>
        internal Result InvokeInitView(object[] args)
        {
            MethodInfo[] ms = GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.Name == "InitView" && m.ReturnType == typeof(Result) && m.GetParameters().Length == args.Length).ToArray();
            MethodInfo best = ms.FirstOrDefault(m => Fits(m, args, true)) ?? ms.FirstOrDefault(m => Fits(m, args, false));
            if (best == null)
                return args.Length == 0 ? InitView() : Result.Error("No InitView fits " + args.Length + " arguments in " + GetType().FullName);
            return (Result)Invoke(best, ConvertArgs(best, args));
        }

        private static bool Fits(MethodInfo m, object[] args, bool exact)
        {
            ParameterInfo[] ps = m.GetParameters();
            for (int i = 0; i < ps.Length; i++)
            {
                Type t = ps[i].ParameterType;
                object a = args[i];
                if (a == null) { if (t.IsValueType) return false; continue; }
                if (t.IsInstanceOfType(a)) continue;
                if (exact) return false;
                if (!(t.IsPrimitive || t == typeof(string) || t == typeof(DateTime))) return false;
            }
            return true;
        }

        private static object[] ConvertArgs(MethodInfo m, object[] args)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] res = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                Type t = ps[i].ParameterType;
                object a = i < args.Length ? args[i] : null;
                res[i] = (a == null || t.IsInstanceOfType(a)) ? a : Converter.ConvertTo(a, t);
            }
            return res;
        }

        private object Invoke(MethodInfo m, object[] args)
        {
            try { return m.Invoke(this, args); }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>The applet whose view is the current page (or null).</summary>
        public static Result GetAppletInstance(out VisualApplet applet, VisualContext context)
        {
            applet = context == null ? null : AppletStore.Get(context.InstanceId);
            if (applet == null) return Result.Error("Applet instance not found: " + (context == null ? "" : context.InstanceId));
            if (applet.VContext == null || applet.VContext.Page == null)
                applet.Attach(context.Page, applet.m_Root);
            return Result.Success;
        }

        /// <summary>Runs the public handler method (returning Result) with the given arguments.
        /// A method taking one object[] gets the arguments as that array.</summary>
        public Result Execute(string handler, params object[] args)
        {
            if (string.IsNullOrEmpty(handler)) return Result.Success;
            args = args ?? new object[0];
            MethodInfo[] ms = GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.Name == handler && m.ReturnType == typeof(Result)).ToArray();
            if (ms.Length == 0) return Result.Error("No handler " + handler + " in " + GetType().FullName);
            MethodInfo pm = ms.FirstOrDefault(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(object[]));
            MethodInfo exact = ms.FirstOrDefault(m => m != pm && m.GetParameters().Length == args.Length && Fits(m, args, true))
                ?? ms.FirstOrDefault(m => m != pm && m.GetParameters().Length == args.Length && Fits(m, args, false));
            if (exact != null) return (Result)Invoke(exact, ConvertArgs(exact, args));
            if (pm != null) return (Result)Invoke(pm, new object[] { args });
            MethodInfo none = ms.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (none != null) return (Result)Invoke(none, new object[0]);
            MethodInfo any = ms.OrderBy(m => m.GetParameters().Length).First();
            return (Result)Invoke(any, ConvertArgs(any, args));
        }

        /// <summary>Empties every EditBox and Grid and resets every DropDownBox of the view.</summary>
        public Result DefaultClearRule()
        {
            foreach (Control c in ScopeControls())
            {
                EditBox eb = c as EditBox;
                DropDownBox dd = c as DropDownBox;
                if (eb != null) eb.Text = "";
                else if (dd != null && dd.Items.Count > 0) dd.SelectedIndex = 0;
                else if (c is Grid) ((Grid)c).AddData(null);
            }
            return Result.Success;
        }

        /// <summary>Code lookup (Code, Description) of the part the source box's Bind points at;
        /// the picked code goes into the source box.</summary>
        public Result SystemPopupSearch()
        {
            string source = VContext == null ? null : VContext.SourceID;
            Control c = FindControl(source);
            string bind = c == null ? null : ControlWalk.GetBind(c);
            if (string.IsNullOrEmpty(bind)) return Result.Error("The lookup's source has no Bind");
            string[] segs = bind.Split('.');
            if (segs.Length < 3) return Result.Error("The Bind " + bind + " names no part");
            string table = segs[segs.Length - 2];
            IComponent comp = CompList.GetByID(segs[0]);
            if (comp != null)
            {
                object part = comp.GetProperty(string.Join(".", segs, 1, segs.Length - 2));
                if (part is Component) table = part.GetType().Name;
            }
            return CallChildApplet(typeof(CodeLookupApplet).FullName, new EventDelegate(SystemPopupSearchClosed), table);
        }

        /// <summary>Callback of SystemPopupSearch: the picked code into the source box.</summary>
        public Result SystemPopupSearchClosed(params object[] parameters)
        {
            Result r = Result.Success;
            GridState gds = parameters != null && parameters.Length > 0 ? parameters[0] as GridState : null;
            if (gds != null && gds.SelectedRows.Count > 0)
                r += SetControlValueContaining(VContext.SourceID, Converter.CastToString(gds.SelectedRows[0].Cells[0].Value));
            return r;
        }

        /// <summary>Writes a value into the component property a Bind path names.</summary>
        internal Result BindToComponent(string bind, object value)
        {
            int dot = bind.IndexOf('.');
            if (dot <= 0) return Result.Success;
            IComponent comp = CompList.GetByID(bind.Substring(0, dot));
            if (comp == null) return Result.Success;
            return comp.SetProperty(bind.Substring(dot + 1), value);
        }

        /// <summary>Reads the component property a Bind path names; false when there is no component.</summary>
        internal bool BindFromComponent(string bind, out object value)
        {
            value = null;
            int dot = bind.IndexOf('.');
            if (dot <= 0) return false;
            IComponent comp = CompList.GetByID(bind.Substring(0, dot));
            if (comp == null) return false;
            value = comp.GetProperty(bind.Substring(dot + 1));
            return true;
        }
        #endregion
    }

    /// <summary>A lookup call waiting for its dialog to close.</summary>
    internal class PendingCall
    {
        public EventDelegate Callback { get; private set; }
        public string SourceID { get; private set; }
        public PendingCall(EventDelegate callback, string sourceId) { Callback = callback; SourceID = sourceId; }
    }

    /// <summary>An applet shown inside another applet's view.</summary>
    public abstract class ContainedVisualApplet : VisualApplet { }

    /// <summary>The platform's code lookup: Code and Description of one reference-data table.</summary>
    public class CodeLookupApplet : Welririx.Search.SearchApplet
    {
        private const string m_STATE_Table = "CodeLookupTable";

        protected override string SearchFamily { get { return "Core"; } }
        protected override string[] SearchColumns
        {
            get
            {
                string t = Converter.CastToString(GetStateValue(m_STATE_Table));
                return new[] { t + ".Code", t + ".Description" };
            }
        }

        public override Result InitView(object table)
        {
            SaveStateValue(m_STATE_Table, Converter.CastToString(table));
            return InitView(true, true, null);
        }
    }
}

namespace Welririx.Search
{
    using Welririx.UI.Web;

    /// <summary>An applet whose view declares a search (SearchField controls) and a result grid.</summary>
    public abstract class SearchApplet : VisualApplet
    {
        private const string m_STATE_Initial = VisualApplet.StatePrefix + "search:initial";

        /// <summary>Family of the search when the view's Grid declares none.</summary>
        protected virtual string SearchFamily { get { return null; } }
        /// <summary>Columns (common IDs) of the search when the view's Grid declares none.</summary>
        protected virtual string[] SearchColumns { get { return null; } }

        internal string DefaultSearchFamily { get { return SearchFamily; } }
        internal string[] DefaultSearchColumns { get { return SearchColumns ?? new string[0]; } }

        /// <summary>Sets the view (null: the dialog builds a default one) and whether the first
        /// showing runs the search.</summary>
        public Result InitView(bool clear, bool initialSearch, string url)
        {
            SaveStateValue(m_STATE_Initial, initialSearch);
            if (clear)
            {
                foreach (IComponent c in CompList) c.Clear();
            }
            return SetViewPage(url, true);
        }

        protected override Result InitialLoad()
        {
            Result r = base.InitialLoad();
            if (r.IsSuccess && (GetStateValue(m_STATE_Initial) as bool? ?? false))
                r += PerformSearch(new DBOperativeCollection(), false);
            return r;
        }

        /// <summary>Empties the search boxes, the asset type choice and the result grid.</summary>
        public virtual Result ClearForm()
        {
            foreach (Control c in ScopeControls())
            {
                EditBox eb = c as EditBox;
                AssetControl ac = c as AssetControl;
                if (eb != null) eb.Text = "";
                if (ac != null) ac.AssetTypeValue = 0;
                if (c is Grid) ((Grid)c).AddData(null);
            }
            return Result.Success;
        }

        /// <summary>Handler of the Search button.</summary>
        public Result OnSearch()
        {
            return PerformSearch(new DBOperativeCollection(), false);
        }

        /// <summary>Runs the search the view's Grid declares and fills that Grid: the wheres plus
        /// (unless substitute) one EqualTo per control with a SearchField and a value.</summary>
        protected virtual Result PerformSearch(DBOperativeCollection wheres, bool substitute)
        {
            Result r = Result.Success;
            List<Control> scope = ScopeControls().ToList();
            Grid grid = scope.OfType<Grid>().FirstOrDefault();
            string family = grid != null && !string.IsNullOrEmpty(grid.SearchFamily) ? grid.SearchFamily : SearchFamily;
            string[] cols = grid != null && !string.IsNullOrEmpty(grid.SearchColumns)
                ? grid.SearchColumns.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToArray()
                : DefaultSearchColumns;
            if (cols.Length == 0) return Result.Error("The search declares no columns");

            DBOperativeCollection select = new DBOperativeCollection();
            foreach (string col in cols) select.Add(new IDOperativeByCommonID(family, col));
            DBOperativeCollection where = new DBOperativeCollection();
            if (wheres != null) where.AddRange(wheres);
            if (!substitute)
            {
                foreach (Control c in scope)
                {
                    string field = null;
                    object value = null;
                    EditBox eb = c as EditBox;
                    AssetControl ac = c as AssetControl;
                    if (eb != null && !string.IsNullOrEmpty(eb.SearchField) && (eb.Text ?? "").Trim().Length > 0)
                    {
                        field = eb.SearchField; value = eb.Text.Trim();
                    }
                    else if (ac != null && !string.IsNullOrEmpty(ac.SearchField) && ac.AssetTypeValue > 0)
                    {
                        field = ac.SearchField; value = ac.AssetTypeValue;
                    }
                    if (field != null)
                        where.Add(new IDOperativeByCommonID(family, field, ComparisonOperator.EqualTo, value));
                }
            }

            CDBSchema schema = null;
            SchemaLoader loader = ServerApplication.GetSchemaLoader(CurrentUser.GetProvider());
            // The schema starts at the columns' table; the data source joins the paths they name.
            r = loader.GenerateSchemaByCommonID(family, cols[0].Split('.')[0], ref schema);
            DataSetPager ds = null;
            if (r.IsSuccess)
            {
                DataSource source = new DataSource();
                r += source.Init(schema, CurrentUser.GetProvider());
                if (r.IsSuccess) r += source.Select_AsSingleTable(select, where, null, ref ds);
            }
            if (r.IsSuccess && ds != null && ds.Tables.Count > 0)
            {
                if (grid != null) r += grid.AddData(ds.Tables[0]);
            }
            return r;
        }
    }
}
