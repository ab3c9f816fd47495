using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace OnTime.Tests
{
	/// <summary>
	/// Drives a form as a user would: reads its designer fields, raises the events a user's
	/// action raises, and answers the message boxes it shows.
	/// </summary>
	public static class FormDriver
	{
		public static T Field<T>( object form, string name )
		{
			return ( T )form.GetType().GetField( name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public ).GetValue( form );
		}

		/// <summary>
		/// Asserts that the strip draws each of its items (it owns them) side by side.
		/// </summary>
		public static void AssertItemsInARow( ToolStrip strip )
		{
			int right = 0;
			foreach( ToolStripItem item in strip.Items )
			{
				Xunit.Assert.Same( strip, item.Owner );
				Xunit.Assert.True( item.Bounds.Left >= right && item.Bounds.Right <= strip.Width, item.Name + " at " + item.Bounds );
				right = item.Bounds.Right;
			}
		}

		/// <summary>
		/// Finishes a label edit of a list view item as the user typing the text and pressing
		/// Enter (Escape for a null label) in the open edit box would; with no edit box open,
		/// the event is raised as the list raises it.
		/// </summary>
		public static LabelEditEventArgs EndLabelEdit( ListView list, int index, string label )
		{
			// Mono keeps the edit box in a field of the list's item area.
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
			object itemArea = typeof( ListView ).GetField( "item_control", flags ).GetValue( list );
			TextBox editBox = ( TextBox )itemArea.GetType().GetField( "edit_text_box", flags ).GetValue( itemArea );
			if( editBox != null && editBox.Visible )
			{
				editBox.Text = label ?? string.Empty;
				typeof( Control ).GetMethod( "OnKeyDown", flags ).Invoke( editBox, new object[] { new KeyEventArgs( label == null ? Keys.Escape : Keys.Return ) } );
				return null;
			}
			LabelEditEventArgs args = new LabelEditEventArgs( index, label );
			typeof( ListView ).GetMethod( "OnAfterLabelEdit", flags ).Invoke( list, new object[] { args } );
			return args;
		}

		/// <summary>
		/// Clicks a menu item as the user would, then closes the menus it is on: Mono shows the
		/// menus of an item clicked in code, and a menu left shown keeps the mouse and keyboard.
		/// </summary>
		public static void ClickMenuItem( ToolStripItem item )
		{
			List<ToolStripDropDown> menus = new List<ToolStripDropDown>();
			for( ToolStripDropDown menu = item.Owner as ToolStripDropDown; menu != null; menu = menu.OwnerItem == null ? null : menu.OwnerItem.Owner as ToolStripDropDown )
			{
				menus.Add( menu );
			}
			item.PerformClick();
			foreach( ToolStripDropDown menu in menus )
			{
				menu.Close();
			}
		}

		/// <summary>
		/// Runs an action that shows message boxes, pressing the button with the given result in
		/// each of them. Returns how many boxes were answered.
		/// </summary>
		public static int AnswerMessageBoxes( DialogResult answer, Action action )
		{
			int answered = 0;
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				foreach( Form open in Application.OpenForms )
				{
					if( open.Modal && open.GetType().Name.Contains( "MessageBox" ) )
					{
						foreach( Control c in open.Controls )
						{
							Button button = c as Button;
							// Mono's message box buttons carry their answer in their text alone.
							if( button != null && ( button.DialogResult == answer || button.Text.Replace( "&", "" ) == answer.ToString() ) )
							{
								answered++;
								button.PerformClick();
								return;
							}
						}
					}
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Stop();
				timer.Dispose();
			}
			return answered;
		}

		/// <summary>
		/// Runs an action that opens modal dialogs, handing each dialog whose type has the name to
		/// answer once it shows (answer fills it in and closes it). A failure in answer cancels
		/// the dialog and is thrown when the action returns. Returns how many were answered.
		/// </summary>
		public static int AnswerDialogs( string typeName, Action<Form> answer, Action action )
		{
			HashSet<Form> answered = new HashSet<Form>();
			Exception failure = null;
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				foreach( Form open in Application.OpenForms )
				{
					if( open.Modal && open.Visible && open.GetType().Name == typeName && answered.Add( open ) )
					{
						try
						{
							answer( open );
						}
						catch( Exception e )
						{
							failure = e;
							open.DialogResult = DialogResult.Cancel;
						}
						return;
					}
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Stop();
				timer.Dispose();
			}
			if( failure != null )
			{
				throw failure;
			}
			return answered.Count;
		}

		public static void AnswerDialog<T>( Action<T> answer, Action action ) where T : Form
		{
			AnswerDialogs( typeof( T ).Name, form => answer( ( T )form ), action );
		}
	}
}
