using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// Shows the chart designer: a dialog with the settings of the chart, or of the item chosen
	/// for quick editing, in a property grid.
	/// </summary>
	internal class DesignerDialogHost : ISGDesigner
	{
		private SharpGraph m_chart;
		private IDesignerHost m_designerHost;
		private Item m_activeItem;

		public DesignerDialogHost(SharpGraph control, IDesignerHost designerHost)
		{
			Init(control, designerHost);
		}

		public void Init(SharpGraph control, IDesignerHost designerHost, params object[] extraParameters)
		{
			m_chart = control;
			m_designerHost = designerHost;
		}

		public Item ActiveItem
		{
			get { return m_activeItem; }
			set { m_activeItem = value; }
		}

		/// <summary>
		/// The item the next designer session opens on; null opens the whole chart.
		/// </summary>
		public Item QuickEditItem
		{
			set { m_activeItem = value; }
		}

		public void DoWizard()
		{
			DoWizard(new object[0]);
		}

		public void DoWizard(object[] parameters)
		{
			ShowDialog("Chart Wizard");
		}

		public void DoDesigner(object[] parameters)
		{
			ShowDialog("Chart Designer");
		}

		private void ShowDialog(string title)
		{
			using (Form form = new Form())
			{
				form.Text = title;
				form.ClientSize = new Size(420, 520);
				form.StartPosition = FormStartPosition.CenterParent;
				PropertyGrid grid = new PropertyGrid();
				grid.Dock = DockStyle.Fill;
				grid.SelectedObject = m_activeItem != null ? (object)m_activeItem : m_chart;
				Button close = new Button();
				close.Text = "Close";
				close.Dock = DockStyle.Bottom;
				close.DialogResult = DialogResult.OK;
				form.Controls.Add(grid);
				form.Controls.Add(close);
				form.AcceptButton = close;
				form.ShowDialog(m_chart);
			}
			m_chart.Invalidate();
		}
	}
}
