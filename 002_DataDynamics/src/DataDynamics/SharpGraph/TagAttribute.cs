/*
 * Attribute with no members that can be placed on assemblies, modules, types, members, parameters
 * and return values; only its presence carries meaning.
 */
using System;
namespace DataDynamics.SharpGraph
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.Delegate | AttributeTargets.ReturnValue | AttributeTargets.Module | AttributeTargets.Assembly)]
	internal sealed class TagAttribute : Attribute
	{
	}
}
