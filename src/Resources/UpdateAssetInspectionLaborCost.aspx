<%@ Page Language="C#" Inherits="Welririx.Resources.UpdateAssetInspectionLaborCost" AppletMoniker="Welririx.Resources.EmployeeTimesheetApplet" %>
<%-- Edit dialog for one asset inspection labor row (CompList key AssetInspectionLaborCostEdit); opened by EditAssetInspectionLaborCost. --%>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Update asset inspection labor cost</title>
</head>
<body>
<form id="form1" runat="server">
<wx:NavigationBar ID="NavigationBar1" runat="server" Text="Update asset inspection labor cost" />
<wx:GroupBox ID="GroupBoxLabor1" runat="server" Text="Asset inspection labor cost">
    <table>
        <tr><td>Employee ID</td><td><wx:EditBox ID="ebEmployeeOtherEmployeeID" runat="server" Bind="AssetInspectionLaborCostEdit.Employee.EmployeeID" /></td></tr>
        <tr><td>Charge date from</td><td><wx:EditBox ID="ebEmployeeOtherChargeDateFrom" runat="server" Bind="AssetInspectionLaborCostEdit.ChargeDateTime" /></td></tr>
        <tr><td>Charge date to</td><td><wx:EditBox ID="ebEmployeeOtherChargeDateTo" runat="server" Bind="AssetInspectionLaborCostEdit.ChargeDateTimeEnd" /></td></tr>
        <tr><td>Hours worked</td><td><wx:EditBox ID="ebEmployeeOtherWorkHours" runat="server" Bind="AssetInspectionLaborCostEdit.HoursWorked" /></td></tr>
        <tr><td>Rate</td><td><wx:EditBox ID="ebEmployeeOtherRate" runat="server" Bind="AssetInspectionLaborCostEdit.Rate" /></td></tr>
        <tr><td>Pay type</td><td><wx:EditBox ID="ebEmployeeOtherPayType" runat="server" Bind="AssetInspectionLaborCostEdit.PayType.Code" /></td></tr>
        <tr><td>Job classification</td><td><wx:EditBox ID="ebEmployeeOtherJobClassification" runat="server" Bind="AssetInspectionLaborCostEdit.JobClassification.Code" LookupHandler="OpenJobClassPopup" /></td></tr>
        <tr><td>Comments</td><td><wx:EditBox ID="InspectionLaborCostComments" runat="server" Bind="AssetInspectionLaborCostEdit.Comments" TextMode="MultiLine" Rows="3" Columns="40" /></td></tr>
        <tr><td><wx:Label ID="lblOtherSource" runat="server" Text="Source budget" /></td><td><wx:UserControlContainer ID="uccOtherSource" runat="server" Moniker="Welririx.Resources.BudgetNumberControlApplet" Bind="AssetInspectionLaborCostEdit.SourceBudgetKey" /></td></tr>
        <tr><td><wx:Label ID="lblOtherDest" runat="server" Text="Destination budget" /></td><td><wx:UserControlContainer ID="uccOtherDest" runat="server" Moniker="Welririx.Resources.BudgetNumberControlApplet" Bind="AssetInspectionLaborCostEdit.DestinationBudgetKey" /></td></tr>
    </table>
</wx:GroupBox>
<div>
    <wx:Button ID="btnUpdate" runat="server" Text="Update" Handler="UpdateAssetInspectionLaborCost" />
    <wx:Button ID="btnCancel" runat="server" Text="Cancel" Handler="OnCancel" />
</div>
</form>
</body>
</html>
