<%@ Control Language="C#" Inherits="Welririx.Core.EmployeeTimesheetTab_AssetInspectionLaborCost" %>
<%-- Asset Inspection Labor Cost tab, bound to CompList key AssetInspectionLaborCost.
     The employee, charge-from, hours, pay type and job class boxes and the grid use the applet's names
     (ebInspectionLaborCost*, gdAssetInspectionLaborCost): the code-behind's ebEmployeeOther* names would
     clash with the Employee Other tab in the applet's name look-ups, and the job class lookup finds its
     employee box by putting EmployeeID in place of JobClassification in the box's name. --%>
<wx:GroupBox ID="gbEmployeeOther" runat="server" Text="Add asset inspection labor cost">
    <table>
        <tr><td>Employee ID</td><td><wx:EditBox ID="ebInspectionLaborCostEmployeeID" runat="server" Bind="AssetInspectionLaborCost.Employee.EmployeeID" /></td></tr>
        <tr><td>Charge date from</td><td><wx:EditBox ID="ebInspectionLaborCostChargeDateFrom" runat="server" Bind="AssetInspectionLaborCost.ChargeDateTime" /></td></tr>
        <tr><td>Charge date to</td><td><wx:EditBox ID="ebEmployeeOtherChargeDateTo" runat="server" Bind="AssetInspectionLaborCost.ChargeDateTimeEnd" /></td></tr>
        <tr><td>Hours worked</td><td><wx:EditBox ID="ebInspectionLaborCostHoursWorked" runat="server" Bind="AssetInspectionLaborCost.HoursWorked" /></td></tr>
        <tr><td>Rate</td><td><wx:EditBox ID="ebEmployeeOtherRate" runat="server" Bind="AssetInspectionLaborCost.Rate" /></td></tr>
        <tr><td>Pay type</td><td><wx:EditBox ID="ebInspectionLaborCostPayType" runat="server" Bind="AssetInspectionLaborCost.PayType.Code" /></td></tr>
        <tr><td>Job classification</td><td><wx:EditBox ID="ebInspectionLaborCostJobClassification" runat="server" Bind="AssetInspectionLaborCost.JobClassification.Code" LookupHandler="OpenJobClassPopup" /></td></tr>
        <tr><td>Asset type</td><td><wx:DropDownBox ID="ddbCompType" runat="server" ChangeHandler="OnCompTypeChange" /></td></tr>
        <tr><td>Inspection number</td><td><wx:EditBox ID="ebInspectionNumber" runat="server" Bind="AssetInspectionLaborCost.InspectionKey" LookupHandler="OnclickAssetInspectionNumberPopup" /></td></tr>
        <tr><td>Comments</td><td><wx:HTMLComments ID="ebEmployeeOtherHTMLComments" runat="server" Bind="AssetInspectionLaborCost.Comments" /></td></tr>
        <tr><td><wx:Label ID="lblOtherSource" runat="server" Text="Source budget" /></td><td><wx:UserControlContainer ID="uccOtherSource" runat="server" Moniker="Welririx.Resources.BudgetNumberControlApplet" Bind="AssetInspectionLaborCost.SourceBudgetKey" /></td></tr>
        <tr><td><wx:Label ID="lblOtherDest" runat="server" Text="Destination budget" /></td><td><wx:UserControlContainer ID="uccOtherDest" runat="server" Moniker="Welririx.Resources.BudgetNumberControlApplet" Bind="AssetInspectionLaborCost.DestinationBudgetKey" /></td></tr>
    </table>
    <div>
        <wx:Button ID="ebEmployeeOtherButtonAddSelected" runat="server" Text="Add" Handler="AddAssetInspectionLaborCost" />
        <wx:TextButton ID="ebEmployeeOtherTextButtonAddSelected" runat="server" Text="Add selected" Handler="AddAssetInspectionLaborCost" />
    </div>
</wx:GroupBox>
<wx:Grid ID="gdAssetInspectionLaborCost" runat="server" EditHandler="EditAssetInspectionLaborCost" DeleteHandler="DeleteAssetInspectionLaborCostRecord" />
