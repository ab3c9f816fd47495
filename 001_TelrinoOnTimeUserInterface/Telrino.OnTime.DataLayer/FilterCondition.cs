using System;
using System.Data;
using System.Resources;
using Telrino.Common.Utilities;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A condition of a filter: a column, an operator and its values, joined to the condition
	/// before it by AND (IsAnd) or OR, with the parentheses opened before it and closed after it.
	/// Values are stored as text: list ids joined by commas, booleans as "1" or "0", dates in
	/// the short date format; relative dates hold the count and the unit (WithinLastDateOperators),
	/// "within" the period (WithinDateOperators).
	/// </summary>
	public class FilterCondition
	{
		public int FilterConditionId { get; set; }
		public int FilterId { get; set; }
		public int ConditionOrder { get; set; }
		public bool IsAnd { get; set; } = true;
		public string OpenParenthesis { get; set; } = string.Empty;
		public string CloseParenthesis { get; set; } = string.Empty;
		public int FilterableColumnId { get; set; }
		public int FilterOperatorId { get; set; }
		public string FilterValue1 { get; set; } = string.Empty;
		public string FilterValue2 { get; set; } = string.Empty;

		public FilterCondition()
		{
		}

		internal FilterCondition( DataRow row )
		{
			FilterConditionId = ( int )row["FilterConditionId"];
			FilterId = ( int )row["FilterId"];
			ConditionOrder = ( int )row["ConditionOrder"];
			IsAnd = ( bool )row["IsAnd"];
			OpenParenthesis = ( string )row["OpenParenthesis"];
			CloseParenthesis = ( string )row["CloseParenthesis"];
			FilterableColumnId = ( int )row["FilterableColumnId"];
			FilterOperatorId = ( int )row["FilterOperatorId"];
			FilterValue1 = ( string )row["FilterValue1"];
			FilterValue2 = ( string )row["FilterValue2"];
		}

		/// <summary>
		/// The condition as read, without its AND or OR: "(Status in New, In Progress",
		/// "Created within last 3 Weeks", "Number between 1 and 5".
		/// </summary>
		public string GetDisplayString()
		{
			ResourceManager rm = Utils.GetResourceManager();
			FilterableColumn column = new FilterableColumns().GetByFilterableColumnId( FilterableColumnId );
			FilterOperator filterOperator = new FilterOperators().GetByFilterOperatorId( FilterOperatorId );
			if( column == null || filterOperator == null )
			{
				return string.Empty;
			}
			string and = Utils.GetResourceString( rm, "filterCondition_Type_Number_And", null );
			string value;
			switch( column.ColumnType )
			{
				case ColumnTypes.Boolean:
					value = Utils.GetResourceString( rm, FilterValue1 == "1" || FilterValue1 == bool.TrueString ? "true" : "false", null );
					break;
				case ColumnTypes.List:
				case ColumnTypes.MultiList:
				case ColumnTypes.Hierarchy:
					value = column.GetListNames( FilterValue1 );
					break;
				case ColumnTypes.Text:
					value = "\"" + FilterValue1 + "\"";
					break;
				default:
					switch( filterOperator.Operator )
					{
						case "within":
							value = ResourceText( rm, WithinDateOperators.GetOperators(), FilterValue1 );
							break;
						case "within last":
						case "older than":
						case "within next":
						case "beyond next":
							value = FilterValue1 + " " + ResourceText( rm, WithinLastDateOperators.GetOperators(), FilterValue2 );
							break;
						case "is empty":
							value = string.Empty;
							break;
						case "between":
							value = FilterValue1 + " " + and + " " + FilterValue2;
							break;
						default:
							value = FilterValue1;
							break;
					}
					break;
			}
			return ( OpenParenthesis + column.DisplayName + " " + Utils.GetResourceString( rm, filterOperator.ResourceName, null ) + " " + value ).TrimEnd() + CloseParenthesis;
		}

		private static string ResourceText( ResourceManager rm, DataTable operators, string operatorId )
		{
			DataRow row = operators.Rows.Find( operatorId );
			return row == null ? operatorId : Utils.GetResourceString( rm, ( string )row["ResourceName"], null );
		}
	}
}
