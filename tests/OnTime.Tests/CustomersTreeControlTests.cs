using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface;
using Telrino.OnTime.UserInterface.OnTimeUtils;
using Xunit;

namespace OnTime.Tests
{
	public class CustomersTreeControlTests
	{
		/// <summary>
		/// Signs in the user of the role (1: administrators) and hosts the tree, loaded, on a form.
		/// </summary>
		private static CustomersTreeControl Host( TestDatabase db, int roleId, Action<User> settings = null )
		{
			db.Query( "INSERT INTO SecurityRoles (SecurityRoleId, RoleName) VALUES (2, 'Readers'); INSERT INTO Users (UserId, SecurityRoleId, FirstName, LastName) VALUES (1, 1, 'Ann', 'Admin'), (2, 2, 'Rita', 'Reader'); SELECT 1" );
			User user = new Users().GetByUserId( roleId, false );
			settings?.Invoke( user );
			AppDomain.CurrentDomain.SetData( "CurrentUser", user );
			Form host = new Form { Size = new Size( 400, 700 ) };
			CustomersTreeControl control = new CustomersTreeControl { Dock = DockStyle.Fill };
			host.Controls.Add( control );
			host.Show();
			control.RefreshData();
			Application.DoEvents();
			return control;
		}

		private static void AddCustomers( TestDatabase db, string customers, string contacts )
		{
			db.Query( "INSERT INTO Customers (CustomerId, CompanyName, CompanyURL) VALUES (-101, '', ''), (-201, '', '')" + customers + ";" +
				"INSERT INTO CustomerContacts (CustomerContactId, CustomerId, FirstName, LastName, Email) VALUES (-101, -101, '', 'Anonymous', ''), (-201, -201, '', 'New', '')" + contacts + "; SELECT 1" );
		}

		/// <summary>The nodes as "Customer[Contact;Contact]", a "*" after each highlighted one.</summary>
		private static string Tree( CustomersTreeControl control )
		{
			Func<TreeNode, string> text = n => n.Text + ( n.BackColor == SystemColors.ButtonFace ? "*" : "" );
			TreeView tree = FormDriver.Field<TreeView>( control, "customersTree" );
			return string.Join( " ", tree.Nodes.Cast<TreeNode>().Skip( 1 ).Select( c => text( c ) + "[" + string.Join( ";", c.Nodes.Cast<TreeNode>().Select( text ) ) + "]" ) );
		}

		private static void Search( CustomersTreeControl control, string value )
		{
			FormDriver.Field<TextBox>( control, "tbSearch" ).Text = value;
			FormDriver.Field<ToolStripButton>( control, "tsbSearch" ).PerformClick();
		}

		private static void Select( CustomersTreeControl control, string text )
		{
			TreeView tree = FormDriver.Field<TreeView>( control, "customersTree" );
			tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany( c => new[] { c }.Concat( c.Nodes.Cast<TreeNode>() ) ).First( n => n.Text == text );
			Application.DoEvents();
		}

		private static void Click( CustomersTreeControl control, string button )
		{
			FormDriver.Field<ToolStripButton>( control, button ).PerformClick();
			Application.DoEvents();
		}

		/// <summary>
		/// Acme matches "acme" by name, Beta by the e-mail of its contact Roe; Acme's own contacts
		/// show only when asked for, and a search by last name finds the contact alone.
		/// </summary>
		[Fact]
		public void ShowsCustomersWithTheirContactsAndSearchesThem()
		{
			using( TestDatabase db = new TestDatabase() )
			{
				AddCustomers( db, ", (1, 'Acme', 'acme.test'), (2, 'Beta', 'beta.test')", ", (1, 1, 'Jane', 'Doe', 'jane@a.test'), (2, 1, 'Ann', 'Smith', ''), (3, 2, 'Rick', 'Roe', 'rick@acme.test')" );
				CustomersTreeControl control = Host( db, 1 );
				Assert.Equal( "Acme[Doe, Jane;Smith, Ann] Beta[Roe, Rick]", Tree( control ) );

				Search( control, "acme" );
				Assert.Equal( "Acme*[] Beta[Roe, Rick*]", Tree( control ) );
				FormDriver.Field<CheckBox>( control, "chkShowAllContacts" ).Checked = true;
				Assert.Equal( "Acme*[Doe, Jane;Smith, Ann] Beta[Roe, Rick*]", Tree( control ) );

				ComboBox field = FormDriver.Field<ComboBox>( control, "cbSearchField" );
				Assert.Equal( new[] { "[All fields]", "Company name", "E-mail", "First name", "Last name", "Web site" }, field.Items.Cast<object>().Select( i => i.ToString() ).ToArray() );
				field.SelectedItem = field.Items.Cast<object>().First( i => i.ToString() == "Last name" );
				Assert.Equal( "", Tree( control ) );
				Search( control, "ro" );
				Assert.Equal( "Beta[Roe, Rick*]", Tree( control ) );
				control.FindForm().Close();
			}
		}
	}
}
