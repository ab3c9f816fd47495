/*
 * Commands start at 1; Designer and Customize both equal 6, so the two cannot be told apart by
 * value.
 */
using System;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
namespace DataDynamics.SharpGraph.Windows
{
	[Serializable]
	public enum UICommand
	{
		New = 1,
		OpenXml,
		SaveXml,
		PrintPreview,
		Copy,
		Designer,
		Customize = 6,
		Wizard,
		Clear
	}
}
