/*
 * Three arrow kinds: None (0), Triangle (1) and Lines (2).
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
namespace DataDynamics.SharpGraph.Windows
{
	[Serializable]
	public enum ArrowType
	{
		None,
		Triangle,
		Lines
	}
}
