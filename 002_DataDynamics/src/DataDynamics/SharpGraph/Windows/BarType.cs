/*
 * Values are set explicitly, so declaration order differs from numeric order: Cylinder is 1 and
 * Cone is 2.
 */
using System;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
namespace DataDynamics.SharpGraph.Windows
{
	[Serializable]
	public enum BarType
	{
		Bar = 0,
		Cone = 2,
		Custom = 4,
		Cylinder = 1,
		Pyramid = 3
	}
}
