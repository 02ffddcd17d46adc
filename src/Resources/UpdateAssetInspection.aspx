<%@ Page Language="C#" Inherits="Welririx.Resources.UpdateAssetInspection" AppletMoniker="Welririx.Resources.EmployeeTimesheetApplet" %>
<%-- Edit page for an asset inspection labor row (CompList key AssetInspectionLaborCostEdit). The applet never opens it and has no handler of its own for it, so Update runs UpdateAssetInspectionLaborCost. --%>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Update asset inspection labor</title>
</head>
<body>
<form id="form1" runat="server">
<wx:NavigationBar ID="NavigationBar1" runat="server" Text="Update asset inspection labor" />
<wx:GroupBox ID="GroupBox1" runat="server" Text="Asset inspection labor">
    <table>
        <tr><td>Employee ID</td><td><wx:EditBox ID="ebAssetInspectionEmployeeID" runat="server" Bind="AssetInspectionLaborCostEdit.Employee.EmployeeID" /></td></tr>
        <tr><td>Asset type</td><td><wx:AssetControl ID="AssetControl1" runat="server" /></td></tr>
        <tr><td>Charge date from</td><td><wx:EditBox ID="ebAssetInspectionChargeDateFrom" runat="server" Bind="AssetInspectionLaborCostEdit.ChargeDateTime" /></td></tr>
        <tr><td>Charge date to</td><td><wx:EditBox ID="ebAssetInspectionChargeDateTo" runat="server" Bind="AssetInspectionLaborCostEdit.ChargeDateTimeEnd" /></td></tr>
        <tr><td>Hours worked</td><td><wx:EditBox ID="ebAssetInspectionHoursWorked" runat="server" Bind="AssetInspectionLaborCostEdit.HoursWorked" /></td></tr>
        <tr><td>Rate</td><td><wx:EditBox ID="ebAssetInspectionRate" runat="server" Bind="AssetInspectionLaborCostEdit.Rate" /></td></tr>
        <tr><td>Pay type</td><td><wx:EditBox ID="ebAssetInspectionPayType" runat="server" Bind="AssetInspectionLaborCostEdit.PayType.Code" /></td></tr>
        <tr><td>Job classification</td><td><wx:EditBox ID="ebAssetInspectionJobClassification" runat="server" Bind="AssetInspectionLaborCostEdit.JobClassification.Code" LookupHandler="OpenJobClassPopup" /></td></tr>
        <tr><td>Comments</td><td><wx:HTMLComments ID="HTMLComments1" runat="server" Bind="AssetInspectionLaborCostEdit.Comments" /></td></tr>
    </table>
</wx:GroupBox>
<div>
    <wx:Button ID="btnUpdate" runat="server" Text="Update" Handler="UpdateAssetInspectionLaborCost" />
    <wx:Button ID="btnCancel" runat="server" Text="Cancel" Handler="OnCancel" />
</div>
</form>
</body>
</html>
