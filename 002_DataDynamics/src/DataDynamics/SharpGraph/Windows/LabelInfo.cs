using System.ComponentModel;
using Charting2;

namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// A point label or tooltip: its format (which may name bound data members), font and
	/// placement.
	/// </summary>
	public class LabelInfo : DrawCustomizableItem
	{
		private string m_format = string.Empty;
		private string m_internalFormat;
		private FontInfo m_font;
		private Alignment m_alignment = Alignment.Top;
		private bool m_visible;

		public LabelInfo()
		{
			Font = new FontInfo();
		}

		public string Format
		{
			get { return m_format; }
			set
			{
				m_format = value;
				m_internalFormat = null;
				NotifyOnAnyPropertyChange(value);
			}
		}

		/// <summary>
		/// The format with the data member names resolved against the bound data source.
		/// </summary>
		internal string InternalFormat
		{
			get { return m_internalFormat; }
			set { m_internalFormat = value; }
		}

		public FontInfo Font
		{
			get { return m_font; }
			set { m_font = value; NotifyOnAnyPropertyChange(value); }
		}

		public Alignment Alignment
		{
			get { return m_alignment; }
			set { m_alignment = value; NotifyOnAnyPropertyChange(value); }
		}

		[DefaultValue(false)]
		public bool Visible
		{
			get { return m_visible; }
			set { m_visible = value; NotifyOnAnyPropertyChange(value); }
		}

		/// <summary>
		/// Forgets the resolved format, so it is resolved again against the new data source.
		/// </summary>
		public void ResetDataBinding()
		{
			m_internalFormat = null;
		}

		public override object Clone()
		{
			LabelInfo clone = (LabelInfo)base.Clone();
			clone.Font = (FontInfo)m_font.Clone();
			return clone;
		}

		internal PointLabel CreatePointLabel(int generation)
		{
			PointLabel label = new PointLabel();
			label.Style = m_font.ResolveStyle(generation);
			label.Placement = (Rounding)m_alignment;
			label.AntiAliasMode = AntiAliasMode;
			label.Text = m_internalFormat != null ? m_internalFormat : m_format;
			return label;
		}
	}
}
