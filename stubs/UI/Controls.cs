// Stand-in for the platform's web controls, on ASP.NET Web Forms. Each input posts under its
// decorated name (ClientID); the page (Page.cs) reads the posted values, keeps the controls'
// settings in the owning applet's state and renders the event script (wxPost).
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.Data.Paging;
using Welririx.UI.Web.Messages;

namespace Welririx.UI.Web.Controls
{
    /// <summary>Small helpers the controls render with.</summary>
    internal static class Html
    {
        public static string E(object s) { return HttpUtility.HtmlEncode(Convert.ToString(s, CultureInfo.InvariantCulture) ?? ""); }
        /// <summary>A JavaScript string literal in single quotes.</summary>
        public static string J(string s)
        {
            return "'" + (s ?? "").Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n").Replace("<", "\\x3c") + "'";
        }
        /// <summary>onclick code posting an event: wxPost(handler, source, args, deleted).</summary>
        public static string Post(string handler, string source, string args, string deleted = null)
        {
            return "wxPost(" + J(handler) + "," + J(source) + "," + J(args) + (deleted != null ? "," + J(deleted) : "") + ");return false;";
        }
        public static string Format(object v)
        {
            if (v == null || v is DBNull) return "";
            if (v is DateTime)
            {
                DateTime d = (DateTime)v;
                if (d.Year <= 1) return "";
                return d.TimeOfDay == TimeSpan.Zero ? d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : d.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
            }
            if (v is double) return ((double)v).ToString("0.####", CultureInfo.InvariantCulture);
            if (v is float || v is decimal) return Convert.ToDouble(v, CultureInfo.InvariantCulture).ToString("0.####", CultureInfo.InvariantCulture);
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }
        public static string Msg(System.Web.UI.Control c)
        {
            Page p = c.Page as Page;
            string m = p == null ? null : p.GetMessage(c.ClientID);
            return string.IsNullOrEmpty(m) ? "" : "<span class=\"wx-msg\">" + E(m) + "</span>";
        }
        public static string Attrs(System.Web.UI.WebControls.WebControl c, string cssClass)
        {
            string css = (cssClass + " " + (c.CssClass ?? "")).Trim();
            string s = " class=\"" + E(css) + "\"";
            string style = c.Style.Value;
            if (!c.Width.IsEmpty) style = "width:" + c.Width.ToString(CultureInfo.InvariantCulture) + ";" + (style ?? "");
            if (!string.IsNullOrEmpty(style)) s += " style=\"" + E(style) + "\"";
            return s;
        }
    }

    /// <summary>A page that runs the applet named by AppletMoniker in its @Page directive. The
    /// request lifecycle is in Page.cs.</summary>
    public partial class Page : System.Web.UI.Page
    {
        public string AppletMoniker { get; set; }
    }

    /// <summary>Text box. Bind = CompList key, then property path. LookupHandler adds a "..."
    /// button raising that handler with this box as the source. SearchField = common ID a search
    /// applet filters on.</summary>
    public class EditBox : System.Web.UI.WebControls.TextBox
    {
        public bool Required { get; set; }
        public string Bind { get; set; }
        public string LookupHandler { get; set; }
        public string SearchField { get; set; }
        /// <summary>Renders a textarea.</summary>
        protected virtual bool MultiLine { get { return TextMode == System.Web.UI.WebControls.TextBoxMode.MultiLine; } }

        /// <summary>
        /// Replaces the rendering of ASP.NET's TextBox entirely. So TextBox properties such as
        /// MaxLength, Columns, ToolTip, TabIndex, AccessKey and AutoPostBack produce no markup
        /// here. A TextMode of Password still gives a plain text input that carries Text as its
        /// value, whereas ASP.NET renders a password input without the value.
        /// </summary>
        protected override void Render(HtmlTextWriter w)
        {
            if (!Visible) return;
            // The input is named by ClientID, not by the UniqueID that ASP.NET's TextBox posts
            // under and loads its Text from. So when the box sits inside a naming container, the
            // base class does not read the posted value back itself.
            string id = ClientID;
            string common = " id=\"" + Html.E(id) + "\" name=\"" + Html.E(id) + "\"" + Html.Attrs(this, "wx-edit")
                + (ReadOnly ? " readonly=\"readonly\"" : "") + (Enabled ? "" : " disabled=\"disabled\"");
            if (MultiLine)
                w.Write("<textarea rows=\"" + (Rows > 0 ? Rows : 3) + "\"" + common + ">" + Html.E(Text) + "</textarea>");
            else
                w.Write("<input type=\"text\"" + common + " value=\"" + Html.E(Text) + "\" />");
            if (!string.IsNullOrEmpty(LookupHandler))
                w.Write("<button type=\"button\" class=\"wx-lookup\" id=\"" + Html.E(id) + "_lookup\" onclick=\"" + Html.E(Html.Post(LookupHandler, id, "")) + "\">...</button>");
            if (Required) w.Write("<span class=\"wx-req\">*</span>");
            w.Write(Html.Msg(this));
        }
    }

    /// <summary>A push button raising Handler with no arguments.</summary>
    public class Button : System.Web.UI.WebControls.WebControl
    {
        public string Text { get; set; }
        public string Handler { get; set; }
        protected override void Render(HtmlTextWriter w)
        {
            if (!Visible) return;
            w.Write("<input type=\"button\" id=\"" + Html.E(ClientID) + "\"" + Html.Attrs(this, "wx-button") + " value=\"" + Html.E(Text) + "\""
                + (Enabled ? "" : " disabled=\"disabled\"") + " onclick=\"" + Html.E(Html.Post(Handler, ClientID, "")) + "\" />");
        }
    }

    /// <summary>A link raising Handler with no arguments.</summary>
    public class TextButton : System.Web.UI.WebControls.WebControl
    {
        public string Text { get; set; }
        public string Handler { get; set; }
        protected override void Render(HtmlTextWriter w)
        {
            if (!Visible) return;
            w.Write("<a href=\"#\" id=\"" + Html.E(ClientID) + "\"" + Html.Attrs(this, "wx-textbutton")
                + " onclick=\"" + Html.E(Html.Post(Handler, ClientID, "")) + "\">" + Html.E(Text) + "</a>");
        }
    }

    /// <summary>A fieldset with Text as its legend.</summary>
    public class GroupBox : System.Web.UI.WebControls.Panel
    {
        public string Text { get; set; }
        /// <summary>
        /// Panel would render a div and shows a fieldset with a legend only through GroupingText.
        /// This always writes a fieldset, takes its legend from Text, and leaves out what Panel
        /// renders for DefaultButton, ScrollBars, HorizontalAlign and Direction.
        /// </summary>
        protected override void Render(HtmlTextWriter w)
        {
            if (!Visible) return;
            w.Write("<fieldset id=\"" + Html.E(ClientID) + "\"" + Html.Attrs(this, "wx-groupbox") + ">");
            if (!string.IsNullOrEmpty(Text)) w.Write("<legend>" + Html.E(Text) + "</legend>");
            RenderChildren(w);
            w.Write("</fieldset>");
        }
    }

    /// <summary>A title bar.</summary>
    public class NavigationBar : System.Web.UI.WebControls.WebControl
    {
        public string Text { get; set; }
        protected override void Render(HtmlTextWriter w)
        {
            if (!Visible) return;
            w.Write("<div id=\"" + Html.E(ClientID) + "\"" + Html.Attrs(this, "wx-navbar") + ">" + Html.E(Text) + "</div>");
        }
    }

    public class Label : System.Web.UI.WebControls.Label { }

    /// <summary>A multi-line EditBox.</summary>
    public class HTMLComments : EditBox
    {
        protected override bool MultiLine { get { return true; } }
    }

    /// <summary>Hosts a child applet (Moniker) whose view is loaded inside it; the child reads
    /// Bind as ContainerBind.</summary>
    public class UserControlContainer : System.Web.UI.WebControls.PlaceHolder
    {
        public string Moniker { get; set; }
        public string Bind { get; set; }
        /// <summary>The child applet attached this request.</summary>
        public VisualApplet Applet { get; internal set; }
        /// <summary>
        /// ASP.NET's PlaceHolder renders only its children, with no markup of its own; this one
        /// wraps them in a div that carries the ClientID.
        /// </summary>
        protected override void Render(HtmlTextWriter w)
        {
            w.Write("<div class=\"wx-ucc\" id=\"" + Html.E(ClientID) + "\">");
            RenderChildren(w);
            w.Write("</div>");
        }
    }

    /// <summary>Tabs; holds only TabPage children. A tab click runs the tab's SwapHandler (when
    /// its content is not loaded yet) and then SelectHandler, both with the tab's ID.</summary>
    [ParseChildren(false), PersistChildren(true)]
    public class TabPane : System.Web.UI.WebControls.WebControl
    {
        public string SelectHandler { get; set; }
        public IEnumerable<TabPage> TabPages { get { return Controls.OfType<TabPage>(); } }

        protected override void AddParsedSubObject(object obj)
        {
            if (obj is TabPage) base.AddParsedSubObject(obj);
        }

        /// <summary>ID of the selected tab (kept in the owning applet's state).</summary>
        public string SelectedTab
        {
            get
            {
                VisualApplet a = PageOwner.Of(this);
                string s = a == null ? null : a.GetStateValue(VisualApplet.StatePrefix + "tabsel:" + ClientID) as string;
                if (s == null || !TabPages.Any(t => t.ID == s))
                {
                    TabPage first = TabPages.FirstOrDefault();
                    s = first == null ? null : first.ID;
                }
                return s;
            }
            set
            {
                VisualApplet a = PageOwner.Of(this);
                if (a != null) a.SaveStateValue(VisualApplet.StatePrefix + "tabsel:" + ClientID, value);
            }
        }

        protected override void Render(HtmlTextWriter w)
        {
            if (!Visible) return;
            string sel = SelectedTab;
            w.Write("<div id=\"" + Html.E(ClientID) + "\"" + Html.Attrs(this, "wx-tabpane") + "><ul class=\"wx-tabs\">");
            foreach (TabPage t in TabPages)
            {
                if (!t.Visible) continue;
                w.Write("<li" + (t.ID == sel ? " class=\"wx-sel\"" : "") + "><a href=\"#\" id=\"" + Html.E(t.ClientID) + "_tab\" onclick=\""
                    + Html.E(Html.Post(SelectHandler ?? "", ClientID, t.ID)) + "\">" + Html.E(t.Text ?? t.ID) + "</a></li>");
            }
            w.Write("</ul>");
            foreach (TabPage t in TabPages)
            {
                if (!t.Visible) continue;
                w.Write("<div class=\"wx-tabpage\" id=\"" + Html.E(t.ClientID) + "\"" + (t.ID == sel ? "" : " style=\"display:none\"") + ">");
                t.RenderContent(w);
                w.Write("</div>");
            }
            w.Write("</div>");
        }
    }

    /// <summary>One tab; its content (an .ascx) is loaded by LoadContent and reloaded early on
    /// every later request.</summary>
    public class TabPage : System.Web.UI.WebControls.WebControl
    {
        public string Moniker { get; set; }
        public string AppletId { get; set; }
        public string Text { get; set; }
        public string SwapHandler { get; set; }
        /// <summary>The loaded content, or null.</summary>
        public System.Web.UI.Control Content { get; private set; }
        private List<System.Web.UI.Control> m_Loaded = new List<System.Web.UI.Control>();

        internal string StateKey { get { return VisualApplet.StatePrefix + "tab:" + ClientID; } }
        internal string RemovedKey { get { return VisualApplet.StatePrefix + "tabrm:" + ClientID; } }

        /// <summary>Loads the content control and remembers it for later requests.</summary>
        public Result LoadContent(string url)
        {
            VisualApplet owner = PageOwner.Of(this);
            Result r = LoadContentCore(url);
            if (r.IsSuccess && owner != null) owner.SaveStateValue(StateKey, url);
            Page p = Page as Page;
            if (r.IsSuccess && p != null) p.ApplyPersisted(Content);
            return r;
        }

        internal Result LoadContentCore(string url)
        {
            if (Content != null) Controls.Remove(Content);
            System.Web.UI.Control c = Page.LoadControl(url);
            c.ID = ID + "_c";
            Controls.Add(c);
            Content = c;
            m_Loaded = ControlWalk.All(c).Where(x => x.ID != null).ToList();
            VisualApplet owner = PageOwner.Of(this);
            List<string> removed = owner == null ? null : owner.GetStateValue(RemovedKey) as List<string>;
            if (removed != null)
            {
                foreach (System.Web.UI.Control x in m_Loaded.Where(x => removed.Contains(x.ID)).ToList())
                    if (x.Parent != null) x.Parent.Controls.Remove(x);
            }
            Page p = Page as Page;
            if (p != null && owner != null) p.PrepareTree(c, owner);
            return Result.Success;
        }

        /// <summary>Remembers which content controls the applet took off the page.</summary>
        internal void RecordRemoved(VisualApplet owner)
        {
            if (Content == null || owner == null) return;
            List<string> removed = m_Loaded.Where(x => !ControlWalk.IsUnder(x, this)).Select(x => x.ID).Distinct().ToList();
            owner.SaveStateValue(RemovedKey, removed);
        }

        internal void RenderContent(HtmlTextWriter w) { RenderChildren(w); }
        protected override void Render(HtmlTextWriter w) { RenderChildren(w); }
    }

    public class GridCell { public object Value { get; set; } }
    public class GridRow { public List<GridCell> Cells { get; private set; } public GridRow() { Cells = new List<GridCell>(); } }

    /// <summary>The rows of a grid (column 0 is the row key) and what the user did with them.</summary>
    public class GridState
    {
        public List<object> DeletedKeys { get; private set; }
        public List<GridRow> SelectedRows { get; private set; }
        public object SelectedKey { get; set; }
        public DataTable Table { get; private set; }
        public GridState() { DeletedKeys = new List<object>(); SelectedRows = new List<GridRow>(); }

        public Result AddData(DataTablePager table)
        {
            Table = table;
            SelectedRows.Clear();
            SelectedKey = null;
            return Result.Success;
        }

        /// <summary>Selects the first row whose key (column 0) reads as key.</summary>
        public bool Select(string key)
        {
            SelectedRows.Clear();
            SelectedKey = null;
            if (Table == null || Table.Columns.Count == 0) return false;
            foreach (DataRow row in Table.Rows)
            {
                if (Converter.CastToString(row[0]) != key) continue;
                GridRow gr = new GridRow();
                foreach (object v in row.ItemArray) gr.Cells.Add(new GridCell { Value = v is DBNull ? null : v });
                SelectedRows.Add(gr);
                SelectedKey = row[0];
                return true;
            }
            return false;
        }
    }

    /// <summary>Rows of a search; a row click raises EditHandler(key) (in a lookup it picks the
    /// row), the Delete link puts the key in DeletedKeys and raises DeleteHandler.</summary>
    public class Grid : System.Web.UI.WebControls.WebControl
    {
        public string EditHandler { get; set; }
        public string DeleteHandler { get; set; }
        public string SearchFamily { get; set; }
        public string SearchColumns { get; set; }
        /// <summary>Title shown above the rows; it goes with the grid when the grid is removed.</summary>
        public string Caption { get; set; }

        /// <summary>The grid's state, kept in the owning applet's state by decorated name.</summary>
        public GridState State
        {
            get
            {
                VisualApplet a = PageOwner.Of(this);
                if (a == null) return new GridState();
                string key = VisualApplet.StatePrefix + "grid:" + ClientID;
                GridState s = a.GetStateValue(key) as GridState;
                if (s == null) { s = new GridState(); a.SaveStateValue(key, s); }
                return s;
            }
        }

        public Result AddData(DataTablePager table) { return State.AddData(table); }

        protected override void Render(HtmlTextWriter w)
        {
            if (!Visible) return;
            string id = ClientID;
            VisualApplet owner = PageOwner.Of(this);
            bool lookup = owner != null && owner.IsLookup;
            DataTable t = State.Table;
            w.Write("<table id=\"" + Html.E(id) + "\"" + Html.Attrs(this, "wx-grid") + ">");
            if (!string.IsNullOrEmpty(Caption)) w.Write("<caption>" + Html.E(Caption) + "</caption>");
            if (t != null)
            {
                w.Write("<tr>");
                foreach (DataColumn c in t.Columns)
                {
                    string n = c.ColumnName;
                    w.Write("<th>" + Html.E(n.Substring(n.IndexOf('.') + 1)) + "</th>");
                }
                if (!string.IsNullOrEmpty(DeleteHandler)) w.Write("<th></th>");
                w.Write("</tr>");
                foreach (DataRow row in t.Rows)
                {
                    string key = Converter.CastToString(row[0]);
                    string click = lookup || !string.IsNullOrEmpty(EditHandler) ? Html.Post(lookup ? "" : EditHandler, id, key) : null;
                    w.Write("<tr class=\"wx-row\"" + (click != null ? " onclick=\"" + Html.E(click) + "\"" : "") + ">");
                    foreach (object v in row.ItemArray) w.Write("<td>" + Html.E(Html.Format(v)) + "</td>");
                    if (!string.IsNullOrEmpty(DeleteHandler))
                        w.Write("<td><a href=\"#\" class=\"wx-delete\" onclick=\"event.stopPropagation();"
                            + Html.E(Html.Post(DeleteHandler, id, "", key)) + "\">Delete</a></td>");
                    w.Write("</tr>");
                }
                if (t.Rows.Count == 0) w.Write("<tr><td colspan=\"" + Math.Max(1, t.Columns.Count) + "\" class=\"wx-empty\">No rows</td></tr>");
            }
            w.Write("</table>");
        }
    }

    public class DropDownItem : IComparable
    {
        public DropDownItem(string text, string value, string tag) { Text = text; Value = value; }
        public string Text { get; private set; }
        public string Value { get; private set; }
        public int CompareTo(object other) { return string.Compare(Text, ((DropDownItem)other).Text, StringComparison.CurrentCulture); }
    }

    /// <summary>A select box; posts the chosen item's Value; a change raises ChangeHandler. Items
    /// and the choice are kept in the owning applet's state.</summary>
    public class DropDownBox : System.Web.UI.WebControls.WebControl
    {
        public bool Required { get; set; }
        public string Bind { get; set; }
        public string ChangeHandler { get; set; }
        public List<DropDownItem> Items { get; private set; }
        public int SelectedIndex { get; set; }
        /// <summary>Extra script run on change before posting (used by AssetControl).</summary>
        internal string ClientChange { get; set; }
        public DropDownBox() { Items = new List<DropDownItem>(); }

        /// <summary>Adds an item; an item with the same value is replaced.</summary>
        public void AddItem(DropDownItem item)
        {
            int i = Items.FindIndex(x => x.Value == item.Value);
            if (i >= 0) Items[i] = item; else Items.Add(item);
        }

        public string SelectedValue
        {
            get { return SelectedIndex >= 0 && SelectedIndex < Items.Count ? Items[SelectedIndex].Value : ""; }
        }

        /// <summary>Chooses the item whose value is text, else whose value contains it.</summary>
        public bool SelectValue(string text)
        {
            text = text ?? "";
            int i = Items.FindIndex(x => x.Value == text);
            if (i < 0 && text.Length > 0) i = Items.FindIndex(x => (x.Value ?? "").Contains(text));
            if (i < 0) return false;
            SelectedIndex = i;
            return true;
        }

        protected override void Render(HtmlTextWriter w)
        {
            if (!Visible) return;
            string id = ClientID;
            string change = (ClientChange ?? "") + (string.IsNullOrEmpty(ChangeHandler) ? "" : Html.Post(ChangeHandler, id, ""));
            w.Write("<select id=\"" + Html.E(id) + "\" name=\"" + Html.E(id) + "\"" + Html.Attrs(this, "wx-dropdown")
                + (Enabled ? "" : " disabled=\"disabled\"") + (change.Length > 0 ? " onchange=\"" + Html.E(change) + "\"" : "") + ">");
            for (int i = 0; i < Items.Count; i++)
                w.Write("<option value=\"" + Html.E(Items[i].Value) + "\"" + (i == SelectedIndex ? " selected=\"selected\"" : "") + ">" + Html.E(Items[i].Text) + "</option>");
            w.Write("</select>");
            if (Required) w.Write("<span class=\"wx-req\">*</span>");
            w.Write(Html.Msg(this));
        }
    }

    /// <summary>Asset type chooser: a dropdown (child ID &lt;ID&gt;_ddl, first item value
    /// "Welririx.AssetManagement.AssetControl_NULLApplet" = none) and a type code box (child ID
    /// &lt;ID&gt;typecodeEB). AssetTypeValue is the chosen type.</summary>
    public class AssetControl : System.Web.UI.WebControls.WebControl
    {
        public const string NullValue = "Welririx.AssetManagement.AssetControl_NULLApplet";
        public string SearchField { get; set; }
        private DropDownBox m_Ddl;
        private EditBox m_TypeCode;

        internal DropDownBox DropDown { get { EnsureParts(); return m_Ddl; } }
        internal EditBox TypeCode { get { EnsureParts(); return m_TypeCode; } }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            EnsureParts();
        }

        private void EnsureParts()
        {
            if (m_Ddl != null) return;
            m_Ddl = new DropDownBox { ID = ID + "_ddl" };
            m_TypeCode = new EditBox { ID = ID + "typecodeEB" };
            m_TypeCode.Width = System.Web.UI.WebControls.Unit.Pixel(40);
            m_Ddl.AddItem(new DropDownItem(" ", NullValue, ""));
            Welririx.AssetManagement.IAssetTypeCollection types =
                Welririx.Core.Business.Component.NewComponent("Welririx.AssetManagement.AssetTypeCollection", AppletStore.CurrentUser)
                as Welririx.AssetManagement.IAssetTypeCollection;
            if (types != null && types.Load().IsSuccess)
                foreach (Welririx.AssetManagement.IAssetType t in types)
                    m_Ddl.AddItem(new DropDownItem(t.Description, t.AssetType.ToString(CultureInfo.InvariantCulture), ""));
            Controls.Add(m_Ddl);
            Controls.Add(m_TypeCode);
        }

        /// <summary>The chosen asset type; 0 when none.</summary>
        public int AssetTypeValue
        {
            get
            {
                int code = Converter.CastToInt(TypeCode.Text);
                return code > 0 ? code : Converter.CastToInt(DropDown.SelectedValue);
            }
            set
            {
                TypeCode.Text = value > 0 ? value.ToString(CultureInfo.InvariantCulture) : "";
                if (value <= 0 || !DropDown.SelectValue(value.ToString(CultureInfo.InvariantCulture))) DropDown.SelectedIndex = 0;
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            int code = Converter.CastToInt(TypeCode.Text);
            if (code > 0) DropDown.SelectValue(code.ToString(CultureInfo.InvariantCulture));
            DropDown.ClientChange = "var t=document.getElementById(" + Html.J(TypeCode.ClientID) + ");if(t){t.value=/^[0-9]+$/.test(this.value)?this.value:'';}";
        }

        protected override void Render(HtmlTextWriter w)
        {
            if (!Visible) return;
            w.Write("<span id=\"" + Html.E(ClientID) + "\" class=\"wx-assetcontrol\">");
            RenderChildren(w);
            w.Write("</span>");
        }
    }
}
