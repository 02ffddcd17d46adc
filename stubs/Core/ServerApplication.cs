// Stand-in for the platform core: the application object, its string table, the current user,
// and the date and labor-usage helpers.
using System;
using System.Collections.Generic;
using System.Resources;
using Welririx.Core.Data;
using Welririx.Core.Security;

namespace Welririx.Core
{
    public static class ServerApplication
    {
        private static readonly LocalStrings s_Strings =
            new LocalStrings(new ResourceManager("Welririx.Resources.Strings", typeof(ServerApplication).Assembly));

        /// <summary>The module's string table.</summary>
        public static LocalStrings Strings { get { return s_Strings; } }

        /// <summary>A schema loader over the provider's database.</summary>
        public static SchemaLoader GetSchemaLoader(IDataProvider provider) { return new SchemaLoader(provider); }
    }

    /// <summary>The module's string table (src/Resources/Strings.resx, embedded).</summary>
    public class LocalStrings
    {
        private readonly ResourceManager m_Resources;

        public LocalStrings(ResourceManager resources) { m_Resources = resources; }

        /// <summary>Loads the text of a key, with the arguments formatted in. A missing key gives
        /// IsNoDataFound and leaves the text as it was.</summary>
        public Result LoadLocalString(ref string text, string key, params object[] args)
        {
            string value = null;
            if (!string.IsNullOrEmpty(key))
            {
                try { value = m_Resources.GetString(key); }
                catch (MissingManifestResourceException) { value = null; }
            }
            if (value == null) return Result.NoDataFound;
            text = (args != null && args.Length > 0) ? string.Format(value, args) : value;
            return Result.Success;
        }

        /// <summary>Loads the text of a key; the module is not used (one table).</summary>
        public Result LoadLocalString(ref string text, string module, string key)
        {
            return LoadLocalString(ref text, key, new object[0]);
        }
    }

    public class ResourceUsageParams { }

    /// <summary>Called once per piece of a charge range.</summary>
    public delegate Result ResourceUsageCallback(DateTime chargeStart, DateTime chargeEnd, double days, double percentageHours, ResourceUsageParams laborParams);

    public static class ResourceUsageUtils
    {
        /// <summary>
        /// Splits a charge into one piece per calendar day from dayStart to dayEnd and calls back
        /// for each: the first piece starts at chargeStart, the last ends at chargeEnd (23:59:59
        /// when chargeEnd has no time of day or is empty), the others cover the whole day. Each
        /// piece's share of the total length is passed, so the shares add up to 1.
        /// </summary>
        public static Result ResourceUsageDateAndTimeCosting(DateTime dayStart, DateTime dayEnd, DateTime chargeStart, DateTime chargeEnd, ResourceUsageParams laborParams, ResourceUsageCallback callback, ApplicationUser user)
        {
            Result r = Result.Success;
            DateTime first = dayStart.Date;
            bool endEmpty = chargeEnd.Year <= 1;
            DateTime last = (endEmpty || dayEnd.Year <= 1) ? first : dayEnd.Date;
            if (last < first) last = first;
            bool endOfDay = endEmpty || chargeEnd.TimeOfDay == TimeSpan.Zero;

            List<DateTime[]> pieces = new List<DateTime[]>();
            for (DateTime day = first; day <= last; day = day.AddDays(1))
            {
                DateTime start = day == first ? chargeStart : day;
                DateTime end = (day == last && !endOfDay) ? chargeEnd : day.AddDays(1).AddSeconds(-1);
                pieces.Add(new[] { start, end });
            }
            double total = 0;
            foreach (DateTime[] p in pieces) total += Length(p).TotalSeconds;
            foreach (DateTime[] p in pieces)
            {
                TimeSpan len = Length(p);
                double share = total > 0 ? len.TotalSeconds / total : 1.0 / pieces.Count;
                r = callback(p[0], p[1], len.TotalSeconds / 86400.0, share, laborParams);
                if (!r.IsSuccess) break;
            }
            return r;
        }

        private static TimeSpan Length(DateTime[] piece)
        {
            TimeSpan t = piece[1] - piece[0] + TimeSpan.FromSeconds(1);
            return t < TimeSpan.Zero ? TimeSpan.Zero : t;
        }
    }

    public static class DateUtils
    {
        /// <summary>The count dates from start's day plus offset, skipping Saturdays and Sundays
        /// when workDaysOnly.</summary>
        public static Result GetDays(out DateTime[] days, DateTime start, int offset, int count, bool workDaysOnly, bool includeStart, bool includeEnd, ApplicationUser user)
        {
            List<DateTime> list = new List<DateTime>();
            DateTime day = start.Date.AddDays(offset);
            while (list.Count < count)
            {
                if (!workDaysOnly || (day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday))
                    list.Add(day);
                day = day.AddDays(1);
            }
            days = list.ToArray();
            return Result.Success;
        }
    }

    public static class BaseClassUtil
    {
        /// <summary>The moniker of the inspection type component of an asset type; "" when there is none.</summary>
        public static string GetAssetInspectionTypeTableMoniker(int assetTypeKey, string suffix)
        {
            object found = SqliteProvider.Shared.Run(cmd =>
            {
                cmd.CommandText = "SELECT 1 FROM \"AssetType\" WHERE \"AssetType\" = @k";
                SqliteProvider.AddParameter(cmd, "@k", assetTypeKey);
                return cmd.ExecuteScalar();
            });
            return (found == null || found is DBNull) ? Business.NullDefault.StringDefault : "Welririx.AssetManagement.AssetInspectionType";
        }
    }
}

namespace Welririx.Core.Security
{
    /// <summary>The signed-in user. No server licence is ever purchased in this stand-in.</summary>
    [Serializable]
    public class ApplicationUser
    {
        public bool HasPurchasedServerLicense(string module) { return false; }
        /// <summary>The application's SQLite database.</summary>
        public IDataProvider GetProvider() { return SqliteProvider.Shared; }
    }
}
