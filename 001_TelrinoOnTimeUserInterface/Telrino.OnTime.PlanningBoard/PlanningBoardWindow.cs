using System;
using System.Data;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.PlanningBoard
{
	/// <summary>
	/// The planning board, a WPF window the main window opens modeless: the features and tasks of
	/// the project selected there (with its subprojects; all projects when none is), for the user
	/// published as "CurrentUser", in a grid by status. Built against the WPF reference assemblies;
	/// Mono has no WPF, so it does not run there.
	/// </summary>
	public class PlanningBoardWindow : Window
	{
		public PlanningBoardWindow()
		{
			ResourceManager rm = Utils.GetResourceManager();
			GlobalSettings gs = GlobalSettings.Get();
			User user = ( User )AppDomain.CurrentDomain.GetData( "CurrentUser" );
			int projectId = user.Settings.UserView.SelectedProjectId;
			Dashboards dashboards = new Dashboards();
			Title = string.Format( rm.GetString( "planningBoard_Title" ), ( projectId > 0 ? dashboards.GetProjectName( projectId ) : null ) ?? rm.GetString( "dashboard_AllProjects" ) );

			DataTable items = dashboards.GetPlanningItems( projectId, user.Settings.IncludeArchived ).Tables[0];
			items.Columns.Add( "Type", typeof( string ) );
			foreach( DataRow row in items.Rows )
			{
				row["Type"] = gs.GetItemReplacementString( ( ItemTypes )Convert.ToInt32( row["ItemType"] ) );
			}
			DataGrid grid = new DataGrid();
			grid.AutoGenerateColumns = false;
			grid.IsReadOnly = true;
			foreach( string[] column in new[] { new[] { "Status", "filterColumn_Status" }, new[] { "Type", "planningBoard_Type" }, new[] { "Name", "filterColumn_Name" },
				new[] { "Priority", "filterColumn_Priority" }, new[] { "AssignedTo", "planningBoard_AssignedTo" } } )
			{
				DataGridTextColumn gridColumn = new DataGridTextColumn();
				gridColumn.Header = rm.GetString( column[1] );
				gridColumn.Binding = new Binding( column[0] );
				grid.Columns.Add( gridColumn );
			}
			grid.ItemsSource = items.DefaultView;
			Content = grid;
		}
	}
}
