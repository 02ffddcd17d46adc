// Stand-in for the Asset Management module: asset inspection labor cost, asset types and
// inspection types.
using System;
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.AssetManagement
{
    public interface IAssetType : IComponent
    {
        int AssetType { get; set; }
        string Description { get; set; }
        bool HasPurchasedLicenseFamily();
    }

    public interface IAssetTypeCollection : IComponent, IEnumerable<IAssetType> { }

    public interface IAssetInspectionLaborCost : IComponent
    {
        int CostKey { get; set; }
        Employee Employee { get; }
        DateTime ChargeDateTime { get; set; }
        DateTime ChargeDateTimeEnd { get; set; }
        double HoursWorked { get; set; }
        int InspectionType { get; set; }
        IAssetType AssetType { get; }
        BudgetNumber SourceBudgetKey { get; }
        BudgetNumber DestinationBudgetKey { get; }
        Result CalculateHoursWorked(double hours, double days, double percentageHours, ref double hoursWorked);
    }
}
