<%@ Control Language="C#" Inherits="Welririx.Resources.EmployeeTimesheetTab_ServiceRequest" %>
<%-- Service Request tab: add form bound to CompList key LaborInspectionCost, and the service request labor grid. --%>
<wx:GroupBox ID="gbServiceRequest" runat="server" Text="Add service request labor">
    <table>
        <tr><td>Service request number</td><td><wx:EditBox ID="ebServiceRequestNumber" runat="server" Bind="LaborInspectionCost.ServiceRequest.RequestNumber" LookupHandler="OnServiceRequestPopup" /></td></tr>
        <tr><td>Employee ID</td><td><wx:EditBox ID="ebServiceRequestEmployeeID" runat="server" Bind="LaborInspectionCost.Employee.EmployeeID" /></td></tr>
        <tr><td>Charge date from</td><td><wx:EditBox ID="ebServiceRequestChargeDateFrom" runat="server" Bind="LaborInspectionCost.ChargeDateTimeStart" /></td></tr>
        <tr><td>Charge date to</td><td><wx:EditBox ID="ebServiceRequestChargeDateTo" runat="server" Bind="LaborInspectionCost.ChargeDateTimeEnd" /></td></tr>
        <tr><td>Hours worked</td><td><wx:EditBox ID="ebServiceRequestHoursWorked" runat="server" Bind="LaborInspectionCost.HoursWorked" /></td></tr>
        <tr><td>Rate</td><td><wx:EditBox ID="ebServiceRequestRate" runat="server" Bind="LaborInspectionCost.Rate" /></td></tr>
        <tr><td>Pay type</td><td><wx:EditBox ID="ebServiceRequestPayType" runat="server" Bind="LaborInspectionCost.PayType.Code" /></td></tr>
        <tr><td>Job classification</td><td><wx:EditBox ID="ebServiceRequestJobClassification" runat="server" Bind="LaborInspectionCost.JobClassification.Code" LookupHandler="OpenJobClassPopup" /></td></tr>
        <tr><td>Comments</td><td><wx:HTMLComments ID="ebServiceRequestHTMLComments" runat="server" Bind="LaborInspectionCost.Comments" /></td></tr>
        <tr><td><wx:Label ID="lblCRMSource" runat="server" Text="Source budget" /></td><td><wx:UserControlContainer ID="uccCRMSource" runat="server" Moniker="Welririx.Resources.BudgetNumberControlApplet" Bind="LaborInspectionCost.SourceBudgetKey" /></td></tr>
        <tr><td><wx:Label ID="lblCRMDest" runat="server" Text="Destination budget" /></td><td><wx:UserControlContainer ID="uccCRMDest" runat="server" Moniker="Welririx.Resources.BudgetNumberControlApplet" Bind="LaborInspectionCost.DestinationBudgetKey" /></td></tr>
    </table>
    <div>
        <wx:Button ID="ebServiceRequestButtonAddSelected" runat="server" Text="Add" Handler="AddServiceRequestLaborUsage" />
        <wx:TextButton ID="ebServiceRequestTextButtonAddSelected" runat="server" Text="Add selected" Handler="AddServiceRequestLaborUsage" />
    </div>
</wx:GroupBox>
<wx:Grid ID="gdServiceRequestLaborUsage" runat="server" EditHandler="EditServiceRequestLaborUsage" DeleteHandler="DeleteServiceRequestRecord" />
