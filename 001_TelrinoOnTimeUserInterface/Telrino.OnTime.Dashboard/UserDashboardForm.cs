/*
 * Shows one chart of the user's item counts by status, filled once when the form loads.
 * CurrentUser must be set before the form is shown, because OnLoad reads it.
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
	/// The user dashboard, a modeless window: the defects, features and tasks of every project
	/// that are assigned to the user, by status.
	/// </summary>
	public sealed class UserDashboardForm : BaseForm
	{
		private SharpGraph statusChart;

		public User CurrentUser { get; set; }

		public UserDashboardForm()
		{
			InitializeComponent();
		}

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			// Trim drops the joining space when the first or last name is empty.
			this.Text = string.Format( _rm.GetString( "userDashboard_Title" ), ( CurrentUser.FirstName + " " + CurrentUser.LastName ).Trim() );
			// A project id of 0 counts every project, and the user id keeps only items assigned to
			// that user.
			DashboardCharts.Fill( statusChart, new Dashboards().GetItemCounts( "StatusTypeId", 0, CurrentUser.UserId, CurrentUser.Settings.IncludeArchived, _rm.GetString( "None" ) ).Tables[0], _gs );
		}

		private void InitializeComponent()
		{
			this.statusChart = DashboardCharts.Create( "statusChart", _rm.GetString( "dashboard_ByStatus" ) );
			this.SuspendLayout();
			this.ClientSize = new Size( 500, 360 );
			this.Controls.Add( this.statusChart );
			this.Name = "UserDashboardForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ResumeLayout( false );
		}
	}
}
