/*
 * Drives the import wizard from end to end against a test database. It writes a temporary CSV,
 * loads it into the preview and maps file columns and default values in the field map. It then
 * saves a template, imports, and checks the Defects rows written. A second form, set to tasks,
 * loads that template back. The helpers click the field map the way the mouse does, so each click
 * opens an in-place combo box that the next click commits. The current user is kept in AppDomain
 * data: it is set before the form is built and cleared, with the temporary file, in finally.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface;
using Xunit;

namespace OnTime.Tests
{
	public class ImportFormTests
	{
		/// <summary>
		/// Runs a protected Control method such as OnMouseUp or OnLeave by reflection, because
		/// those methods are not public. The name must match a non-public instance method of
		/// Control, or GetMethod gives null and the call throws.
		/// </summary>
		private static void Raise( Control control, string method, EventArgs e )
		{
			typeof( Control ).GetMethod( method, BindingFlags.Instance | BindingFlags.NonPublic ).Invoke( control, new object[] { e } );
		}

		/// <summary>
		/// Clicks a row of the field map in its default value column (or its file field column) as
		/// the user does; the next click commits the edit the click opens.
		/// </summary>
		private static void Click( Form form, int row, bool fileField )
		{
			ListView map = FormDriver.Field<ListView>( form, "fieldMapListView" );
			// The press before the release gives the list the focus, which closes the editor of the
			// last edit as it loses it.
			map.Focus();
			Application.DoEvents();
			// Lands 10 pixels inside the default value column, or with fileField inside the file
			// field column. For example, with columns 100 and 80 wide, a file-field click falls at
			// x 190.
			int x = map.Columns[0].Width + ( fileField ? map.Columns[1].Width : 0 ) + 10;
			// Two pixels below the row's top keeps the point inside that row rather than on the
			// line above it.
			Raise( map, "OnMouseUp", new MouseEventArgs( MouseButtons.Left, 1, x, map.GetItemRect( row ).Top + 2, 0 ) );
			Application.DoEvents();
		}

		private static void Map( Form form, int row, string fileField )
		{
			// The click opens the file field editor, and selecting the entry whose text matches
			// exactly stores the mapping for that row.
			Click( form, row, true );
			ComboBox fields = FormDriver.Field<ComboBox>( form, "fileFieldsComboBox" );
			fields.SelectedIndex = fields.FindStringExact( fileField );
			Application.DoEvents();
		}

		private static void SetDefault( Form form, int row, string value )
		{
			Click( form, row, false );
			ComboBox values = FormDriver.Field<ComboBox>( form, "valueComboBox" );
			values.SelectedIndex = values.FindStringExact( value );
			Application.DoEvents();
		}

		private static string[] MapRows( Form form )
		{
			// Each row reads as label, default value and file field joined by bars, the form the
			// assertions compare against.
			return FormDriver.Field<ListView>( form, "fieldMapListView" ).Items.Cast<ListViewItem>().Select( i => i.Text + "|" + i.SubItems[1].Text + "|" + i.SubItems[2].Text ).ToArray();
		}

		[Fact]
		public void ImportsDefectsFromAFileThroughTheFormAndKeepsTheTemplate()
		{
			string path = Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString( "N" ) + ".csv" );
			// The first data row has a quoted field with doubled quotes and a comma. The second
			// has an empty details field, a state and project that match nothing, and an owner
			// written in lower case.
			File.WriteAllText( path, "Title,Details,State,Owner,Project\r\nLogin fails,\"Says \"\"no\"\", twice\",In Progress,Bob Jones,Web\r\nCrash,,Unknown,ann smith,Nowhere\r\n", Encoding.Default );
			using( TestDatabase db = new TestDatabase() )
			{
				try
				{
					db.Query( "INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName) VALUES (1, 1, 'Ann', 'Smith'), (2, 1, 'Bob', 'Jones'); INSERT INTO Projects (ProjectId, Name, Path) VALUES (1, 'Web', '|1|'); SELECT 1" );
					// The form reads the current user from AppDomain data, so it has to be set
					// before the form is constructed.
					AppDomain.CurrentDomain.SetData( "CurrentUser", new Users().GetByUserId( 1, false ) );
					using( ImportForm form = new ImportForm() )
					{
						form.Show();
						Application.DoEvents();
						TextBox file = FormDriver.Field<TextBox>( form, "filePathTextBox" );
						file.Text = path;
						// Leaving the path box is what makes the form read the file; the preview
						// must then show the quoted field with its quotes unescaped.
						Raise( file, "OnLeave", EventArgs.Empty );
						Assert.Equal( 2, FormDriver.Field<ListView>( form, "previewListView" ).Items.Count );
						Assert.Equal( "Says \"no\", twice", FormDriver.Field<ListView>( form, "previewListView" ).Items[0].SubItems[1].Text );
						Button next = FormDriver.Field<Button>( form, "nextButton" );
						// Next leaves the file page for the field map; the same button later
						// starts the import.
						next.PerformClick();
						Map( form, 0, "Title" );
						Map( form, 1, "Details" );
						Map( form, 2, "Project" );
						Map( form, 3, "State" );
						// Status keeps its file mapping and also gets a default, which is used
						// where the file's state matches no status.
						SetDefault( form, 3, "Completed" );
						SetDefault( form, 4, "High" );
						Map( form, 5, "Owner" );
						// One more click commits the editor still open on the last row, so the map
						// shows the Completed default.
						Click( form, 0, false );
						Assert.Equal( "Status|Completed|State", MapRows( form )[3] );
						FormDriver.Field<TextBox>( form, "templateNameTextBox" ).Text = "Bug list";
						FormDriver.Field<Button>( form, "saveTemplateButton" ).PerformClick();
						// Next on the map page raises one Yes question and then one OK message.
						// The inner call answers the question and the outer call the message, and
						// each must count exactly one box.
						Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.Yes, () => next.PerformClick() ) ) ) );
						Assert.True( form.DefectsImported );
						Assert.Equal( 100, FormDriver.Field<ProgressBar>( form, "importProgressBar" ).Value );
						Assert.Equal( "2 of 2 rows imported", FormDriver.Field<Label>( form, "progressMessageLabel" ).Text );
					}
					// First row: In Progress gives status 2, and the High default gives priority
					// 3. The owner gives user 2 and Web gives project 1. Second row: the unknown
					// state falls back to status 3. The lower-case owner still finds user 1, and
					// the unknown project with no default gives 0.
					Assert.Equal( new[] { "Login fails|Says \"no\", twice|2|3|2|1", "Crash||3|3|1|0" },
						db.Query( "SELECT Name, Description, StatusTypeId, PriorityTypeId, AssignedToId, ProjectId FROM Defects ORDER BY DefectId" ).Rows.Cast<DataRow>().Select( r => string.Join( "|", r.ItemArray ) ).ToArray() );
					using( ImportForm form = new ImportForm() )
					{
						// The task field map is longer than the defect map; its seventh row,
						// Category, starts empty.
						form.ImportType = Telrino.OnTime.DataLayer.Items.ItemTypes.Task;
						form.Show();
						Application.DoEvents();
						Assert.Equal( "Category||", MapRows( form )[6] );
						FormDriver.Field<Button>( form, "nextButton" ).PerformClick();
						// The entry after the first is the template saved above.
						FormDriver.Field<ComboBox>( form, "templateComboBox" ).SelectedIndex = 1;
						FormDriver.Field<Button>( form, "loadTemplateButton" ).PerformClick();
						// Loading a defect template switches the form back to defects and restores
						// every mapping and default, blanks included.
						Assert.True( FormDriver.Field<RadioButton>( form, "importDefectsRadioButton" ).Checked );
						Assert.Equal( new[] { "Name||Title", "Description||Details", "Project||Project", "Status|Completed|State", "Priority|High|", "Assigned to||Owner", "Severity||", "Reported by||" }, MapRows( form ) );
					}
				}
				finally
				{
					// Clears the user so that later tests in the same domain don't inherit it.
					AppDomain.CurrentDomain.SetData( "CurrentUser", null );
					File.Delete( path );
				}
			}
		}
	}
}
