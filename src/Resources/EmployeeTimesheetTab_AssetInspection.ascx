<%@ Control Language="C#" Inherits="Welririx.Resources.EmployeeTimesheetTab_AssetInspection" %>
<%-- Asset inspection tab (not in the tab pane; the applet never loads it), bound to CompList key AssetInspectionLaborCost. --%>
<wx:GroupBox ID="gbAssetInspection" runat="server" Text="Add asset inspection labor">
    <table>
        <tr><td>Employee ID</td><td><wx:EditBox ID="ebAssetInspectionEmployeeID" runat="server" Bind="AssetInspectionLaborCost.Employee.EmployeeID" /></td></tr>
        <tr><td>Asset type</td><td><wx:AssetControl ID="AssetControl1" runat="server" /></td></tr>
        <tr><td>Charge date from</td><td><wx:EditBox ID="ebAssetInspectionChargeDateFrom" runat="server" Bind="AssetInspectionLaborCost.ChargeDateTime" /></td></tr>
        <tr><td>Charge date to</td><td><wx:EditBox ID="ebAssetInspectionChargeDateTo" runat="server" Bind="AssetInspectionLaborCost.ChargeDateTimeEnd" /></td></tr>
        <tr><td>Hours worked</td><td><wx:EditBox ID="ebAssetInspectionHoursWorked" runat="server" Bind="AssetInspectionLaborCost.HoursWorked" /></td></tr>
        <tr><td>Rate</td><td><wx:EditBox ID="ebAssetInspectionRate" runat="server" Bind="AssetInspectionLaborCost.Rate" /></td></tr>
        <tr><td>Pay type</td><td><wx:EditBox ID="ebAssetInspectionPayType" runat="server" Bind="AssetInspectionLaborCost.PayType.Code" /></td></tr>
        <tr><td>Job classification</td><td><wx:EditBox ID="ebAssetInspectionJobClassification" runat="server" Bind="AssetInspectionLaborCost.JobClassification.Code" LookupHandler="OpenJobClassPopup" /></td></tr>
        <tr><td>Comments</td><td><wx:HTMLComments ID="ebAssetInspectionHTMLComments" runat="server" Bind="AssetInspectionLaborCost.Comments" /></td></tr>
    </table>
    <div>
        <wx:Button ID="ebAssetInspectionButtonAddSelected" runat="server" Text="Add" Handler="AddAssetInspectionLaborCost" />
        <wx:TextButton ID="ebAssetInspectionTextButtonAddSelected" runat="server" Text="Add selected" Handler="AddAssetInspectionLaborCost" />
    </div>
</wx:GroupBox>
<wx:Grid ID="gdAssetInspectionLaborUsage" runat="server" EditHandler="EditAssetInspectionLaborCost" DeleteHandler="DeleteAssetInspectionLaborCostRecord" />
