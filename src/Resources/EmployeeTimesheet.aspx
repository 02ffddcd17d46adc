<%@ Page Language="C#" Inherits="Welririx.Resources.EmployeeTimesheet" AppletMoniker="Welririx.Resources.EmployeeTimesheetApplet" %>
<%-- Employee Timesheet main page. The tab pane holds nothing but its TabPages, with no text
     (not even white space) between them: the applet's InitialLoad casts every child of the pane
     to TabPage. --%>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Employee Timesheet</title>
</head>
<body>
<form id="form1" runat="server">
<wx:NavigationBar ID="NavigationBar1" runat="server" Text="Employee Timesheet" />
<wx:GroupBox ID="GroupBox1" runat="server" Text="Search">
    <table>
        <tr><td>Employee ID</td><td><wx:EditBox ID="ebEmployeeID" runat="server" /></td></tr>
        <tr><td>Department</td><td><wx:EditBox ID="ebDepartment" runat="server" /></td></tr>
        <tr><td>Section</td><td><wx:EditBox ID="ebSection" runat="server" /></td></tr>
        <tr><td>Charge date from</td><td><wx:EditBox ID="ebChargeDateFrom" runat="server" /></td></tr>
        <tr><td>Charge date to</td><td><wx:EditBox ID="ebChargeDateTo" runat="server" /></td></tr>
    </table>
    <div>
        <wx:Button ID="button1" runat="server" Text="Search" Handler="PerformSearchWithClear" />
        <wx:Button ID="btnClear" runat="server" Text="Clear" Handler="OnClear" />
    </div>
</wx:GroupBox>
<wx:TabPane ID="tpEmployeeTimesheet" runat="server" SelectHandler="OnSelectTabPage"><wx:TabPage ID="tpSummary" runat="server" Text="Summary"
    Moniker="Welririx.Resources.EmployeeTimesheetApplet"
/><wx:TabPage ID="tpWorkOrder" runat="server" Text="Work Order"
    Moniker="Welririx.Resources.EmployeeTimesheetApplet"
    SwapHandler="SwapTab_WorkOrder"
/><wx:TabPage ID="tpServiceRequest" runat="server" Text="Service Request"
    Moniker="Welririx.Resources.EmployeeTimesheetApplet"
    SwapHandler="SwapTab_ServiceRequest"
/><wx:TabPage ID="tpEmployeeLeave" runat="server" Text="Employee Leave"
    Moniker="Welririx.Resources.EmployeeTimesheetApplet"
    SwapHandler="SwapTab_EmployeeLeave"
/><wx:TabPage ID="tpEmployeeOther" runat="server" Text="Employee Other"
    Moniker="Welririx.Resources.EmployeeTimesheetApplet"
    SwapHandler="SwapTab_EmployeeOther"
/><wx:TabPage ID="tpAssetInspectionLaborCost" runat="server" Text="Asset Inspection Labor Cost"
    Moniker="Welririx.Resources.EmployeeTimesheetApplet"
    SwapHandler="SwapTab_AssetInspectionLaborCost"
/></wx:TabPane>
</form>
</body>
</html>
