<%@ Control Language="C#" Inherits="Welririx.Resources.AssetInspectionLookup" %>
<%-- View of AssetInspectionLookupApplet. AssetControl1 filters by asset type through its SearchField;
     SearchEdit_ebInspectionNumber has no SearchField because the applet adds its own filter for it.
     Picking a grid row returns cell 0 = inspection number, 1 = inspection type, 2 = asset type key. --%>
<table>
    <tr><td>Asset type</td><td><wx:AssetControl ID="AssetControl1" runat="server" SearchField="AssetInspection.AssetTypeKey" /></td></tr>
    <tr><td>Inspection number</td><td><wx:EditBox ID="SearchEdit_ebInspectionNumber" runat="server" /></td></tr>
</table>
<div>
    <wx:Button ID="btnSearch" runat="server" Text="Search" Handler="OnSearch" />
    <wx:Button ID="btnClear" runat="server" Text="Clear" Handler="ClearForm" />
</div>
<wx:Grid ID="gdAssetInspectionLookup" runat="server" SearchFamily="AssetManagement"
    SearchColumns="AssetInspection.InspectionNumber,AssetInspection.InspectionType,AssetInspection.AssetTypeKey" />
