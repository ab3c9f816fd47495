using System;
using System.ComponentModel;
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
	/// Mono has no WPF, so it does not run there. The window is held rather than inherited, so that
	/// the main window, which keeps one in a field, still loads where WPF is missing.
	/// </summary>
	public class PlanningBoardWindow
	{
		// Held as an object, so the class (a field of the main window) loads where WPF is missing.
		private readonly object _windowObject = new Window();
		private Window _window { get { return ( Window )_windowObject; } }

		public double Width { get { return _window.Width; } set { _window.Width = value; } }
		public double Height { get { return _window.Height; } set { _window.Height = value; } }
		public double Left { get { return _window.Left; } set { _window.Left = value; } }
		public double Top { get { return _window.Top; } set { _window.Top = value; } }
		public WindowState WindowState { get { return _window.WindowState; } set { _window.WindowState = value; } }
		public WindowStartupLocation WindowStartupLocation { get { return _window.WindowStartupLocation; } set { _window.WindowStartupLocation = value; } }

		public event CancelEventHandler Closing
		{
			add { _window.Closing += value; }
			remove { _window.Closing -= value; }
		}

		public void Show()
		{
			_window.Show();
		}

		public bool Activate()
		{
			return _window.Activate();
		}

		public void Close()
		{
			_window.Close();
		}

		public static implicit operator Window( PlanningBoardWindow board )
		{
			return board._window;
		}

		public PlanningBoardWindow()
		{
			ResourceManager rm = Utils.GetResourceManager();
			GlobalSettings gs = GlobalSettings.Get();
			User user = ( User )AppDomain.CurrentDomain.GetData( "CurrentUser" );
			int projectId = user.Settings.UserView.SelectedProjectId;
			Dashboards dashboards = new Dashboards();
			_window.Title = string.Format( rm.GetString( "planningBoard_Title" ), ( projectId > 0 ? dashboards.GetProjectName( projectId ) : null ) ?? rm.GetString( "dashboard_AllProjects" ) );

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
			_window.Content = grid;
			// The size, state and place the main window opens the board with next time.
			_window.Closing += delegate
			{
				PlanningBoardSettings settings = ( ( User )AppDomain.CurrentDomain.GetData( "CurrentUser" ) ).Settings.PlanningBoardSettings;
				Rect bounds = _window.WindowState == WindowState.Normal ? new Rect( _window.Left, _window.Top, _window.Width, _window.Height ) : _window.RestoreBounds;
				settings.IsMaximized = _window.WindowState == WindowState.Maximized;
				settings.SizeWidth = ( int )bounds.Width;
				settings.SizeHeight = ( int )bounds.Height;
				settings.LocationX = ( int )bounds.Left;
				settings.LocationY = ( int )bounds.Top;
			};
		}
	}
}
