/*
 * Wraps another property descriptor and forwards reads, resets and type information to it.
 * SetValue routes each write through the IComponentChangeService from the site of the component
 * given at construction, so a designer receives changing and changed notifications around the
 * write.
 */
namespace DataDynamics.SharpGraph
{
	using System;
	using System.ComponentModel;

	internal sealed class ComponentPropertyDescriptor : PropertyDescriptor
	{
		private PropertyDescriptor m_parent;
		private object m_component;

		public ComponentPropertyDescriptor(PropertyDescriptor parent, object component) : base(parent)
		{
			m_parent = parent;
			m_component = component;
		}

		public override bool CanResetValue(object obj)
		{
			return m_parent.CanResetValue(obj);
		}

		public override object GetValue(object obj)
		{
			return m_parent.GetValue(obj);
		}

		public override void ResetValue(object obj)
		{
			m_parent.ResetValue(obj);
		}

		public override void SetValue(object obj, object value)
		{
			// If the component has no site or the site offers no change service, the value is set
			// without notifications.
			ISite site = GetSite(m_component);
			System.ComponentModel.Design.IComponentChangeService changeService = null;

			if (site != null)
				changeService = (System.ComponentModel.Design.IComponentChangeService) site.GetService(typeof(System.ComponentModel.Design.IComponentChangeService));

			object oldVal = m_parent.GetValue(obj);

			if (changeService != null)
			{
				try
				{
					changeService.OnComponentChanging(m_component, this);
				}
				catch (System.ComponentModel.Design.CheckoutException ex)
				{
					// A canceled checkout silently drops the write; any other checkout exception
					// is rethrown.
					if (ex == System.ComponentModel.Design.CheckoutException.Canceled)
						return;
					else
						throw ex;
				}
			}

			// The finally block raises OnComponentChanged with the old value captured before the
			// write, even when the setter throws.
			try
			{
				m_parent.SetValue(obj, value);
				base.OnValueChanged(obj, EventArgs.Empty);
			}
			finally
			{
				if (changeService != null)
					changeService.OnComponentChanged(m_component, this, oldVal, value);
			}
		}

		public override bool ShouldSerializeValue(object obj)
		{
			// The value is always serialized when obj's exact type differs from the parent's
			// component type; otherwise the parent decides.
			return (obj.GetType()!=m_parent.ComponentType || m_parent.ShouldSerializeValue(obj));
		}

		public override Type ComponentType
		{
			get { return m_parent.ComponentType; }
		}

		public override bool IsReadOnly
		{
			get { return m_parent.IsReadOnly; }
		}

		public override Type PropertyType
		{
			get { return m_parent.PropertyType; }
		}
	}
}
