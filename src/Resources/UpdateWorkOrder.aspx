<%@ Page Language="C#" Inherits="Welririx.Resources.UpdateWorkOrder" AppletMoniker="Welririx.Resources.EmployeeTimesheetApplet" %>
<%-- Edit dialog for one work order labor row (CompList key LaborCostEdit); opened by EditWorkOrderLaborUsage. button1 = Update, button2 = Cancel, button3 = task lookup. --%>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Update work order labor</title>
</head>
<body>
<form id="form1" runat="server">
<wx:NavigationBar ID="NavigationBar1" runat="server" Text="Update work order labor" />
<wx:GroupBox ID="GroupBox1" runat="server" Text="Work order labor">
    <table>
        <tr><td>Work order number</td><td><wx:EditBox ID="ebWorkOrderNumber" runat="server" Bind="LaborCostEdit.WorkOrder.WorkOrderNumber" LookupHandler="OnWorkOrderPopup" /></td></tr>
        <tr><td>Task</td><td><wx:EditBox ID="ebTask" runat="server" Bind="LaborCostEdit.Task.Code" LookupHandler="TaskPopup" /></td></tr>
        <tr><td>Employee ID</td><td><wx:EditBox ID="ebWorkOrderEmployeeID" runat="server" Bind="LaborCostEdit.Employee.EmployeeID" /></td></tr>
        <tr><td>Charge date from</td><td><wx:EditBox ID="ebWorkOrderChargeDateFrom" runat="server" Bind="LaborCostEdit.ChargeDateTime" /></td></tr>
        <tr><td>Charge date to</td><td><wx:EditBox ID="ebWorkOrderChargeDateTo" runat="server" Bind="LaborCostEdit.ChargeDateTimeEnd" /></td></tr>
        <tr><td>Hours worked</td><td><wx:EditBox ID="ebWorkOrderHoursWorked" runat="server" Bind="LaborCostEdit.HoursWorked" /></td></tr>
        <tr><td>Rate</td><td><wx:EditBox ID="ebWorkOrderRate" runat="server" Bind="LaborCostEdit.Rate" /></td></tr>
        <tr><td>Pay type</td><td><wx:EditBox ID="ebWorkOrderPayType" runat="server" Bind="LaborCostEdit.PayType.Code" /></td></tr>
        <tr><td>Job classification</td><td><wx:EditBox ID="ebWorkOrderJobClassification" runat="server" Bind="LaborCostEdit.JobClassification.Code" LookupHandler="OpenJobClassPopup" /></td></tr>
        <tr><td>Comments</td><td><wx:EditBox ID="LaborCostComments" runat="server" Bind="LaborCostEdit.Comments" TextMode="MultiLine" Rows="3" Columns="40" /></td></tr>
        <tr><td><wx:Label ID="lblWOSource" runat="server" Text="Source budget" /></td><td><wx:UserControlContainer ID="uccWOSource" runat="server" Moniker="Welririx.Resources.BudgetNumberControlApplet" Bind="LaborCostEdit.SourceBudgetKey" /></td></tr>
        <tr><td><wx:Label ID="lblWODest" runat="server" Text="Destination budget" /></td><td><wx:UserControlContainer ID="uccWODest" runat="server" Moniker="Welririx.Resources.BudgetNumberControlApplet" Bind="LaborCostEdit.DestinationBudgetKey" /></td></tr>
    </table>
</wx:GroupBox>
<div>
    <wx:Button ID="button1" runat="server" Text="Update" Handler="UpdateWorkOrderLaborUsage" />
    <wx:Button ID="button2" runat="server" Text="Cancel" Handler="OnCancel" />
    <wx:Button ID="button3" runat="server" Text="Look up task" Handler="TaskPopup" />
</div>
</form>
</body>
</html>
