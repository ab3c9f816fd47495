using System;
using System.Collections;
using System.ComponentModel;

namespace DataDynamics.SharpGraph
{
	/// <summary>
	/// Base of the chart's object model: an item attached to a parent item, which it marks dirty
	/// when it changes.
	/// </summary>
	public abstract partial class Item : IGraphItem
	{
		private IGraphItem m_parent;
		private bool m_isDirty = true;
		private bool m_isAttachable = true;
		private Charting2.CoreFill m_coreObject;
		private int m_coreGeneration;

		protected Item()
		{
		}

		public virtual object Clone()
		{
			Item clone = (Item)MemberwiseClone();
			clone.m_parent = null;
			clone.m_coreObject = null;
			clone.m_isDirty = true;
			return clone;
		}

		#region IGraphItem

		/// <summary>
		/// Setting it marks the parent dirty as well, so a change reaches the chart.
		/// </summary>
		protected virtual bool IsDirty
		{
			get { return m_isDirty; }
			set
			{
				m_isDirty = value;
				if (value && m_parent != null)
					m_parent.IsDirty = true;
			}
		}

		bool IGraphItem.IsDirty
		{
			get { return IsDirty; }
			set { IsDirty = value; }
		}

		bool IGraphItem.IsAttachable
		{
			get { return m_isAttachable; }
			set { m_isAttachable = value; }
		}

		internal virtual void AttachParent(IGraphItem parent)
		{
			m_parent = parent;
			if (parent != null)
				IsDirty = true;
		}

		void IGraphItem.AttachParent(IGraphItem parent)
		{
			AttachParent(parent);
		}

		[Browsable(false)]
		public IGraphItem Parent
		{
			get { return m_parent; }
		}

		/// <summary>
		/// The chain of parents, the direct parent first and the root last.
		/// </summary>
		[Browsable(false)]
		public IGraphItem[] Parents
		{
			get { return GetParents(); }
		}

		internal virtual IGraphItem[] GetParents()
		{
			ArrayList parents = new ArrayList();
			for (IGraphItem p = m_parent; p != null && !parents.Contains(p); p = p.Parent)
				parents.Add(p);
			return (IGraphItem[])parents.ToArray(typeof(IGraphItem));
		}

		/// <summary>
		/// Called by every property setter: a new item value is attached to this one, and this
		/// item becomes dirty.
		/// </summary>
		protected virtual void NotifyOnAnyPropertyChange(object newValue)
		{
			IGraphItem item = newValue as IGraphItem;
			if (item != null && item != this && item.IsAttachable)
				item.AttachParent(this);
			IsDirty = true;
		}

		#endregion

		#region Engine objects

		/// <summary>
		/// The render-side object of this item; built again when the item changed or the
		/// generation differs.
		/// </summary>
		internal Charting2.CoreFill GetCoreObject(int generation)
		{
			if (m_coreObject == null || m_isDirty || generation != m_coreGeneration)
			{
				m_coreObject = ToCoreObject(generation);
				m_coreGeneration = generation;
				m_isDirty = false;
				if (this is DrawCustomizableItem)
					((DrawCustomizableItem)this).HookDrawEvents(m_coreObject);
			}
			return m_coreObject;
		}

		internal virtual Charting2.CoreFill ToCoreObject(int generation)
		{
			return null;
		}

		#endregion

	}
}
