<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<%-- View of BudgetNumberControlApplet, hosted in a UserControlContainer; the applet reads the
     container's Bind to know which budget number of the parent's component it edits. --%>
<wx:EditBox ID="ebBudgetNumber" runat="server" />
