using System;
using System.Collections.Generic;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// Reads and writes customers (table Customers: the name and web site in columns, the portal settings kept as XML in column CustomerXml).
	/// </summary>
	public class Customers
	{
		/// <summary>The customers by name; the portal's own records (ids below 0) are left out.</summary>
		public DataSet GetAllDataSet()
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT CustomerId, CompanyName, CompanyURL FROM Customers WHERE CustomerId > 0 ORDER BY CompanyName, CustomerId" );
		}

		/// <summary>A customer not stored yet comes back new, with its id.</summary>
		public Customer GetByCustomerId( int customerId )
		{
			Customer customer = XmlRecords.Read<Customer>( "Customers", "CustomerId", "CustomerXml", customerId ) ?? new Customer();
			customer.CustomerId = customerId;
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT CompanyName, CompanyURL FROM Customers WHERE CustomerId = @id", new MySqlParameter( "@id", customerId ) ) )
			{
				if( ds.Tables[0].Rows.Count > 0 )
				{
					customer.CompanyName = ( string )ds.Tables[0].Rows[0]["CompanyName"];
					customer.CompanyURL = ( string )ds.Tables[0].Rows[0]["CompanyURL"];
				}
			}
			return customer;
		}

		public void AddCustomer( Customer customer )
		{
			object id = SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO Customers (CompanyName, CompanyURL) VALUES (@name, @url); SELECT LAST_INSERT_ID();",
				new MySqlParameter( "@name", customer.CompanyName ),
				new MySqlParameter( "@url", customer.CompanyURL ) );
			customer.CustomerId = Convert.ToInt32( id );
		}

		public void UpdateCustomer( Customer customer )
		{
			XmlRecords.Write( "Customers", "CustomerId", "CustomerXml", customer.CustomerId, customer );
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE Customers SET CompanyName = @name, CompanyURL = @url WHERE CustomerId = @id",
				new MySqlParameter( "@name", customer.CompanyName ),
				new MySqlParameter( "@url", customer.CompanyURL ),
				new MySqlParameter( "@id", customer.CustomerId ) );
		}

		/// <summary>
		/// Deletes the customer with its contacts.
		/// </summary>
		public void Delete( int customerId )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM CustomerContacts WHERE CustomerId = @id; DELETE FROM Customers WHERE CustomerId = @id", new MySqlParameter( "@id", customerId ) );
		}

		/// <summary>
		/// The number of nodes of the customers tree for the search (customers and contacts
		/// alike), and the pages of pageSize nodes they fill (0 when nothing matches).
		/// </summary>
		public TreeCountResult GetCustomersTreeCount( string searchValue, string searchField, FieldRecordTypes searchFieldType, bool showAllContactsForMatchingCustomers, int pageSize )
		{
			List<MySqlParameter> parameters = new List<MySqlParameter>();
			string nodes = TreeNodesSql( searchValue, searchField, searchFieldType, showAllContactsForMatchingCustomers, parameters );
			int nodeCount = Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, nodes + "SELECT COUNT(*) FROM nodes", parameters.ToArray() ) );
			TreeCountResult result = new TreeCountResult();
			result.NodeCount = nodeCount;
			result.PageCount = nodeCount == 0 ? 0 : ( nodeCount - 1 ) / pageSize + 1;
			return result;
		}

		/// <summary>
		/// One page of the customers tree: the customers with a node on the page (table 0:
		/// CustomerId, CompanyName, CompanyURL, CustomerIsMatch; MatchingContacts, the contacts
		/// of the search from this page on; ContactsOnPreviousPage) and the contacts on it
		/// (table 1, related to their customer as "CustomerContact", with ContactIsMatch). The
		/// nodes run by company name, each customer followed by its contacts by name. With no
		/// search value everything is listed and nothing matches; else a customer is listed when
		/// it or one of its contacts matches, a contact when it matches or, if asked, when its
		/// customer does. The field searched is a column of the record type's table; "[ALL]"
		/// searches them all.
		/// </summary>
		public DataSet GetCustomersTree( string searchValue, string searchField, FieldRecordTypes searchFieldType, bool showAllContactsForMatchingCustomers, int pageNumber, int pageSize )
		{
			List<MySqlParameter> parameters = new List<MySqlParameter>();
			string nodes = TreeNodesSql( searchValue, searchField, searchFieldType, showAllContactsForMatchingCustomers, parameters );
			long first = ( long )( pageNumber - 1 ) * pageSize;
			parameters.Add( new MySqlParameter( "@first", first ) );
			parameters.Add( new MySqlParameter( "@last", first + pageSize ) );
			DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text,
				nodes + "SELECT k.CustomerId, k.CompanyName, k.CompanyURL, k.CustomerIsMatch," +
				" (SELECT COUNT(*) FROM nodes n WHERE n.CustomerId = k.CustomerId AND n.ContactId > 0 AND n.NodeIndex > @first) AS MatchingContacts," +
				" EXISTS(SELECT 1 FROM nodes n WHERE n.CustomerId = k.CustomerId AND n.ContactId > 0 AND n.NodeIndex <= @first) AS ContactsOnPreviousPage" +
				" FROM ik k WHERE EXISTS(SELECT 1 FROM nodes n WHERE n.CustomerId = k.CustomerId AND n.NodeIndex > @first AND n.NodeIndex <= @last) ORDER BY k.CompanyName, k.CustomerId;" +
				nodes + "SELECT c.CustomerContactId, c.CustomerId, c.FirstName, c.LastName, c.Email, c.ContactIsMatch" +
				" FROM ic c JOIN nodes n ON n.ContactId = c.CustomerContactId WHERE n.NodeIndex > @first AND n.NodeIndex <= @last ORDER BY n.NodeIndex",
				parameters.ToArray() );
			SetColumnType( ds.Tables[0], "CustomerIsMatch", typeof( bool ) );
			SetColumnType( ds.Tables[0], "MatchingContacts", typeof( int ) );
			SetColumnType( ds.Tables[0], "ContactsOnPreviousPage", typeof( bool ) );
			SetColumnType( ds.Tables[1], "ContactIsMatch", typeof( bool ) );
			ds.Relations.Add( "CustomerContact", ds.Tables[0].Columns["CustomerId"], ds.Tables[1].Columns["CustomerId"], false );
			return ds;
		}

		private static readonly string[] _customerSearchColumns = { "CompanyName", "CompanyURL" };
		private static readonly string[] _contactSearchColumns = { "FirstName", "LastName", "Email" };

		/// <summary>
		/// The WITH clause of the tree's queries: the customers (ik) and contacts (ic) listed for
		/// the search, and their nodes in tree order numbered from 1 (NodeIndex; ContactId 0 for a
		/// customer's own node). The portal's records (ids below 1) are left out.
		/// </summary>
		private static string TreeNodesSql( string searchValue, string searchField, FieldRecordTypes searchFieldType, bool showAllContacts, List<MySqlParameter> parameters )
		{
			searchValue = searchValue ?? string.Empty;
			bool all = searchFieldType == FieldRecordTypes.None || searchField == "[ALL]";
			string customerMatch = Match( "c", all ? _customerSearchColumns : Array.FindAll( _customerSearchColumns, column => searchFieldType == FieldRecordTypes.Customer && column == searchField ) );
			string contactMatch = Match( "cc", all ? _contactSearchColumns : Array.FindAll( _contactSearchColumns, column => searchFieldType == FieldRecordTypes.CustomerContact && column == searchField ) );
			parameters.Add( new MySqlParameter( "@listAll", searchValue.Length == 0 ) );
			parameters.Add( new MySqlParameter( "@showAll", showAllContacts ) );
			parameters.Add( new MySqlParameter( "@pattern", "%" + searchValue.Replace( "\\", "\\\\" ).Replace( "%", "\\%" ).Replace( "_", "\\_" ) + "%" ) );
			return "WITH cm AS (SELECT c.CustomerId, c.CompanyName, c.CompanyURL, NOT @listAll AND " + customerMatch + " AS CustomerIsMatch FROM Customers c WHERE c.CustomerId > 0)," +
				" ct AS (SELECT cc.CustomerContactId, cc.CustomerId, cc.FirstName, cc.LastName, cc.Email, NOT @listAll AND " + contactMatch + " AS ContactIsMatch, cm.CustomerIsMatch" +
				" FROM CustomerContacts cc JOIN cm ON cm.CustomerId = cc.CustomerId WHERE cc.CustomerContactId > 0)," +
				" ic AS (SELECT * FROM ct WHERE @listAll OR ContactIsMatch OR (@showAll AND CustomerIsMatch))," +
				" ik AS (SELECT * FROM cm WHERE @listAll OR CustomerIsMatch OR CustomerId IN (SELECT CustomerId FROM ic))," +
				" nodes AS (SELECT CustomerId, ContactId, ROW_NUMBER() OVER (ORDER BY CompanyName, CustomerId, ContactId > 0, LastName, FirstName, ContactId) AS NodeIndex" +
				" FROM (SELECT CustomerId, CompanyName, 0 AS ContactId, '' AS LastName, '' AS FirstName FROM ik" +
				" UNION ALL SELECT ic.CustomerId, ik.CompanyName, ic.CustomerContactId, ic.LastName, ic.FirstName FROM ic JOIN ik ON ik.CustomerId = ic.CustomerId) t) ";
		}

		/// <summary>
		/// Whether one of the columns of the table alias holds the search pattern; FALSE for none.
		/// </summary>
		private static string Match( string alias, string[] columns )
		{
			if( columns.Length == 0 )
			{
				return "FALSE";
			}
			return "(" + alias + "." + string.Join( " LIKE @pattern OR " + alias + ".", columns ) + " LIKE @pattern)";
		}

		/// <summary>
		/// The server gives computed flags and counts as 64-bit numbers; the tree reads them as bool and int.
		/// </summary>
		private static void SetColumnType( DataTable table, string name, Type type )
		{
			DataColumn old = table.Columns[name];
			DataColumn column = table.Columns.Add( name + "_", type );
			foreach( DataRow row in table.Rows )
			{
				row[column] = Convert.ChangeType( row[old], type );
			}
			table.Columns.Remove( old );
			column.ColumnName = name;
		}

		/// <summary>
		/// The size of the customers tree for a search.
		/// </summary>
		public class TreeCountResult
		{
			public int NodeCount { get; set; }
			public int PageCount { get; set; }
		}
	}
}
