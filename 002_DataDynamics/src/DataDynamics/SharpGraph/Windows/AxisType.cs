using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
namespace DataDynamics.SharpGraph.Windows
{
	[Serializable]
	public enum AxisType
	{
		/// <summary>
		/// Values are stored in serialized files, so do not renumber.
		/// </summary>
		Categorical = 0,
		Numerical,
		Logarithmic,
		/// <summary>
		/// The categorical type under the name the axis code gives it.
		/// </summary>
		Auto = Categorical
	}
}
