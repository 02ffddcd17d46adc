// Stand-in for the platform's page runtime on ASP.NET Web Forms: the session store of applet
// instances, the page that creates or restores its applet and dispatches posted events, and the
// dialog host page (AppletDialog.axd) that shows child applets' views.
//
// Client protocol (hidden fields of every wx page's form):
//   __APPLET    instance id of the page's applet (a POST restores it from the session)
//   __WXHANDLER handler to run (a public method returning Result)
//   __WXSOURCE  decorated name (ClientID) of the control raising the event
//   __WXARGS    arguments, separated by '|' (empty: none)
//   __WXDELETED grid row key to put in the source grid's GridState.DeletedKeys
//   __WXCHILD   id of a child applet whose lookup dialog closed with a pick
// Inputs post under their decorated names. wxPost(handler, source, args, deleted, child) submits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Core.Security;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Messages;

namespace Welririx.UI.Web
{
    /// <summary>Applet instances and the user, kept in the (InProc) session.</summary>
    internal static class AppletStore
    {
        private const string m_Prefix = "wx.applet.";
        private static readonly Dictionary<string, Type> m_Types = new Dictionary<string, Type>();

        private static HttpSessionState Session
        {
            get { return HttpContext.Current == null ? null : HttpContext.Current.Session; }
        }

        public static VisualApplet Get(string id)
        {
            if (string.IsNullOrEmpty(id) || Session == null) return null;
            return Session[m_Prefix + id] as VisualApplet;
        }

        public static void Put(VisualApplet applet)
        {
            if (Session != null) Session[m_Prefix + applet.VContext.InstanceId] = applet;
        }

        /// <summary>Lets an instance go, after its CleanUpStateSettings.</summary>
        public static void Remove(string id)
        {
            VisualApplet applet = Get(id);
            if (applet != null) applet.CallCleanUpStateSettings();
            if (Session != null && id != null) Session.Remove(m_Prefix + id);
        }

        /// <summary>One user per session.</summary>
        public static ApplicationUser CurrentUser
        {
            get
            {
                HttpSessionState s = Session;
                if (s == null) return new ApplicationUser();
                ApplicationUser u = s["wx.user"] as ApplicationUser;
                if (u == null) { u = new ApplicationUser(); s["wx.user"] = u; }
                return u;
            }
        }

        /// <summary>Creates an applet from its moniker (the full type name).</summary>
        public static Result Create(string moniker, out VisualApplet applet)
        {
            applet = null;
            Type t;
            lock (m_Types)
            {
                if (!m_Types.TryGetValue(moniker ?? "", out t))
                {
                    t = AppDomain.CurrentDomain.GetAssemblies()
                        .Select(a => a.GetType(moniker, false))
                        .FirstOrDefault(x => x != null);
                    if (t != null) m_Types[moniker] = t;
                }
            }
            if (t == null || !typeof(VisualApplet).IsAssignableFrom(t) || t.IsAbstract)
                return Result.Error("Unknown applet " + moniker);
            applet = (VisualApplet)Activator.CreateInstance(t);
            return Result.Success;
        }

        public static string NewId() { return "A" + Guid.NewGuid().ToString("N").Substring(0, 16); }
    }

    /// <summary>Walks of the control tree.</summary>
    internal static class ControlWalk
    {
        public static IEnumerable<Control> All(Control root)
        {
            if (root == null) yield break;
            foreach (Control c in root.Controls.Cast<Control>().ToList())
            {
                yield return c;
                foreach (Control d in All(c)) yield return d;
            }
        }

        /// <summary>Descendants of root, not entering containers that host a child applet.</summary>
        public static IEnumerable<Control> Scope(Control root)
        {
            if (root == null) yield break;
            foreach (Control c in root.Controls.Cast<Control>().ToList())
            {
                yield return c;
                UserControlContainer u = c as UserControlContainer;
                if (u != null && u.Applet != null) continue;
                foreach (Control d in Scope(c)) yield return d;
            }
        }

        public static bool IsUnder(Control c, Control ancestor)
        {
            for (Control x = c.Parent; x != null; x = x.Parent) if (x == ancestor) return true;
            return false;
        }

        public static bool HasValue(Control c)
        {
            return c is EditBox || c is DropDownBox || c is Grid || c is AssetControl || c is System.Web.UI.WebControls.Label;
        }

        public static object GetValue(Control c)
        {
            if (c is EditBox) return ((EditBox)c).Text ?? "";
            if (c is DropDownBox) return ((DropDownBox)c).SelectedValue;
            if (c is Grid) return ((Grid)c).State;
            if (c is AssetControl) return ((AssetControl)c).AssetTypeValue;
            if (c is System.Web.UI.WebControls.Label) return ((System.Web.UI.WebControls.Label)c).Text;
            return null;
        }

        public static void SetValue(Control c, object value)
        {
            if (c is EditBox) ((EditBox)c).Text = Html.Format(value);
            else if (c is DropDownBox) ((DropDownBox)c).SelectValue(Converter.CastToString(value));
            else if (c is Grid && value is Welririx.Core.Data.Paging.DataTablePager) ((Grid)c).AddData((Welririx.Core.Data.Paging.DataTablePager)value);
            else if (c is AssetControl) ((AssetControl)c).AssetTypeValue = Converter.CastToInt(value);
            else if (c is System.Web.UI.WebControls.Label) ((System.Web.UI.WebControls.Label)c).Text = Html.Format(value);
        }

        public static string GetBind(Control c)
        {
            if (c is EditBox) return ((EditBox)c).Bind;
            if (c is DropDownBox) return ((DropDownBox)c).Bind;
            return null;
        }
    }

    /// <summary>Which applet a control belongs to.</summary>
    internal static class PageOwner
    {
        public static VisualApplet Of(Control c)
        {
            for (Control x = c; x != null; x = x.Parent)
            {
                UserControlContainer u = x as UserControlContainer;
                if (u != null && u.Applet != null) return u.Applet;
            }
            Welririx.UI.Web.Controls.Page p = c.Page as Welririx.UI.Web.Controls.Page;
            return p == null ? null : p.Applet;
        }
    }
}

namespace Welririx.UI.Web.Controls
{
    /// <summary>
    /// Runs the page's applet. Init: create (first GET: SetDefaultValues, InitView, InitialLoad) or
    /// restore it (GET ?applet=id: RetrieveStateSettings, InitialLoad; POST: RetrieveStateSettings)
    /// and re-create dynamic content. LoadComplete: read posted values, carry Binds into components,
    /// run the posted event, apply the queued commands. PreRender: components back into bound
    /// controls, SaveStateSettings, and the script, dialog and message box markup.
    /// </summary>
    public partial class Page : System.Web.UI.Page, IRequiresSessionState
    {
        private readonly List<Command> m_Commands = new List<Command>();
        private readonly Dictionary<string, string> m_Messages = new Dictionary<string, string>();
        private readonly List<VisualApplet> m_Applets = new List<VisualApplet>();
        private bool m_IsPost;

        /// <summary>The applet whose view this page is.</summary>
        public VisualApplet Applet { get; internal set; }

        public Page()
        {
            EnableEventValidation = false;
            EnableViewState = false;
        }

        public Result AddCommand(Command command)
        {
            if (command != null) m_Commands.Add(command);
            return Result.Success;
        }

        internal void SetMessage(string clientId, string message) { m_Messages[clientId ?? ""] = message; }
        internal string GetMessage(string clientId)
        {
            string m;
            return m_Messages.TryGetValue(clientId ?? "", out m) ? m : null;
        }

        /// <summary>The control the applet's view starts at (the page itself here).</summary>
        protected virtual Control ViewRoot { get { return this; } }

        /// <summary>Builds the view of a restored applet before dynamic content is re-created.</summary>
        protected virtual void BuildView(VisualApplet applet) { }

        /// <summary>Whether a page without a stored instance may create one from AppletMoniker.</summary>
        protected virtual bool CanCreateApplet { get { return !string.IsNullOrEmpty(AppletMoniker); } }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Result r = Result.Success;
            m_IsPost = Request.HttpMethod == "POST" && !string.IsNullOrEmpty(Request.Form["__APPLET"]);
            string id = m_IsPost ? Request.Form["__APPLET"] : Request.QueryString["applet"];
            VisualApplet applet = AppletStore.Get(id);
            bool isNew = false;
            if (applet == null)
            {
                if (!CanCreateApplet) return;
                r = AppletStore.Create(AppletMoniker, out applet);
                if (!r.IsSuccess) throw new InvalidOperationException(r.Message);
                string dir = VirtualPathUtility.GetDirectory(Request.AppRelativeCurrentExecutionFilePath) ?? "~/";
                applet.Setup(AppletStore.NewId(), AppletMoniker, dir.TrimEnd('/'), null, false);
                AppletStore.Put(applet);
                isNew = true;
                m_IsPost = false;
            }
            Applet = applet;
            m_Applets.Add(applet);
            applet.Attach(this, null);
            BuildView(applet);
            applet.Attach(this, ViewRoot);

            if (isNew)
            {
                r += applet.CallSetDefaultValues();
                r += applet.InitView();
            }
            else
            {
                r += applet.CallRetrieveStateSettings();
            }
            PrepareTree(ViewRoot, applet);
            ApplyPersisted(ViewRoot);
            if (!m_IsPost)
            {
                FillControlValues();
                r += applet.CallInitialLoad();
            }
            ShowError(r);
        }

        /// <summary>Re-creates dynamic content under root: tab contents from state and the child
        /// applets of UserControlContainers with their views.</summary>
        internal void PrepareTree(Control root, VisualApplet owner)
        {
            foreach (Control c in root.Controls.Cast<Control>().ToList())
            {
                TabPane pane = c as TabPane;
                UserControlContainer ucc = c as UserControlContainer;
                if (pane != null)
                {
                    foreach (TabPage tp in pane.TabPages.ToList())
                    {
                        string url = owner.GetStateValue(tp.StateKey) as string;
                        if (url != null && tp.Content == null) tp.LoadContentCore(url);
                    }
                }
                else if (ucc != null && !string.IsNullOrEmpty(ucc.Moniker))
                {
                    if (ucc.Applet == null) AttachChild(ucc, owner);
                    continue;
                }
                PrepareTree(c, owner);
            }
        }

        /// <summary>Creates (once per parent and container) or restores the container's child
        /// applet and loads its view into the container.</summary>
        private void AttachChild(UserControlContainer ucc, VisualApplet owner)
        {
            string id = owner.VContext.InstanceId + "-" + ucc.Moniker + "-" + ucc.ClientID;
            VisualApplet child = AppletStore.Get(id);
            bool isNew = child == null;
            Result r = Result.Success;
            if (isNew)
            {
                r = AppletStore.Create(ucc.Moniker, out child);
                if (!r.IsSuccess) { ShowError(r); return; }
                child.Setup(id, ucc.Moniker, owner.PagePath, owner.VContext.InstanceId, false);
                child.ContainerBind = ucc.Bind;
                AppletStore.Put(child);
                owner.AddChild(id, ucc.Moniker);
            }
            child.ContainerBind = ucc.Bind;
            ucc.Applet = child;
            child.Attach(this, ucc);
            if (!m_Applets.Contains(child)) m_Applets.Add(child);
            if (isNew)
            {
                r += child.CallSetDefaultValues();
                r += child.InitView();
            }
            else
            {
                r += child.CallRetrieveStateSettings();
            }
            if (!string.IsNullOrEmpty(child.ViewUrl))
            {
                Control view = LoadControl(child.ViewUrl);
                view.ID = ucc.ID + "_v";
                ucc.Controls.Add(view);
                PrepareTree(view, child);
                ApplyPersisted(view);
            }
            if (isNew || !m_IsPost) r += child.CallInitialLoad();
            ShowError(r);
        }

        private string StateKeyOf(string kind, Control c) { return VisualApplet.StatePrefix + kind + ":" + c.ClientID; }

        /// <summary>Puts back what earlier requests set on the controls under root: Required,
        /// dropdown items and choice.</summary>
        internal void ApplyPersisted(Control root)
        {
            if (root == null) return;
            foreach (Control c in ControlWalk.All(root))
            {
                VisualApplet a = PageOwner.Of(c);
                if (a == null) continue;
                EditBox eb = c as EditBox;
                DropDownBox dd = c as DropDownBox;
                if (eb != null)
                {
                    object req = a.GetStateValue(StateKeyOf("req", c));
                    if (req is bool) eb.Required = (bool)req;
                }
                else if (dd != null)
                {
                    object req = a.GetStateValue(StateKeyOf("req", c));
                    if (req is bool) dd.Required = (bool)req;
                    DropDownState s = a.GetStateValue(StateKeyOf("ddl", c)) as DropDownState;
                    if (s != null)
                    {
                        foreach (DropDownItem i in s.Items) dd.AddItem(i);
                        dd.SelectedIndex = s.SelectedIndex;
                    }
                }
            }
        }

        /// <summary>Saves what ApplyPersisted puts back.</summary>
        private void SavePersisted()
        {
            foreach (Control c in ControlWalk.All(this))
            {
                VisualApplet a = PageOwner.Of(c);
                if (a == null) continue;
                EditBox eb = c as EditBox;
                DropDownBox dd = c as DropDownBox;
                TabPage tp = c as TabPage;
                if (eb != null) a.SaveStateValue(StateKeyOf("req", c), eb.Required);
                else if (dd != null)
                {
                    a.SaveStateValue(StateKeyOf("req", c), dd.Required);
                    a.SaveStateValue(StateKeyOf("ddl", c), new DropDownState(dd.Items.ToList(), dd.SelectedIndex));
                }
                else if (tp != null) tp.RecordRemoved(a);
            }
        }

        /// <summary>Fills each applet's VContext.ControlValues from its view's controls.</summary>
        private void FillControlValues()
        {
            foreach (VisualApplet a in m_Applets)
            {
                a.VContext.ControlValues.Clear();
                foreach (Control c in a.ScopeControls())
                    if (ControlWalk.HasValue(c) && !(c is System.Web.UI.WebControls.Label) && c.ID != null)
                        a.VContext.ControlValues[c.ClientID] = ControlWalk.GetValue(c);
            }
        }

        protected override void OnLoadComplete(EventArgs e)
        {
            base.OnLoadComplete(e);
            if (Applet == null || !m_IsPost) return;
            ShowError(ProcessPost());
        }

        private Result ProcessPost()
        {
            Result r = Result.Success;
            // Posted values into the controls (inputs post under their decorated names).
            foreach (VisualApplet a in m_Applets.ToList())
            {
                foreach (Control c in a.ScopeControls())
                {
                    string v = Request.Form[c.ClientID];
                    if (v == null) continue;
                    if (c is EditBox) ((EditBox)c).Text = v;
                    else if (c is DropDownBox) ((DropDownBox)c).SelectValue(v);
                }
            }
            FillControlValues();
            // Binds into the components.
            foreach (VisualApplet a in m_Applets.ToList())
            {
                foreach (Control c in a.ScopeControls())
                {
                    string bind = ControlWalk.GetBind(c);
                    if (string.IsNullOrEmpty(bind) || Request.Form[c.ClientID] == null) continue;
                    r += a.BindToComponent(bind, ControlWalk.GetValue(c));
                }
            }

            string handler = Request.Form["__WXHANDLER"] ?? "";
            string source = Request.Form["__WXSOURCE"] ?? "";
            string argText = Request.Form["__WXARGS"] ?? "";
            string deleted = Request.Form["__WXDELETED"] ?? "";
            string childId = Request.Form["__WXCHILD"] ?? "";
            object[] args = argText.Length == 0 ? new object[0] : argText.Split('|').Cast<object>().ToArray();

            Control src = source.Length == 0 ? null : ControlWalk.All(this).FirstOrDefault(c => c.ID != null && c.ClientID == source);
            VisualApplet target = src != null ? PageOwner.Of(src) : Applet;
            if (target == null) target = Applet;
            foreach (VisualApplet a in m_Applets) a.VContext.SourceID = source;

            if (childId.Length > 0)
            {
                r += ReturnFromChild(childId);
            }
            else if (src is TabPane)
            {
                TabPane pane = (TabPane)src;
                string tabId = args.Length > 0 ? Converter.CastToString(args[0]) : "";
                TabPage tp = pane.TabPages.FirstOrDefault(x => x.ID == tabId);
                if (tp != null)
                {
                    pane.SelectedTab = tp.ID;
                    if (tp.Content == null && !string.IsNullOrEmpty(tp.SwapHandler))
                        r += target.Execute(tp.SwapHandler, tp.ID);
                    if (r.IsSuccess && !string.IsNullOrEmpty(pane.SelectHandler))
                        r += target.Execute(pane.SelectHandler, tp.ID);
                }
            }
            else if (src is Grid && deleted.Length > 0)
            {
                GridState gs = ((Grid)src).State;
                gs.DeletedKeys.Clear();
                gs.DeletedKeys.Add(deleted);
                r += target.Execute(handler);
            }
            else if (src is Grid && target.IsLookup && handler.Length == 0)
            {
                GridState gs = ((Grid)src).State;
                if (args.Length > 0 && gs.Select(Converter.CastToString(args[0])))
                {
                    target.SaveStateValue(VisualApplet.StatePrefix + "selected", gs);
                    r += AddCommand(new CmdCloseDialog(null, target.VContext.InstanceId));
                }
            }
            else if (handler.Length > 0)
            {
                r += target.Execute(handler, args);
            }
            ApplyCommands();
            return r;
        }

        /// <summary>A lookup dialog closed with a pick: the caller's callback gets the child's GridState.</summary>
        private Result ReturnFromChild(string childId)
        {
            Result r = Result.Success;
            string key = VisualApplet.StatePrefix + "pending:" + childId;
            VisualApplet caller = m_Applets.FirstOrDefault(a => a.GetStateValue(key) != null);
            VisualApplet child = AppletStore.Get(childId);
            if (caller == null || child == null) return r;
            PendingCall call = (PendingCall)caller.GetStateValue(key);
            caller.ClearStateValue(key);
            caller.VContext.SourceID = call.SourceID;
            GridState gs = child.GetStateValue(VisualApplet.StatePrefix + "selected") as GridState ?? new GridState();
            if (call.Callback != null) r += call.Callback(gs);
            AppletStore.Remove(childId);
            return r;
        }

        /// <summary>Applies the queued attribute commands (the rest are rendered).</summary>
        private void ApplyCommands()
        {
            foreach (CmdSetControlAttribute cmd in m_Commands.OfType<CmdSetControlAttribute>().ToList())
            {
                m_Commands.Remove(cmd);
                if (string.IsNullOrEmpty(cmd.ControlName)) continue;
                Control c = ControlWalk.All(this).FirstOrDefault(x => x.ID != null && x.ClientID == cmd.ControlName)
                    ?? ControlWalk.All(this).FirstOrDefault(x => x.ID == cmd.ControlName);
                if (c == null) continue;
                System.Reflection.PropertyInfo pi = c.GetType().GetProperty(cmd.Attribute);
                if (pi != null && pi.CanWrite)
                    pi.SetValue(c, Converter.ConvertTo(cmd.Value, pi.PropertyType), null);
            }
        }

        private void ShowError(Result r)
        {
            if (r != null && !r.IsSuccess && !string.IsNullOrEmpty(r.Message)
                && !m_Commands.OfType<CmdShowMessageBox>().Any())
                AddCommand(new CmdShowMessageBox(r.Message, CmdShowMessageBox.MessageBoxButton.OK, null));
        }

        protected override void OnPreRender(EventArgs e)
        {
            if (Applet != null)
            {
                ApplyCommands();
                // Components back into the bound controls.
                foreach (VisualApplet a in m_Applets)
                {
                    foreach (Control c in a.ScopeControls())
                    {
                        string bind = ControlWalk.GetBind(c);
                        if (string.IsNullOrEmpty(bind)) continue;
                        object v;
                        if (a.BindFromComponent(bind, out v))
                        {
                            bool empty = v == null || (v is int && (int)v == 0) || (v is double && (double)v == 0) || (v is long && (long)v == 0);
                            if (c is EditBox) ((EditBox)c).Text = empty ? "" : Html.Format(v);
                            else if (c is DropDownBox && !empty) ((DropDownBox)c).SelectValue(Converter.CastToString(v));
                        }
                    }
                }
                SavePersisted();
                foreach (VisualApplet a in m_Applets)
                {
                    a.CallSaveStateSettings(false);
                    AppletStore.Put(a);
                }
                RegisterClientParts();
            }
            base.OnPreRender(e);
        }

        private const string m_Script = @"<style>
.wx-navbar{background:#2b4a6f;color:#fff;padding:6px 10px;font-weight:bold;margin-bottom:6px}
.wx-groupbox{border:1px solid #aab;margin:6px 0;padding:6px}
.wx-tabs{list-style:none;margin:8px 0 0;padding:0;border-bottom:1px solid #889}
.wx-tabs li{display:inline-block;margin-right:2px}
.wx-tabs li a{display:block;padding:4px 10px;border:1px solid #889;border-bottom:0;background:#e8ecf2;text-decoration:none;color:#123}
.wx-tabs li.wx-sel a{background:#fff;font-weight:bold}
.wx-tabpage{border:1px solid #889;border-top:0;padding:8px}
.wx-grid{border-collapse:collapse;margin:6px 0}
.wx-grid th,.wx-grid td{border:1px solid #bbc;padding:2px 6px;font-size:90%}
.wx-grid th{background:#e8ecf2}
.wx-grid caption{text-align:left;font-weight:bold;padding:6px 0 2px}
.wx-grid tr.wx-row{cursor:pointer}
.wx-grid tr.wx-row:hover{background:#fff6d0}
.wx-msg{color:#b00;margin-left:4px;font-size:90%}
.wx-req{color:#b00;margin-left:2px}
.wx-overlay{position:fixed;left:0;top:0;right:0;bottom:0;background:rgba(0,0,0,.3);z-index:90}
.wx-dialog{position:fixed;left:50%;top:40px;transform:translateX(-50%);background:#fff;border:1px solid #557;z-index:91;box-shadow:0 4px 16px rgba(0,0,0,.4)}
.wx-dialog-title{background:#2b4a6f;color:#fff;padding:4px 8px}
.wx-dialog-title a{float:right;color:#fff;text-decoration:none}
.wx-msgbox{position:fixed;left:50%;top:120px;transform:translateX(-50%);background:#fff;border:1px solid #557;padding:12px 16px;z-index:95;min-width:260px;box-shadow:0 4px 16px rgba(0,0,0,.4)}
.wx-msgbox .wx-msgtext{margin-bottom:10px;white-space:pre-wrap}
</style>
<script type=""text/javascript"">
function wxPost(h,s,a,d,c){var f=document.forms[0],e=f.elements;
e['__WXHANDLER'].value=h||'';e['__WXSOURCE'].value=s||'';e['__WXARGS'].value=(a==null?'':a);
e['__WXDELETED'].value=d||'';e['__WXCHILD'].value=c||'';f.submit();}
function wxCloseDialog(){var ids=['wxDialog','wxOverlay'];for(var i=0;i<ids.length;i++){var d=document.getElementById(ids[i]);if(d)d.parentNode.removeChild(d);}}
function wxChildReturn(id){wxDialogDone('',id);}
function wxDialogDone(h,c){setTimeout(function(){wxCloseDialog();if(c)wxPost('','','','',c);else if(h)wxPost(h,'','');},0);}
function wxCloseMsg(){var d=document.getElementById('wxMsgBox');if(d)d.parentNode.removeChild(d);}
</script>";

        /// <summary>Hidden fields, script, and the dialog, close and message box markup.</summary>
        private void RegisterClientParts()
        {
            ClientScript.RegisterHiddenField("__APPLET", Applet.VContext.InstanceId);
            foreach (string f in new[] { "__WXHANDLER", "__WXSOURCE", "__WXARGS", "__WXDELETED", "__WXCHILD" })
                ClientScript.RegisterHiddenField(f, "");
            ClientScript.RegisterClientScriptBlock(typeof(Page), "wx", m_Script, false);

            StringBuilder html = new StringBuilder();
            StringBuilder script = new StringBuilder();
            foreach (Command cmd in m_Commands)
            {
                CmdOpenDialog open = cmd as CmdOpenDialog;
                CmdCloseDialog close = cmd as CmdCloseDialog;
                CmdShowMessageBox box = cmd as CmdShowMessageBox;
                if (open != null)
                {
                    html.Append("<div id=\"wxOverlay\" class=\"wx-overlay\"></div><div id=\"wxDialog\" class=\"wx-dialog\" style=\"width:")
                        .Append(open.Width.ToString(CultureInfo.InvariantCulture)).Append("px\"><div class=\"wx-dialog-title\"><span>")
                        .Append(Html.E(open.Title)).Append("</span><a href=\"#\" onclick=\"wxCloseDialog();return false;\">&#215;</a></div>")
                        .Append("<iframe id=\"wxDialogFrame\" name=\"wxDialogFrame\" src=\"").Append(Html.E(open.Url))
                        .Append("\" style=\"width:100%;border:0;height:").Append(open.Height.ToString(CultureInfo.InvariantCulture)).Append("px\"></iframe></div>");
                }
                else if (close != null)
                {
                    script.Append("if(window.parent&&window.parent!==window){window.parent.wxDialogDone(")
                        .Append(Html.J(close.Handler)).Append(",").Append(Html.J(close.ChildID)).Append(");}\n");
                }
                else if (box != null)
                {
                    html.Append("<div id=\"wxMsgBox\" class=\"wx-msgbox\"><div class=\"wx-msgtext\">").Append(Html.E(box.Message)).Append("</div>");
                    if (box.Buttons == CmdShowMessageBox.MessageBoxButton.YesNo && !string.IsNullOrEmpty(box.Handler))
                    {
                        foreach (string b in new[] { "Yes", "No" })
                            html.Append("<input type=\"button\" class=\"wx-button\" id=\"wxMsg").Append(b).Append("\" value=\"").Append(b)
                                .Append("\" onclick=\"").Append(Html.E(Html.Post(box.Handler, box.SourceID ?? "", b))).Append("\" /> ");
                    }
                    else
                        html.Append("<input type=\"button\" class=\"wx-button\" id=\"wxMsgOK\" value=\"OK\" onclick=\"")
                            .Append(Html.E(string.IsNullOrEmpty(box.Handler) ? "wxCloseMsg();return false;" : Html.Post(box.Handler, box.SourceID ?? "", "OK")))
                            .Append("\" />");
                    html.Append("</div>");
                }
            }
            // Messages for names that match no control.
            foreach (KeyValuePair<string, string> m in m_Messages)
            {
                if (ControlWalk.All(this).Any(c => c.ID != null && c.ClientID == m.Key)) continue;
                html.Append("<div class=\"wx-msg\">").Append(Html.E(m.Value)).Append("</div>");
            }
            if (html.Length > 0)
            {
                Control host = (Control)Form ?? this;
                host.Controls.Add(new LiteralControl(html.ToString()));
            }
            if (script.Length > 0)
                ClientScript.RegisterStartupScript(typeof(Page), "wxclose", script.ToString(), true);
        }
    }

    /// <summary>Items and choice of a DropDownBox kept between requests.</summary>
    internal class DropDownState
    {
        public List<DropDownItem> Items { get; private set; }
        public int SelectedIndex { get; private set; }
        public DropDownState(List<DropDownItem> items, int selectedIndex) { Items = items; SelectedIndex = selectedIndex; }
    }

    /// <summary>
    /// Dialog host for child applets (AppletDialog.axd?applet=&lt;childId&gt;, registered as an
    /// HTTP handler). Shows the child's view (SetViewPage url) or, for a search applet without one,
    /// a default view: one search EditBox per search column, a Search button and a Grid.
    /// </summary>
    public class AppletDialogPage : Page
    {
        private HtmlForm m_Form;
        private System.Web.UI.WebControls.PlaceHolder m_Holder;

        protected override Control ViewRoot { get { return m_Holder; } }
        protected override bool CanCreateApplet { get { return false; } }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            Controls.Add(new LiteralControl("<!DOCTYPE html>\n<html><head><title>Lookup</title></head><body style=\"font-family:sans-serif;font-size:13px;margin:6px\">"));
            m_Form = new HtmlForm { ID = "wxDialogForm" };
            Controls.Add(m_Form);
            m_Holder = new System.Web.UI.WebControls.PlaceHolder { ID = "wxView" };
            m_Form.Controls.Add(m_Holder);
            Controls.Add(new LiteralControl("</body></html>"));
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (Applet == null)
                m_Holder.Controls.Add(new LiteralControl("<p>The lookup has expired. Close this window and open it again.</p>"));
        }

        protected override void BuildView(VisualApplet applet)
        {
            if (!string.IsNullOrEmpty(applet.ViewUrl))
            {
                Control view = LoadControl(applet.ViewUrl);
                view.ID = "v";
                m_Holder.Controls.Add(view);
                return;
            }
            Welririx.Search.SearchApplet search = applet as Welririx.Search.SearchApplet;
            if (search == null) return;
            string[] cols = search.DefaultSearchColumns;
            GroupBox gb = new GroupBox { ID = "gbSearch", Text = "Search" };
            m_Holder.Controls.Add(gb);
            foreach (string col in cols)
            {
                string name = col.Substring(col.LastIndexOf('.') + 1);
                gb.Controls.Add(new LiteralControl("<label>" + Html.E(name) + " "));
                gb.Controls.Add(new EditBox { ID = "SearchEdit_" + name, SearchField = col });
                gb.Controls.Add(new LiteralControl("</label> "));
            }
            gb.Controls.Add(new Button { ID = "btnSearch", Text = "Search", Handler = "OnSearch" });
            m_Holder.Controls.Add(new Grid { ID = "gdSearch", SearchFamily = search.DefaultSearchFamily, SearchColumns = string.Join(",", cols) });
        }
    }
}
