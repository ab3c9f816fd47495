/*
 * On load, the window asks Dashboards for item counts grouped by status, priority and assignee. It
 * hands each result table to DashboardCharts, which fills one of three side-by-side charts under a
 * project title. CurrentUser and CurrentProject must be set before the form is shown, because
 * OnLoad reads them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DataDynamics.SharpGraph.Windows;
using Telrino.OnTime.DataLayer;
using Telrino.WinControls;

namespace Telrino.OnTime.Dashboard
{
	/// <summary>
	/// The project dashboard, a modeless window: the defects, features and tasks of the project
	/// (with its subprojects; all projects when none is selected) by status, by priority and by
	/// assignee, archived ones only when the user's lists show them.
	/// </summary>
	public sealed class DashboardForm : BaseForm
	{
		private Label projectLabel;
		private TableLayoutPanel chartsPanel;
		private SharpGraph statusChart;
		private SharpGraph priorityChart;
		private SharpGraph assigneeChart;

		public User CurrentUser { get; set; }
		public int CurrentProject { get; set; }

		public DashboardForm()
		{
			InitializeComponent();
		}

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			Dashboards dashboards = new Dashboards();
			// The all-projects text is shown when CurrentProject is 0 or less, or when the project
			// name comes back null.
			projectLabel.Text = ( CurrentProject > 0 ? dashboards.GetProjectName( CurrentProject ) : null ) ?? _rm.GetString( "dashboard_AllProjects" );
			string none = _rm.GetString( "None" );
			// The None text is passed along so that rows with no value in the grouping column
			// still get a label.
			DashboardCharts.Fill( statusChart, dashboards.GetItemCounts( "StatusTypeId", CurrentProject, 0, CurrentUser.Settings.IncludeArchived, none ).Tables[0], _gs );
			DashboardCharts.Fill( priorityChart, dashboards.GetItemCounts( "PriorityTypeId", CurrentProject, 0, CurrentUser.Settings.IncludeArchived, none ).Tables[0], _gs );
			DashboardCharts.Fill( assigneeChart, dashboards.GetItemCounts( "AssignedToId", CurrentProject, 0, CurrentUser.Settings.IncludeArchived, none ).Tables[0], _gs );
		}

		/// <summary>
		/// The charts share three equal percentage columns. The panel is added before the label so
		/// that, under WinForms docking order, the Fill panel takes the space left below the Top
		/// label.
		/// </summary>
		private void InitializeComponent()
		{
			this.projectLabel = new Label();
			this.chartsPanel = new TableLayoutPanel();
			this.statusChart = DashboardCharts.Create( "statusChart", _rm.GetString( "dashboard_ByStatus" ) );
			this.priorityChart = DashboardCharts.Create( "priorityChart", _rm.GetString( "dashboard_ByPriority" ) );
			this.assigneeChart = DashboardCharts.Create( "assigneeChart", _rm.GetString( "dashboard_ByAssignee" ) );
			this.SuspendLayout();
			this.projectLabel.Dock = DockStyle.Top;
			this.projectLabel.Font = new Font( this.Font, FontStyle.Bold );
			this.projectLabel.Height = 24;
			this.projectLabel.Name = "projectLabel";
			this.projectLabel.TextAlign = ContentAlignment.MiddleLeft;
			this.chartsPanel.ColumnCount = 3;
			for( int i = 0; i < 3; i++ )
				this.chartsPanel.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 33.3F ) );
			this.chartsPanel.Controls.AddRange( new Control[] { this.statusChart, this.priorityChart, this.assigneeChart } );
			this.chartsPanel.Dock = DockStyle.Fill;
			this.ClientSize = new Size( 1000, 420 );
			this.Controls.Add( this.chartsPanel );
			this.Controls.Add( this.projectLabel );
			this.Name = "DashboardForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "res_dashboard_Title";
			this.ResumeLayout( false );
		}
	}
}
