// Stand-in for the Asset Management module: asset inspection labor cost, asset types and
// inspection types.
using System;
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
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

    /// <summary>
    /// An asset type (table AssetType, key column AssetType). The class cannot be named
    /// AssetType, as it has a property of that name. No asset type's licence family is ever
    /// purchased in this stand-in.
    /// </summary>
    [Serializable]
    public class AssetTypeComponent : Component, IAssetType
    {
        public int AssetType { get; set; }
        public string Description { get; set; }
        protected override string TableName { get { return "AssetType"; } }
        protected override string KeyProperty { get { return "AssetType"; } }
        protected override string IDProperty { get { return "AssetType"; } }

        /// <summary>Always false: the licence check stays in force.</summary>
        public bool HasPurchasedLicenseFamily()
        {
            return false;
        }
    }

    /// <summary>All asset types, read by Load().</summary>
    [Serializable]
    public class AssetTypeCollection : Component, IAssetTypeCollection
    {
        private const string m_Family = "AssetManagement";
        private readonly List<IAssetType> m_Items = new List<IAssetType>();

        protected override string TableName { get { return "AssetType"; } }
        protected override string KeyProperty { get { return "AssetType"; } }
        protected override string IDProperty { get { return null; } }

        /// <summary>Reads every AssetType row, ordered by key.</summary>
        public override Result Load()
        {
            Result r = Result.Success;
            m_Items.Clear();
            DBOperativeCollection oColSelect = new DBOperativeCollection();
            oColSelect.Add(new IDOperativeByCommonID(m_Family, "AssetType.AssetType"));
            oColSelect.Add(new IDOperativeByCommonID(m_Family, "AssetType.Description"));
            DataSetPager ds = null;
            r = LaborUsageSearch.Select(User, m_Family, new string[] { "AssetType" }, oColSelect, new DBOperativeCollection(), ref ds, true);
            if (r.IsSuccess && ds != null && ds.Tables.Count > 0)
            {
                foreach (System.Data.DataRow row in ds.Tables[0].Rows)
                {
                    AssetTypeComponent oType = new AssetTypeComponent();
                    oType.User = User;
                    oType.AssetType = Converter.CastToInt(row[0]);
                    oType.Description = Converter.CastToString(row[1]);
                    m_Items.Add(oType);
                }
                m_Items.Sort((a, b) => a.AssetType.CompareTo(b.AssetType));
            }
            if (r.IsSuccess && m_Items.Count == 0)
                r = Result.NoDataFound;
            return r;
        }

        public override Result Clear()
        {
            m_Items.Clear();
            return Result.Success;
        }

        public IEnumerator<IAssetType> GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// An inspection type of an asset type (table AssetInspectionType), found by its
    /// InspectionType text.
    /// </summary>
    [Serializable]
    public class AssetInspectionType : Component
    {
        public int InspectionTypeKey { get; set; }
        public string InspectionType { get; set; }
        public int AssetTypeKey { get; set; }
        public string Description { get; set; }
        protected override string KeyProperty { get { return "InspectionTypeKey"; } }
        protected override string IDProperty { get { return "InspectionType"; } }
    }

    /// <summary>
    /// Asset inspection labor (table AssetInspectionLaborCost): an employee's hours charged to
    /// an inspection of an asset type.
    /// </summary>
    [Serializable]
    public class AssetInspectionLaborCost : Component, IAssetInspectionLaborCost
    {
        private readonly Employee m_Employee = new Employee();
        private readonly PayType m_PayType = new PayType();
        private readonly JobClassification m_JobClassification = new JobClassification();
        private readonly AssetTypeComponent m_AssetType = new AssetTypeComponent();
        private readonly BudgetNumber m_SourceBudgetKey = new BudgetNumber();
        private readonly BudgetNumber m_DestinationBudgetKey = new BudgetNumber();

        public int CostKey { get; set; }
        public Employee Employee { get { return m_Employee; } }
        public DateTime ChargeDateTime { get; set; }
        public DateTime ChargeDateTimeEnd { get; set; }
        public double HoursWorked { get; set; }
        public double Rate { get; set; }
        public PayType PayType { get { return m_PayType; } }
        public JobClassification JobClassification { get { return m_JobClassification; } }
        /// <summary>The inspection number.</summary>
        public int InspectionKey { get; set; }
        /// <summary>The InspectionTypeKey of the inspection's type.</summary>
        public int InspectionType { get; set; }
        /// <summary>Column AssetTypeKey.</summary>
        public AssetTypeComponent AssetType { get { return m_AssetType; } }
        public string Comments { get; set; }
        public BudgetNumber SourceBudgetKey { get { return m_SourceBudgetKey; } }
        public BudgetNumber DestinationBudgetKey { get { return m_DestinationBudgetKey; } }

        IAssetType IAssetInspectionLaborCost.AssetType { get { return m_AssetType; } }

        protected override string KeyProperty { get { return "CostKey"; } }
        protected override string IDProperty { get { return null; } }
    }
}
