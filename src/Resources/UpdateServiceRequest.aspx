<%@ Page Language="C#" Inherits="Welririx.Resources.UpdateServiceRequest" AppletMoniker="Welririx.Resources.EmployeeTimesheetApplet" %>
<%-- Edit dialog for one service request labor row (CompList key LaborInspectionCostEdit); opened by EditServiceRequestLaborUsage. --%>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Update service request labor</title>
</head>
<body>
<form id="form1" runat="server">
<wx:NavigationBar ID="NavigationBar1" runat="server" Text="Update service request labor" />
<wx:GroupBox ID="GroupBoxLabor1" runat="server" Text="Service request labor">
    <table>
        <tr><td>Service request number</td><td><wx:EditBox ID="ebServiceRequestNumber" runat="server" Bind="LaborInspectionCostEdit.ServiceRequest.RequestNumber" LookupHandler="OnServiceRequestPopup" /></td></tr>
        <tr><td>Employee ID</td><td><wx:EditBox ID="ebServiceRequestEmployeeID" runat="server" Bind="LaborInspectionCostEdit.Employee.EmployeeID" /></td></tr>
        <tr><td>Charge date from</td><td><wx:EditBox ID="ebServiceRequestChargeDateFrom" runat="server" Bind="LaborInspectionCostEdit.ChargeDateTimeStart" /></td></tr>
        <tr><td>Charge date to</td><td><wx:EditBox ID="ebServiceRequestChargeDateTo" runat="server" Bind="LaborInspectionCostEdit.ChargeDateTimeEnd" /></td></tr>
        <tr><td>Hours worked</td><td><wx:EditBox ID="ebServiceRequestHoursWorked" runat="server" Bind="LaborInspectionCostEdit.HoursWorked" /></td></tr>
        <tr><td>Rate</td><td><wx:EditBox ID="ebServiceRequestRate" runat="server" Bind="LaborInspectionCostEdit.Rate" /></td></tr>
        <tr><td>Pay type</td><td><wx:EditBox ID="ebServiceRequestPayType" runat="server" Bind="LaborInspectionCostEdit.PayType.Code" /></td></tr>
        <tr><td>Job classification</td><td><wx:EditBox ID="ebServiceRequestJobClassification" runat="server" Bind="LaborInspectionCostEdit.JobClassification.Code" LookupHandler="OpenJobClassPopup" /></td></tr>
        <tr><td>Comments</td><td><wx:EditBox ID="LaborInspectionCostComments" runat="server" Bind="LaborInspectionCostEdit.Comments" TextMode="MultiLine" Rows="3" Columns="40" /></td></tr>
        <tr><td><wx:Label ID="lblCRMSource" runat="server" Text="Source budget" /></td><td><wx:UserControlContainer ID="uccCRMSource" runat="server" Moniker="Welririx.Resources.BudgetNumberControlApplet" Bind="LaborInspectionCostEdit.SourceBudgetKey" /></td></tr>
        <tr><td><wx:Label ID="lblCRMDest" runat="server" Text="Destination budget" /></td><td><wx:UserControlContainer ID="uccCRMDest" runat="server" Moniker="Welririx.Resources.BudgetNumberControlApplet" Bind="LaborInspectionCostEdit.DestinationBudgetKey" /></td></tr>
    </table>
</wx:GroupBox>
<div>
    <wx:Button ID="btnUpdate" runat="server" Text="Update" Handler="UpdateServiceRequestLaborUsage" />
    <wx:Button ID="btnCancel" runat="server" Text="Cancel" Handler="OnCancel" />
</div>
</form>
</body>
</html>
