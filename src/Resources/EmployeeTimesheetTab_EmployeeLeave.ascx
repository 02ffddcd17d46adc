<%@ Control Language="C#" Inherits="Welririx.Core.EmployeeTimesheetTab_EmployeeLeave" %>
<%-- Employee Leave tab: add form bound to CompList key EmployeeLeave, and the leave grid. --%>
<wx:GroupBox ID="gbEmployeeLeave" runat="server" Text="Add employee leave">
    <table>
        <tr><td>Employee ID</td><td><wx:EditBox ID="ebEmployeeLeaveEmployeeID" runat="server" Bind="EmployeeLeave.Employee.EmployeeID" /></td></tr>
        <tr><td>Leave date from</td><td><wx:EditBox ID="ebEmployeeLeaveLeaveDateFrom" runat="server" Bind="EmployeeLeave.LeaveDateTime" /></td></tr>
        <tr><td>Leave date to</td><td><wx:EditBox ID="ebEmployeeLeaveLeaveDateTo" runat="server" Bind="EmployeeLeave.LeaveDateTimeEnd" /></td></tr>
        <tr><td>Leave hours</td><td><wx:EditBox ID="ebEmployeeLeaveLeaveHours" runat="server" Bind="EmployeeLeave.LeaveHours" /></td></tr>
        <tr><td>Rate</td><td><wx:EditBox ID="ebEmployeeLeaveRate" runat="server" Bind="EmployeeLeave.Rate" /></td></tr>
        <tr><td>Leave type</td><td><wx:EditBox ID="ebEmployeeLeaveLeaveType" runat="server" Bind="EmployeeLeave.LeaveType.Code" /></td></tr>
        <tr><td>Job classification</td><td><wx:EditBox ID="ebEmployeeLeaveJobClassification" runat="server" Bind="EmployeeLeave.JobClassification.Code" LookupHandler="OpenJobClassPopup" /></td></tr>
        <tr><td>Comments</td><td><wx:EditBox ID="ebEmployeeLeaveComments" runat="server" Bind="EmployeeLeave.Comments" TextMode="MultiLine" Rows="3" Columns="40" /></td></tr>
        <tr><td><wx:Label ID="lblLeaveSource" runat="server" Text="Source budget" /></td><td><wx:UserControlContainer ID="uccLeaveSource" runat="server" Moniker="Welririx.Resources.BudgetNumberControlApplet" Bind="EmployeeLeave.SourceBudgetNumber" /></td></tr>
        <tr><td><wx:Label ID="lblLeaveDest" runat="server" Text="Destination budget" /></td><td><wx:UserControlContainer ID="uccLeaveDest" runat="server" Moniker="Welririx.Resources.BudgetNumberControlApplet" Bind="EmployeeLeave.DestBudgetNumber" /></td></tr>
    </table>
    <div>
        <wx:Button ID="ebEmployeeLeaveButtonAddSelected" runat="server" Text="Add" Handler="AddEmployeeLeaveLaborUsage" />
        <wx:TextButton ID="ebEmployeeLeaveTextButtonAddSelected" runat="server" Text="Add selected" Handler="AddEmployeeLeaveLaborUsage" />
    </div>
</wx:GroupBox>
<wx:Grid ID="gdEmployeeLeaveLaborUsage" runat="server" EditHandler="EditEmployeeLeaveLaborUsage" DeleteHandler="DeleteEmployeeLeaveRecord" />
