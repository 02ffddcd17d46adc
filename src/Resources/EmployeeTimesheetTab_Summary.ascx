<%@ Control Language="C#" Inherits="Welririx.Resources.EmployeeTimesheetTab_Summary" %>
<%-- Summary tab: one grid per charge category (the applet removes the work order and service request
     grids when their module is not licensed) and the total hours of the last search. --%>
<h4>Work order labor</h4>
<wx:Grid ID="gdWorkOrderLaborUsageSummary" runat="server" EditHandler="EditWorkOrderLaborUsage" DeleteHandler="DeleteWorkOrderLaborUsage" />
<h4>Employee leave</h4>
<wx:Grid ID="gdEmployeeLeaveLaborUsageSummary" runat="server" EditHandler="EditEmployeeLeaveLaborUsage" DeleteHandler="DeleteEmployeeLeaveLaborUsage" />
<h4>Employee other time</h4>
<wx:Grid ID="gdEmployeeOtherLaborUsageSummary" runat="server" EditHandler="EditEmployeeOtherLaborUsage" DeleteHandler="DeleteEmployeeOtherLaborUsage" />
<h4>Service request labor</h4>
<wx:Grid ID="gdServiceRequestLaborUsageSummary" runat="server" EditHandler="EditServiceRequestLaborUsage" DeleteHandler="DeleteServiceRequestLaborUsage" />
<table>
    <tr><td>Total hours</td><td><wx:EditBox ID="ebTotalHours" runat="server" ReadOnly="true" /></td></tr>
</table>
