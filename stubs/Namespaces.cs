// Stand-in: namespaces of the larger application that the module's files only name in `using`.
// Each gets one empty declaration so that those directives compile.
namespace Welririx.Common { }
namespace Welririx.Common.Admin.Services { }
namespace Welririx.Controls.HarmonyWebUtility { }
namespace Welririx.Web.AppServices { }
namespace Welririx.Users { }
namespace Welririx.Employees { }
namespace Welririx.CascadingDropDown { }
namespace Welririx.Harmony.Employees.Admin.Services { }
namespace Welririx.Harmony.Assets.Admin.Services { }
namespace Welririx.Harmony.ServiceRequests.Admin.Services { }
namespace Welririx.Harmony.WorkOrders.Admin.Services { }
namespace Welririx.Harmony.Core.Admin.Services { }
namespace Welririx.Collections.Admin.Services { }
namespace Welririx.Core.Admin.Services { }
namespace Welririx.CommitteeReview.Admin.Services { }
namespace Welririx.GIS { }
namespace Welririx.Utility { }
namespace Welririx.Search { }
namespace Welririx.ResourcesManager { }
