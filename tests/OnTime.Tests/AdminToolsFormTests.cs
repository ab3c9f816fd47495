/*
 * Drives the admin tools form against a test database. It saves the two history XSLT texts through
 * the global settings, shows the stored settings XML (XML-escaped, then SQL-encoded on request)
 * and rebuilds project paths from parent ids. A second form opened after a cache reset reads the
 * saved texts back. Settings XML that fails to load is then stored: opening the form and saving
 * each raise one message box, and the stored row keeps its value. Once the settings row is
 * deleted, the settings box shows nothing.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface;
using Xunit;

namespace OnTime.Tests
{
	public class AdminToolsFormTests
	{
		[Fact]
		public void SavesTheHistoryXsltsShowsTheStoredSettingsAndRecalculatesProjectPaths()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				// Projects 2, 5 and 7 form a chain under root 0, and 9 stands alone; a path lists
				// each ancestor id from the root down between bars, so 7 becomes |2|5|7|.
				db.Query( "INSERT INTO Projects (ProjectId, ParentId, Name) VALUES (2, 0, 'Root'), (5, 2, 'Client'), (7, 5, 'Server'), (9, 0, 'Other'); SELECT 1" );
				using( AdminToolsForm form = new AdminToolsForm() )
				{
					form.Show();
					// The form is shown and its messages pumped before any field is set, so values
					// set afterwards are not replaced when it loads.
					Application.DoEvents();
					FormDriver.Field<TextBox>( form, "defectXsltTextBox" ).Text = "<defect-history/>";
					FormDriver.Field<TextBox>( form, "taskXsltTextBox" ).Text = "it's tasks";
					FormDriver.Field<Button>( form, "saveGlobalSettingsButton" ).PerformClick();

					FormDriver.Field<Button>( form, "getGlobalSettingsButton" ).PerformClick();
					TextBox settings = FormDriver.Field<TextBox>( form, "globalSettingsTextBox" );
					// The angle brackets come back escaped, which shows the XSLT is stored as text
					// inside the settings XML.
					Assert.Contains( "<DefectHistoryXslt>&lt;defect-history/&gt;</DefectHistoryXslt>", settings.Text );
					// The apostrophe doubles only once the SQL encode button has run, so the check
					// on the encoded form comes after the click.
					FormDriver.Field<Button>( form, "sqlEncodeButton" ).PerformClick();
					Assert.Contains( "<TaskHistoryXslt>it''s tasks</TaskHistoryXslt>", settings.Text );

					TabControl tabs = FormDriver.Field<TabControl>( form, "tabControl1" );
					tabs.SelectedTab = FormDriver.Field<TabPage>( form, "projectsTabPage" );
					Application.DoEvents();
					FormDriver.Field<Button>( form, "recalculatePathsButton" ).PerformClick();
					Assert.Equal( new object[] { "|2|", "|2|5|", "|2|5|7|", "|9|" }, db.Query( "SELECT Path FROM Projects ORDER BY ProjectId" ).Rows.Cast<DataRow>().Select( r => r[0] ).ToArray() );
				}
				// Without the reset, the second form could show the cached settings instead of
				// proving the values were stored.
				GlobalSettings.ResetCache();
				using( AdminToolsForm form = new AdminToolsForm() )
				{
					form.Show();
					Application.DoEvents();
					Assert.Equal( "<defect-history/>", FormDriver.Field<TextBox>( form, "defectXsltTextBox" ).Text );
					Assert.Equal( "it's tasks", FormDriver.Field<TextBox>( form, "taskXsltTextBox" ).Text );
				}

				// Settings that fail to load are reported and not saved over; with no settings row nothing is shown.
				db.Query( "UPDATE GlobalSettings SET GlobalSettingsXml = '<GlobalSettings><IsHosted>maybe</IsHosted></GlobalSettings>'; SELECT 1" );
				GlobalSettings.ResetCache();
				using( AdminToolsForm form = new AdminToolsForm() )
				{
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => { form.Show(); Application.DoEvents(); } ) );
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => FormDriver.Field<Button>( form, "saveGlobalSettingsButton" ).PerformClick() ) );
					Assert.Contains( "maybe", ( string )db.Query( "SELECT GlobalSettingsXml FROM GlobalSettings" ).Rows[0][0] );
					db.Query( "DELETE FROM GlobalSettings; SELECT 1" );
					FormDriver.Field<Button>( form, "getGlobalSettingsButton" ).PerformClick();
					Assert.Equal( string.Empty, FormDriver.Field<TextBox>( form, "globalSettingsTextBox" ).Text );
				}
				// The settings cached by this test are cleared so that they do not reach later
				// tests.
				GlobalSettings.ResetCache();
			}
		}
	}
}
