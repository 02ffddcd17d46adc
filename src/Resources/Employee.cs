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
		public int EmployeeKey { get; set; }
		public string EmployeeID { get; set; }
		protected override string KeyProperty { get { return "EmployeeKey"; } }
		protected override string IDProperty { get { return "EmployeeID"; } }
	}
}
