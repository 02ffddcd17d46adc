// Stand-in for the platform core: the application object, its string table, the current user,
// and the date and labor-usage helpers.
using System;
using Welririx.Core.Data;
using Welririx.Core.Security;

namespace Welririx.Core
{
    public static class ServerApplication
    {
        public static LocalStrings Strings { get { throw new NotImplementedException(); } }
        public static SchemaLoader GetSchemaLoader(IDataProvider provider) { throw new NotImplementedException(); }
    }

    /// <summary>The module's string table (src/Resources/Strings.resx, embedded).</summary>
    public class LocalStrings
    {
        /// <summary>Loads the text of a key, with the arguments formatted in. A missing key gives
        /// IsNoDataFound and leaves the text as it was.</summary>
        public Result LoadLocalString(ref string text, string key, params object[] args) { throw new NotImplementedException(); }
        public Result LoadLocalString(ref string text, string module, string key) { throw new NotImplementedException(); }
    }

    public class ResourceUsageParams { }

    /// <summary>Called once per piece of a charge range.</summary>
    public delegate Result ResourceUsageCallback(DateTime chargeStart, DateTime chargeEnd, double days, double percentageHours, ResourceUsageParams laborParams);

    public static class ResourceUsageUtils
    {
        public static Result ResourceUsageDateAndTimeCosting(DateTime dayStart, DateTime dayEnd, DateTime chargeStart, DateTime chargeEnd, ResourceUsageParams laborParams, ResourceUsageCallback callback, ApplicationUser user) { throw new NotImplementedException(); }
    }

    public static class DateUtils
    {
        public static Result GetDays(out DateTime[] days, DateTime start, int offset, int count, bool workDaysOnly, bool includeStart, bool includeEnd, ApplicationUser user) { throw new NotImplementedException(); }
    }

    public static class BaseClassUtil
    {
        /// <summary>The moniker of the inspection type component of an asset type; "" when there is none.</summary>
        public static string GetAssetInspectionTypeTableMoniker(int assetTypeKey, string suffix) { throw new NotImplementedException(); }
    }
}

namespace Welririx.Core.Security
{
    /// <summary>The signed-in user. No server licence is ever purchased in this stand-in.</summary>
    [Serializable]
    public class ApplicationUser
    {
        public string UserID { get; set; }
        public bool HasPurchasedServerLicense(string module) { return false; }
        public IDataProvider GetProvider() { throw new NotImplementedException(); }
    }
}
