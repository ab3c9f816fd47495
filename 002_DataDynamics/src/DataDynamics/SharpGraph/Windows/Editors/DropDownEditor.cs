/*
 * Property-grid editor that picks an enumeration value from a drop-down list. Subclasses supply
 * only PaintValueImpl, which paints a swatch for a value. The grid cell uses that swatch through
 * PaintValue. EditValue fills an owner-drawn ListBox with every value of the current value's enum
 * type and shows it through the editor service. A click closes the list, and the selection then
 * becomes the new value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DataDynamics.SharpGraph.Windows.Editors
{
	/// <summary>
	/// Drop-down list of the values of an enumeration, each painted by PaintValueImpl.
	/// </summary>
	public abstract class DropDownEditor : UITypeEditor
	{
		/// <summary>
		/// The value argument is the item to paint; currentValue is the property's present value,
		/// so a subclass can mark it.
		/// </summary>
		protected abstract void PaintValueImpl(object value, object currentValue, System.Drawing.Graphics g, System.Drawing.Rectangle bounds);

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override void PaintValue(PaintValueEventArgs e)
		{
			// The grid cell shows the current value, so the same object goes in both arguments.
			PaintValueImpl(e.Value, e.Value, e.Graphics, e.Bounds);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService service = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			// Without an editor service, with a null value or with a non-enum value, the value is
			// returned unchanged and no list is shown.
			if (service == null || value == null || !value.GetType().IsEnum)
				return value;
			ListBox list = new ListBox();
			list.DrawMode = DrawMode.OwnerDrawFixed;
			list.BorderStyle = BorderStyle.None;
			list.ItemHeight = 18;
			foreach (object item in Enum.GetValues(value.GetType()))
				list.Items.Add(item);
			list.SelectedItem = value;
			// At most 12 rows are visible; 20 values give 12 × 18 = 216 pixels, and the ListBox
			// scrolls for the rest.
			list.Height = Math.Min(list.Items.Count, 12)*list.ItemHeight;
			list.DrawItem += delegate(object sender, DrawItemEventArgs e)
				{
					// The ListBox can raise DrawItem with index -1, for instance when it is empty;
					// there is nothing to paint then.
					if (e.Index < 0)
						return;
					e.DrawBackground();
					// The swatch is 20 pixels wide and inset 2 pixels; the item's name is drawn 4
					// pixels to its right.
					System.Drawing.Rectangle swatch = new System.Drawing.Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, 20, e.Bounds.Height - 4);
					PaintValueImpl(list.Items[e.Index], value, e.Graphics, swatch);
					e.Graphics.DrawRectangle(SystemPens.WindowText, swatch);
					using (Brush brush = new SolidBrush(e.ForeColor))
						e.Graphics.DrawString(list.Items[e.Index].ToString(), e.Font, brush, swatch.Right + 4, e.Bounds.Y + 2);
				};
			list.Click += delegate { service.CloseDropDown(); };
			// DropDownControl returns only once the drop-down closes, so the selection is read
			// after the user's click.
			service.DropDownControl(list);
			// With nothing selected, the old value is kept.
			return list.SelectedItem != null ? list.SelectedItem : value;
		}
	}
}
