// Stand-in for the platform's web controls and page, on ASP.NET Web Forms.
using System;
using System.Collections.Generic;
using System.Data;
using Welririx.Core;
using Welririx.Core.Data.Paging;
using Welririx.UI.Web.Messages;

namespace Welririx.UI.Web.Controls
{
    /// <summary>A page that runs the applet named by AppletMoniker in its @Page directive.</summary>
    public class Page : System.Web.UI.Page
    {
        public string AppletMoniker { get; set; }
        public Result AddCommand(Command command) { throw new NotImplementedException(); }
    }

    public class EditBox : System.Web.UI.WebControls.TextBox
    {
        public bool Required { get; set; }
        public string Bind { get; set; }
    }
    public class Button : System.Web.UI.WebControls.WebControl { }
    public class TextButton : System.Web.UI.WebControls.WebControl { }
    public class GroupBox : System.Web.UI.WebControls.Panel { }
    public class NavigationBar : System.Web.UI.WebControls.WebControl { }
    public class Label : System.Web.UI.WebControls.Label { }
    public class HTMLComments : EditBox { }
    public class UserControlContainer : System.Web.UI.WebControls.PlaceHolder { }
    public class TabPane : System.Web.UI.WebControls.WebControl { }
    public class TabPage : System.Web.UI.WebControls.WebControl
    {
        public string Moniker { get; set; }
        public string AppletId { get; set; }
        public Result LoadContent(string url) { throw new NotImplementedException(); }
    }

    public class GridCell { public object Value { get; set; } }
    public class GridRow { public List<GridCell> Cells { get; private set; } public GridRow() { Cells = new List<GridCell>(); } }

    public class GridState
    {
        public List<object> DeletedKeys { get; private set; }
        public List<GridRow> SelectedRows { get; private set; }
        public object SelectedKey { get; set; }
        public GridState() { DeletedKeys = new List<object>(); SelectedRows = new List<GridRow>(); }
        public Result AddData(DataTablePager table) { throw new NotImplementedException(); }
    }

    public class Grid : System.Web.UI.WebControls.WebControl
    {
        public Result AddData(DataTablePager table) { throw new NotImplementedException(); }
    }

    public class DropDownItem : IComparable
    {
        public DropDownItem(string text, string value, string tag) { Text = text; Value = value; Tag = tag; }
        public string Text { get; private set; }
        public string Value { get; private set; }
        public string Tag { get; private set; }
        public int CompareTo(object other) { return string.Compare(Text, ((DropDownItem)other).Text, StringComparison.CurrentCulture); }
    }

    public class DropDownBox : System.Web.UI.WebControls.WebControl
    {
        public bool Required { get; set; }
        public List<DropDownItem> Items { get; private set; }
        public int SelectedIndex { get; set; }
        public DropDownBox() { Items = new List<DropDownItem>(); }
        public void AddItem(DropDownItem item) { Items.Add(item); }
    }

    public class AssetControl : System.Web.UI.WebControls.WebControl
    {
        public int AssetTypeValue { get; set; }
    }
}
