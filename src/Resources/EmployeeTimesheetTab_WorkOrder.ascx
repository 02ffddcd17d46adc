<%@ Control Language="C#" Inherits="Welririx.Resources.EmployeeTimesheetTab_WorkOrder" %>
<%-- Work Order tab: add form bound to CompList key LaborCost, and the work order labor grid. The code-behind subscribes to TextChanged of ebWorkOrderChargeDateTo and ebWorkOrderHoursWorked. --%>
<wx:GroupBox ID="gbWorkOrder" runat="server" Text="Add work order labor">
    <table>
        <tr><td>Work order number</td><td><wx:EditBox ID="ebWorkOrderNumber" runat="server" Bind="LaborCost.WorkOrder.WorkOrderNumber" LookupHandler="OnWorkOrderPopup" /></td></tr>
        <tr><td>Task</td><td><wx:EditBox ID="ebTask" runat="server" Bind="LaborCost.Task.Code" LookupHandler="TaskPopup" /></td></tr>
        <tr><td>Employee ID</td><td><wx:EditBox ID="ebWorkOrderEmployeeID" runat="server" Bind="LaborCost.Employee.EmployeeID" /></td></tr>
        <tr><td>Charge date from</td><td><wx:EditBox ID="ebWorkOrderChargeDateFrom" runat="server" Bind="LaborCost.ChargeDateTime" /></td></tr>
        <tr><td>Charge date to</td><td><wx:EditBox ID="ebWorkOrderChargeDateTo" runat="server" Bind="LaborCost.ChargeDateTimeEnd" /></td></tr>
        <tr><td>Hours worked</td><td><wx:EditBox ID="ebWorkOrderHoursWorked" runat="server" Bind="LaborCost.HoursWorked" /></td></tr>
        <tr><td>Rate</td><td><wx:EditBox ID="ebWorkOrderRate" runat="server" Bind="LaborCost.Rate" /></td></tr>
        <tr><td>Pay type</td><td><wx:EditBox ID="ebWorkOrderPayType" runat="server" Bind="LaborCost.PayType.Code" /></td></tr>
        <tr><td>Job classification</td><td><wx:EditBox ID="ebWorkOrderJobClassification" runat="server" Bind="LaborCost.JobClassification.Code" LookupHandler="OpenJobClassPopup" /></td></tr>
        <tr><td>Comments</td><td><wx:HTMLComments ID="ebWorkOrderHTMLComments" runat="server" Bind="LaborCost.Comments" /></td></tr>
        <tr><td><wx:Label ID="lblWOSource" runat="server" Text="Source budget" /></td><td><wx:UserControlContainer ID="uccWOSource" runat="server" Moniker="Welririx.Resources.BudgetNumberControlApplet" Bind="LaborCost.SourceBudgetKey" /></td></tr>
        <tr><td><wx:Label ID="lblWODest" runat="server" Text="Destination budget" /></td><td><wx:UserControlContainer ID="uccWODest" runat="server" Moniker="Welririx.Resources.BudgetNumberControlApplet" Bind="LaborCost.DestinationBudgetKey" /></td></tr>
    </table>
    <div>
        <wx:Button ID="ebWorkOrderButtonAddSelected" runat="server" Text="Add" Handler="AddWorkOrderLaborUsage" />
        <wx:TextButton ID="ebWorkOrderTextButtonAddSelected" runat="server" Text="Add selected" Handler="AddWorkOrderLaborUsage" />
    </div>
</wx:GroupBox>
<wx:Grid ID="gdWorkOrderLaborUsage" runat="server" EditHandler="EditWorkOrderLaborUsage" DeleteHandler="DeleteWorkOrderRecord" />
