using System;
using Welririx.Core.Business;

namespace Welririx.Resources
{
    /// <summary>
    /// An employee, found by its employee ID.
    /// </summary>
    [Serializable]
    public class Employee : Component
    {
        private readonly Department m_Department = new Department();
        private readonly Section m_Section = new Section();

        public int EmployeeKey { get; set; }
        public string EmployeeID { get; set; }
        /// <summary>The employee's department (column DepartmentKey).</summary>
        public Department Department { get { return m_Department; } }
        /// <summary>The employee's section (column SectionKey).</summary>
        public Section Section { get { return m_Section; } }
        protected override string KeyProperty { get { return "EmployeeKey"; } }
        protected override string IDProperty { get { return "EmployeeID"; } }
    }
}
