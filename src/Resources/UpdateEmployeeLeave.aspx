<%@ Page Language="C#" Inherits="Welririx.Resources.UpdateEmployeeLeave" AppletMoniker="Welririx.Resources.EmployeeTimesheetApplet" %>
<%-- Edit dialog for one leave row (CompList key EmployeeLeaveEdit); opened by EditEmployeeLeaveLaborUsage. --%>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Update employee leave</title>
</head>
<body>
<form id="form1" runat="server">
<wx:NavigationBar ID="NavigationBar1" runat="server" Text="Update employee leave" />
<wx:GroupBox ID="GroupBoxLabor1" runat="server" Text="Employee leave">
    <table>
        <tr><td>Employee ID</td><td><wx:EditBox ID="ebEmployeeLeaveEmployeeID" runat="server" Bind="EmployeeLeaveEdit.Employee.EmployeeID" /></td></tr>
        <tr><td>Leave date from</td><td><wx:EditBox ID="ebEmployeeLeaveLeaveDateFrom" runat="server" Bind="EmployeeLeaveEdit.LeaveDateTime" /></td></tr>
        <tr><td>Leave date to</td><td><wx:EditBox ID="ebEmployeeLeaveLeaveDateTo" runat="server" Bind="EmployeeLeaveEdit.LeaveDateTimeEnd" /></td></tr>
        <tr><td>Leave hours</td><td><wx:EditBox ID="ebEmployeeLeaveLeaveHours" runat="server" Bind="EmployeeLeaveEdit.LeaveHours" /></td></tr>
        <tr><td>Rate</td><td><wx:EditBox ID="ebEmployeeLeaveRate" runat="server" Bind="EmployeeLeaveEdit.Rate" /></td></tr>
        <tr><td>Leave type</td><td><wx:EditBox ID="ebEmployeeLeaveLeaveType" runat="server" Bind="EmployeeLeaveEdit.LeaveType.Code" /></td></tr>
        <tr><td>Job classification</td><td><wx:EditBox ID="ebEmployeeLeaveJobClassification" runat="server" Bind="EmployeeLeaveEdit.JobClassification.Code" LookupHandler="OpenJobClassPopup" /></td></tr>
        <tr><td>Comments</td><td><wx:EditBox ID="EmployeeLeaveComments" runat="server" Bind="EmployeeLeaveEdit.Comments" TextMode="MultiLine" Rows="3" Columns="40" /></td></tr>
        <tr><td><wx:Label ID="lblLeaveSource" runat="server" Text="Source budget" /></td><td><wx:UserControlContainer ID="uccLeaveSource" runat="server" Moniker="Welririx.Resources.BudgetNumberControlApplet" Bind="EmployeeLeaveEdit.SourceBudgetNumber" /></td></tr>
        <tr><td><wx:Label ID="lblLeaveDest" runat="server" Text="Destination budget" /></td><td><wx:UserControlContainer ID="uccLeaveDest" runat="server" Moniker="Welririx.Resources.BudgetNumberControlApplet" Bind="EmployeeLeaveEdit.DestBudgetNumber" /></td></tr>
    </table>
</wx:GroupBox>
<div>
    <wx:Button ID="btnUpdate" runat="server" Text="Update" Handler="UpdateEmployeeLeaveLaborUsage" />
    <wx:Button ID="btnCancel" runat="server" Text="Cancel" Handler="OnCancel" />
</div>
</form>
</body>
</html>
