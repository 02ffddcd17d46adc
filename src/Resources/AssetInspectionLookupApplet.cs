/*
 * Search applet for asset inspections that can be opened with an inspection number and an asset
 * type already chosen. The InitView overloads store these two values in applet state and then call
 * the base InitView with this applet's page URL. InitialLoad later reads that state to fill the
 * asset control and the inspection-number box, so InitView must run first. PerformSearch builds
 * its criterion from the inspection-number box. CleanUpStateSettings drops both state keys.
 */
using Welririx.UI.Web.Controls;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Search;

namespace Welririx.Resources
{
    public class AssetInspectionLookupApplet : SearchApplet
    {
        public struct ResultCodesApplet
        {
            public static long NULLComponent = 0;
            public static long FAILEDOperation = 1;
            public static long FAILEDLOAD = 2;
        }

        /// <summary>
        /// Appended to base.PagePath. For example, a PagePath of "/Resources" gives
        /// "/Resources/AssetInspectionLookup.ascx", so PagePath must not end in a slash.
        /// </summary>
        private const string m_PAGEURL = "/AssetInspectionLookup.ascx";

        /// <summary>
        /// Both keys are written by the InitView overloads, read by InitialLoad and PerformSearch,
        /// and removed in CleanUpStateSettings.
        /// </summary>
        private const string m_STATE_InspectionNumber = "InspectionNumber";
        private const string m_STATE_InspAssetType = "InspAssetType";

        protected override string PageUrl
        {
            get { return base.PagePath + m_PAGEURL; }
        }

        public AssetInspectionLookupApplet()
        {
        }

        /// <summary>
        /// Clears this applet's keys first, then lets the base class clear its own settings.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            ClearStateValue(m_STATE_InspectionNumber);
            ClearStateValue(m_STATE_InspAssetType);

            base.CleanUpStateSettings();
        }

        /// <summary>
        /// Resets both values to NullDefault.StringDefault, so nothing is pre-filled, and runs the
        /// initial search.
        /// </summary>
        public override Result InitView()
        {
            Result res = Result.Success;

            SaveStateValue(m_STATE_InspectionNumber, Welririx.Core.Business.NullDefault.StringDefault);
            SaveStateValue(m_STATE_InspAssetType, Welririx.Core.Business.NullDefault.StringDefault);

            res += base.InitView(true, true, PageUrl);

            return res;
        }

        /// <summary>
        /// Leaves the asset-type state as it is, so a value stored by an earlier call stays in
        /// effect until the state is cleaned up.
        /// </summary>
        public Result InitView(object sInspectionNumber, bool bInitialSearch)
        {
            Result res = Result.Success;

            SaveStateValue(m_STATE_InspectionNumber, sInspectionNumber);
            res += base.InitView(true, bInitialSearch, PageUrl);

            return res;
        }

        public Result InitView(object sInspectionNumber, bool bInitialSearch, object sAssetType)
        {
            Result res = Result.Success;

            SaveStateValue(m_STATE_InspectionNumber, sInspectionNumber);
            SaveStateValue(m_STATE_InspAssetType, sAssetType);

            res += base.InitView(true, bInitialSearch, PageUrl);

            return res;
        }

        /// <summary>
        /// Same as the two-argument overload, but the initial search always runs.
        /// </summary>
        public override Result InitView(object sInspectionNumber)
        {
            Result res = Result.Success;

            SaveStateValue(m_STATE_InspectionNumber, sInspectionNumber);
            res += base.InitView(true, true, PageUrl);

            return res;
        }

        protected override Result InitialLoad()
        {
            Result res = Result.Success;

            object oAssetTypeCode = GetStateValue(m_STATE_InspAssetType);

            AssetControl oAssetControl =
                            (AssetControl)FindControl("AssetControl1");
            if (oAssetControl != null)
            {
                // Only a value that casts to a number above 0 sets the asset control's type. Any
                // other value leaves the control's current type unchanged.
                if ((oAssetTypeCode != null) &&
                     (Converter.CastToInt(oAssetTypeCode) > 0))
                {
                    oAssetControl.AssetTypeValue = Converter.CastToInt(oAssetTypeCode);
                }
            }

            object oInspectionNumber = GetStateValue(m_STATE_InspectionNumber);
            // An inspection number of 0 or less leaves the search box as it is.
            if (oInspectionNumber != null &&
                Converter.CastToInt(oInspectionNumber) > 0)
            {
                EditBox ebInspectionNumber =
                        (EditBox)this.FindControl("SearchEdit_ebInspectionNumber");
                if (ebInspectionNumber != null)
                {
                    ebInspectionNumber.Text = Converter.CastToString(oInspectionNumber);
                }
            }
            // Runs after the controls are filled, so the base load sees the pre-set values.
            res += base.InitialLoad();
            return res;
        }

        public override Result ClearForm()
        {
            Result res = Result.Success;
            // Sets the asset dropdown to the entry for the null applet before the base class
            // clears the remaining fields.
            res += SetControlValueContaining("AssetControl1_ddl",
                                    "Welririx.AssetManagement.AssetControl_NULLApplet");
            res += base.ClearForm();

            return res;
        }

        protected override Result PerformSearch(DBOperativeCollection wheres,
                                                    bool substitute)
        {
            Result res = Result.Success;
            int intAssetType = Converter.CastToInt(GetStateValue(m_STATE_InspAssetType));
            // An asset type above 1 is copied into the type-code box once, and the state is then
            // set to 1 so later searches skip this step. For example, type 5 writes 5 on the first
            // search and stores 1. The second search sees 1, which is not above 1, so the box is
            // left alone.
            if (intAssetType > 1)
            {
                SetControlValueContaining("AssetControl1typecodeEB", intAssetType);
                SaveStateValue(m_STATE_InspAssetType, 1);
            }
            DBOperativeCollection ocCriteria = new DBOperativeCollection();
            int iInspectionNumber = Converter.CastToInt(GetControlValContaining("SearchEdit_ebInspectionNumber"));
            // Only numbers above 0 add a filter, as in InitialLoad, so 0 searches with no
            // inspection-number criterion.
            if (iInspectionNumber > 0)
            {
                ocCriteria.Add(new IDOperativeByCommonID("AssetManagement",
                    "AssetInspection.InspectionNumber", ComparisonOperator.Like, iInspectionNumber));
            }
            // Only the criteria built here are passed to the base search, with substitute set to
            // false.
            res += base.PerformSearch(ocCriteria, false);
            
            return res;
        }
    }
}
