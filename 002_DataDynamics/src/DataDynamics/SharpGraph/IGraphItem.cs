using System;

namespace DataDynamics.SharpGraph
{
	/// <summary>
	/// Defines methods, events, and properties of graph item.
	/// </summary>
	public interface IGraphItem : ICloneable
	{
		/// <summary>
		/// Gets or sets a value indicating whether the graph item has changes that have not been saved.
		/// </summary>
		bool IsDirty
		{
			// Tracks whether the item has unsaved changes.
			get;set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether the graph item is attachable.
		/// </summary>
		bool IsAttachable
		{
			get;set;
		}

		/// <summary>
		/// Attach item to parent.
		/// </summary>
        void AttachParent(IGraphItem parent);

		/// <summary>
		/// Gets the graph item's parent.
		/// </summary>
		IGraphItem Parent
		{
			get;
		}
	}
}
