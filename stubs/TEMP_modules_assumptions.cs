// TEMPORARY — written by the "modules" helper; the lead DELETES THIS FILE AT MERGE.
// It stands in for UI framework members that UI-CONTRACT.md promises but the skeleton lacks:
// SearchApplet.SearchFamily / SearchColumns (protected virtual) and ContainedVisualApplet's
// ParentApplet / ContainerBind. SearchApplet and ContainedVisualApplet are not partial, so the
// members cannot be added from another file; instead each namespace that uses them gets a
// same-named pass-through class here, which name lookup prefers over the `using`d framework
// type. Once this file is gone the same code binds to the framework's real classes.
using System;

namespace Welririx.Resources
{
    /// <summary>TEMPORARY: see the top of this file.</summary>
    public abstract class SearchApplet : Welririx.Search.SearchApplet
    {
        protected virtual string SearchFamily { get { return ""; } }
        protected virtual string[] SearchColumns { get { return new string[0]; } }
    }

    /// <summary>TEMPORARY: see the top of this file.</summary>
    public abstract class ContainedVisualApplet : Welririx.UI.Web.ContainedVisualApplet
    {
        public Welririx.UI.Web.VisualApplet ParentApplet { get { throw new NotImplementedException(); } }
        public string ContainerBind { get { throw new NotImplementedException(); } }
    }
}

namespace Welririx.WorkManagement
{
    /// <summary>TEMPORARY: see the top of this file.</summary>
    public abstract class SearchApplet : Welririx.Search.SearchApplet
    {
        protected virtual string SearchFamily { get { return ""; } }
        protected virtual string[] SearchColumns { get { return new string[0]; } }
    }
}

namespace Welririx.CRM
{
    /// <summary>TEMPORARY: see the top of this file.</summary>
    public abstract class SearchApplet : Welririx.Search.SearchApplet
    {
        protected virtual string SearchFamily { get { return ""; } }
        protected virtual string[] SearchColumns { get { return new string[0]; } }
    }
}
