<%@ Control Language="C#" Inherits="Welririx.Core.EmployeeTimesheetTab_EmployeeOther" %>
<%-- Employee Other tab: add form bound to CompList key EmployeeOther (ebLaborType is required by the applet), and the other-time grid. --%>
<wx:GroupBox ID="gbEmployeeOther" runat="server" Text="Add employee other time">
    <table>
        <tr><td>Employee ID</td><td><wx:EditBox ID="ebEmployeeOtherEmployeeID" runat="server" Bind="EmployeeOther.Employee.EmployeeID" /></td></tr>
        <tr><td>Charge date from</td><td><wx:EditBox ID="ebEmployeeOtherChargeDateFrom" runat="server" Bind="EmployeeOther.ChargeDateTime" /></td></tr>
        <tr><td>Charge date to</td><td><wx:EditBox ID="ebEmployeeOtherChargeDateTo" runat="server" Bind="EmployeeOther.ChargeDateTimeEnd" /></td></tr>
        <tr><td>Work hours</td><td><wx:EditBox ID="ebEmployeeOtherWorkHours" runat="server" Bind="EmployeeOther.WorkHours" /></td></tr>
        <tr><td>Rate</td><td><wx:EditBox ID="ebEmployeeOtherRate" runat="server" Bind="EmployeeOther.Rate" /></td></tr>
        <tr><td>Pay type</td><td><wx:EditBox ID="ebEmployeeOtherPayType" runat="server" Bind="EmployeeOther.PayType.Code" /></td></tr>
        <tr><td>Labor type</td><td><wx:EditBox ID="ebLaborType" runat="server" Bind="EmployeeOther.LaborType.Code" /></td></tr>
        <tr><td>Job classification</td><td><wx:EditBox ID="ebEmployeeOtherJobClassification" runat="server" Bind="EmployeeOther.JobClassification.Code" LookupHandler="OpenJobClassPopup" /></td></tr>
        <tr><td>Comments</td><td><wx:EditBox ID="ebEmployeeOtherComments" runat="server" Bind="EmployeeOther.Comments" TextMode="MultiLine" Rows="3" Columns="40" /></td></tr>
        <tr><td><wx:Label ID="lblOtherSource" runat="server" Text="Source budget" /></td><td><wx:UserControlContainer ID="uccOtherSource" runat="server" Moniker="Welririx.Resources.BudgetNumberControlApplet" Bind="EmployeeOther.SourceBudgetNumber" /></td></tr>
        <tr><td><wx:Label ID="lblOtherDest" runat="server" Text="Destination budget" /></td><td><wx:UserControlContainer ID="uccOtherDest" runat="server" Moniker="Welririx.Resources.BudgetNumberControlApplet" Bind="EmployeeOther.DestBudgetNumber" /></td></tr>
    </table>
    <div>
        <wx:Button ID="ebEmployeeOtherButtonAddSelected" runat="server" Text="Add" Handler="AddEmployeeOtherLaborUsage" />
        <wx:TextButton ID="ebEmployeeOtherTextButtonAddSelected" runat="server" Text="Add selected" Handler="AddEmployeeOtherLaborUsage" />
    </div>
</wx:GroupBox>
<wx:Grid ID="gdEmployeeOtherLaborUsage" runat="server" EditHandler="EditEmployeeOtherLaborUsage" DeleteHandler="DeleteEmployeeOtherRecord" />
