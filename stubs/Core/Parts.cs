// Stand-in for the platform's reference-data components that records refer to by key:
// departments, sections, job classes, pay, leave and labor types, budget numbers.
using System;

namespace Welririx.Core.Business
{
    /// <summary>A reference-data row with a key, a code and a description.</summary>
    [Serializable]
    public abstract class CodedPart : Component
    {
        public int Key { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        protected override string KeyProperty { get { return "Key"; } }
    }

    [Serializable] public class Department : CodedPart { }
    [Serializable] public class Section : CodedPart { }
    [Serializable] public class JobClassification : CodedPart { }
    [Serializable] public class PayType : CodedPart { }
    [Serializable] public class LeaveType : CodedPart { }
    [Serializable] public class LaborType : CodedPart { }
    [Serializable] public class BudgetNumber : CodedPart { }
}
