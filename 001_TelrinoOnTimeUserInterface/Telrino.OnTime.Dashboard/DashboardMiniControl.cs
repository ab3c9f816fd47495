using System;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using DataDynamics.SharpGraph.Windows;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;

namespace Telrino.OnTime.Dashboard
{
	/// <summary>
	/// The mini dashboard under the main window's trees: the defects, features and tasks of the
	/// project selected there (with its subprojects; all projects when none is) by status, for the
	/// user published as "CurrentUser". Its close button raises DashboardMiniControlClosing.
	/// </summary>
	public class DashboardMiniControl : UserControl
	{
		private readonly ResourceManager _rm = Utils.GetResourceManager();
		private Panel headerPanel;
		private Label projectLabel;
		private Button closeButton;
		private SharpGraph statusChart;
		private DataSet _data;

		public event EventHandler DashboardMiniControlClosing;

		public DashboardMiniControl()
		{
			this.headerPanel = new Panel();
			this.projectLabel = new Label();
			this.closeButton = new Button();
			this.statusChart = DashboardCharts.Create( "statusChart", null );
			this.SuspendLayout();
			this.closeButton.Dock = DockStyle.Right;
			this.closeButton.Name = "closeButton";
			this.closeButton.Text = "\u00d7";
			this.closeButton.Width = 24;
			this.closeButton.Click += new EventHandler( this.closeButton_Click );
			new ToolTip().SetToolTip( this.closeButton, _rm.GetString( "closeButton" ) );
			this.projectLabel.Dock = DockStyle.Fill;
			this.projectLabel.Name = "projectLabel";
			this.projectLabel.TextAlign = ContentAlignment.MiddleLeft;
			this.headerPanel.Controls.Add( this.projectLabel );
			this.headerPanel.Controls.Add( this.closeButton );
			this.headerPanel.Dock = DockStyle.Top;
			this.headerPanel.Height = 24;
			this.Controls.Add( this.statusChart );
			this.Controls.Add( this.headerPanel );
			this.ResumeLayout( false );
		}

		/// <summary>
		/// The item counts shown (Dashboards.GetItemCounts by status); RefreshDashboard reads them again.
		/// </summary>
		public DataSet Data
		{
			get { return _data; }
			set
			{
				_data = value;
				if( value != null )
					DashboardCharts.Fill( statusChart, value.Tables[0], GlobalSettings.Get() );
			}
		}

		public void RefreshDashboard()
		{
			User user = ( User )AppDomain.CurrentDomain.GetData( "CurrentUser" );
			int projectId = user.Settings.UserView.SelectedProjectId;
			Dashboards dashboards = new Dashboards();
			projectLabel.Text = ( projectId > 0 ? dashboards.GetProjectName( projectId ) : null ) ?? _rm.GetString( "dashboard_AllProjects" );
			Data = dashboards.GetItemCounts( "StatusTypeId", projectId, 0, user.Settings.IncludeArchived, _rm.GetString( "None" ) );
		}

		private void closeButton_Click( object sender, EventArgs e )
		{
			if( DashboardMiniControlClosing != null )
				DashboardMiniControlClosing( this, EventArgs.Empty );
		}
	}
}
