<%@ Control Language="C#" Inherits="Welririx.Resources.EmployeeTimesheetTab_Summary" %>
<%-- Summary tab: one grid per charge category (the applet removes the work order and service request
     grids when their module is not licensed) and the total hours of the last search. --%>
<wx:Grid ID="gdWorkOrderLaborUsageSummary" runat="server" Caption="Work order labor" EditHandler="EditWorkOrderLaborUsage" DeleteHandler="DeleteWorkOrderLaborUsage" />
<wx:Grid ID="gdEmployeeLeaveLaborUsageSummary" runat="server" Caption="Employee leave" EditHandler="EditEmployeeLeaveLaborUsage" DeleteHandler="DeleteEmployeeLeaveLaborUsage" />
<wx:Grid ID="gdEmployeeOtherLaborUsageSummary" runat="server" Caption="Employee other time" EditHandler="EditEmployeeOtherLaborUsage" DeleteHandler="DeleteEmployeeOtherLaborUsage" />
<wx:Grid ID="gdServiceRequestLaborUsageSummary" runat="server" Caption="Service request labor" EditHandler="EditServiceRequestLaborUsage" DeleteHandler="DeleteServiceRequestLaborUsage" />
<table>
    <tr><td>Total hours</td><td><wx:EditBox ID="ebTotalHours" runat="server" ReadOnly="true" /></td></tr>
</table>
