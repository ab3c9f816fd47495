using System;
using System.Collections;

namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// Collection of chart items: the items added are attached to it, any change marks it (and
	/// so the chart) dirty, and named items can be found by name.
	/// </summary>
	public abstract class GraphItemCollection : CollectionBase, IGraphItem
	{
		private IGraphItem m_parent;
		private bool m_isDirty = true;
		private bool m_isAttachable = true;
		private bool m_attachItems = true;

		protected GraphItemCollection()
		{
		}

		/// <summary>
		/// attachItems false gives a view that lists items without becoming their parent.
		/// </summary>
		protected GraphItemCollection(bool attachItems)
		{
			m_attachItems = attachItems;
		}

		protected int AddItem(object item)
		{
			return List.Add(item);
		}

		protected object FindByName(string name)
		{
			foreach (object item in List)
			{
				INamedComponent named = item as INamedComponent;
				if (named != null && named.Name == name)
					return named;
			}
			return null;
		}

		protected override void OnInsertComplete(int index, object value)
		{
			IGraphItem item = value as IGraphItem;
			if (m_attachItems && item != null && item.IsAttachable)
				item.AttachParent(this);
			MarkDirty();
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			OnInsertComplete(index, newValue);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			MarkDirty();
		}

		protected override void OnClearComplete()
		{
			MarkDirty();
		}

		private void MarkDirty()
		{
			((IGraphItem)this).IsDirty = true;
		}

		/// <summary>
		/// A collection of the same type holding copies of the items.
		/// </summary>
		public virtual object Clone()
		{
			GraphItemCollection clone = (GraphItemCollection)Activator.CreateInstance(GetType(), true);
			foreach (object item in List)
			{
				ICloneable cloneable = item as ICloneable;
				clone.List.Add(cloneable != null ? cloneable.Clone() : item);
			}
			return clone;
		}

		bool IGraphItem.IsDirty
		{
			get { return m_isDirty; }
			set
			{
				m_isDirty = value;
				if (value && m_parent != null)
					m_parent.IsDirty = true;
			}
		}

		bool IGraphItem.IsAttachable
		{
			get { return m_isAttachable; }
			set { m_isAttachable = value; }
		}

		void IGraphItem.AttachParent(IGraphItem parent)
		{
			m_parent = parent;
		}

		IGraphItem IGraphItem.Parent
		{
			get { return m_parent; }
		}
	}
}
