/*
 * Drives SystemOptionsForm through OK and Cancel and checks what reaches GlobalSettings. The first
 * test changes labels, flags and the lock timeout, then reads them back through GlobalSettings and
 * through a fresh form. It also checks the LabelsChanged and HtmlEditorChanged flags the form
 * exposes. The second test shows that a blank item name is refused and that Cancel leaves the
 * stored settings XML empty.
 */
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface;
using Xunit;

namespace OnTime.Tests
{
	public class SystemOptionsFormTests
	{
		[Fact]
		public void SavesTheOptionsOnOkAndTellsWhatChanged()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				using( SystemOptionsForm form = new SystemOptionsForm() )
				{
					DialogResult result = DialogResult.None;
					// ShowDialog blocks, so AnswerDialog fills in and submits the dialog while it
					// is open, and the result is captured afterwards.
					FormDriver.AnswerDialog<SystemOptionsForm>( f =>
					{
						Assert.Equal( "Defect items:", FormDriver.Field<Label>( f, "defectLabel" ).Text );
						// The trailing space is trimmed on save: "Bugs " is stored as "Bugs".
						FormDriver.Field<TextBox>( f, "defectsTextBox" ).Text = "Bugs ";
						FormDriver.Field<CheckBox>( f, "useHtmlDetailFieldsCheckBox" ).Checked = false;
						FormDriver.Field<CheckBox>( f, "showIncidentsTabCheckBox" ).Checked = false;
						FormDriver.Field<NumericUpDown>( f, "lockTimeoutNumericUpDown" ).Value = 10;
						FormDriver.Field<CheckBox>( f, "askForCommentCheckBox" ).Checked = true;
						FormDriver.Field<Button>( f, "okButton" ).PerformClick();
					}, () => result = form.ShowDialog() );
					Assert.Equal( DialogResult.OK, result );
					// Both flags are raised, one by the changed defect label and one by the HTML
					// detail fields checkbox.
					Assert.True( form.LabelsChanged );
					Assert.True( form.HtmlEditorChanged );
				}

				// Clears the cached settings so Get reads what the form saved.
				GlobalSettings.ResetCache();
				GlobalSettings gs = GlobalSettings.Get();
				Assert.Equal( new object[] { "Bugs", false, false, 10, true }, new object[] { gs.DefectPluralString, gs.UseHTMLDetailFields, gs.MainTabSettings.ShowIncidentsTab, gs.LockTimeout, gs.AskForCommentSaveWikiPages } );

				using( SystemOptionsForm form = new SystemOptionsForm() )
				{
					form.Show();
					Application.DoEvents();
					Assert.Equal( "Bugs", FormDriver.Field<TextBox>( form, "defectsTextBox" ).Text );
					Assert.False( FormDriver.Field<CheckBox>( form, "useHtmlDetailFieldsCheckBox" ).Checked );
					Assert.Equal( 10, FormDriver.Field<NumericUpDown>( form, "lockTimeoutNumericUpDown" ).Value );
					// OK with nothing changed raises neither flag.
					FormDriver.Field<Button>( form, "okButton" ).PerformClick();
					Assert.False( form.LabelsChanged || form.HtmlEditorChanged );
				}
			}
		}

		[Fact]
		public void RefusesAnEmptyNameAndCancelSavesNothing()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				using( SystemOptionsForm form = new SystemOptionsForm() )
				{
					form.Show();
					Application.DoEvents();
					// A name made only of whitespace is refused with one message box, and
					// DialogResult stays None, so the form stays open.
					FormDriver.Field<TextBox>( form, "tasksTextBox" ).Text = " ";
					FormDriver.Field<CheckBox>( form, "useVotingCheckBox" ).Checked = true;
					Assert.Equal( 1, FormDriver.AnswerMessageBoxes( DialogResult.OK, () => FormDriver.Field<Button>( form, "okButton" ).PerformClick() ) );
					Assert.Equal( DialogResult.None, form.DialogResult );
					FormDriver.Field<Button>( form, "cancelButton" ).PerformClick();
				}
				Assert.Equal( "Tasks", GlobalSettings.Get().TaskPluralString );
				Assert.False( GlobalSettings.Get().UseVoting );
				// The settings row's XML is still DBNull, so nothing was written; the values
				// asserted above are what Get returns with no stored settings.
				Assert.Equal( System.DBNull.Value, db.Query( "SELECT GlobalSettingsXml FROM GlobalSettings" ).Rows[0][0] );
			}
		}
	}
}
