<%@ Page Language="C#" Inherits="Welririx.Resources.UpdateEmployeeOther" AppletMoniker="Welririx.Resources.EmployeeTimesheetApplet" %>
<%-- Edit dialog for one other-time row (CompList key EmployeeOtherEdit); opened by EditEmployeeOtherLaborUsage. --%>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Update employee other time</title>
</head>
<body>
<form id="form1" runat="server">
<wx:NavigationBar ID="NavigationBar1" runat="server" Text="Update employee other time" />
<wx:GroupBox ID="GroupBoxLabor1" runat="server" Text="Employee other time">
    <table>
        <tr><td>Employee ID</td><td><wx:EditBox ID="ebEmployeeOtherEmployeeID" runat="server" Bind="EmployeeOtherEdit.Employee.EmployeeID" /></td></tr>
        <tr><td>Charge date from</td><td><wx:EditBox ID="ebEmployeeOtherChargeDateFrom" runat="server" Bind="EmployeeOtherEdit.ChargeDateTime" /></td></tr>
        <tr><td>Charge date to</td><td><wx:EditBox ID="ebEmployeeOtherChargeDateTo" runat="server" Bind="EmployeeOtherEdit.ChargeDateTimeEnd" /></td></tr>
        <tr><td>Work hours</td><td><wx:EditBox ID="ebEmployeeOtherWorkHours" runat="server" Bind="EmployeeOtherEdit.WorkHours" /></td></tr>
        <tr><td>Rate</td><td><wx:EditBox ID="ebEmployeeOtherRate" runat="server" Bind="EmployeeOtherEdit.Rate" /></td></tr>
        <tr><td>Pay type</td><td><wx:EditBox ID="ebEmployeeOtherPayType" runat="server" Bind="EmployeeOtherEdit.PayType.Code" /></td></tr>
        <tr><td>Labor type</td><td><wx:EditBox ID="ebLaborType" runat="server" Bind="EmployeeOtherEdit.LaborType.Code" /></td></tr>
        <tr><td>Job classification</td><td><wx:EditBox ID="ebEmployeeOtherJobClassification" runat="server" Bind="EmployeeOtherEdit.JobClassification.Code" LookupHandler="OpenJobClassPopup" /></td></tr>
        <tr><td>Comments</td><td><wx:EditBox ID="EmployeeOtherComments" runat="server" Bind="EmployeeOtherEdit.Comments" TextMode="MultiLine" Rows="3" Columns="40" /></td></tr>
        <tr><td><wx:Label ID="lblOtherSource" runat="server" Text="Source budget" /></td><td><wx:UserControlContainer ID="uccOtherSource" runat="server" Moniker="Welririx.Resources.BudgetNumberControlApplet" Bind="EmployeeOtherEdit.SourceBudgetNumber" /></td></tr>
        <tr><td><wx:Label ID="lblOtherDest" runat="server" Text="Destination budget" /></td><td><wx:UserControlContainer ID="uccOtherDest" runat="server" Moniker="Welririx.Resources.BudgetNumberControlApplet" Bind="EmployeeOtherEdit.DestBudgetNumber" /></td></tr>
    </table>
</wx:GroupBox>
<div>
    <wx:Button ID="btnUpdate" runat="server" Text="Update" Handler="UpdateEmployeeOtherLaborUsage" />
    <wx:Button ID="btnCancel" runat="server" Text="Cancel" Handler="OnCancel" />
</div>
</form>
</body>
</html>
