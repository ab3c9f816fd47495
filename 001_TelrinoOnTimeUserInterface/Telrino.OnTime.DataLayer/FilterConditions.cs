/*
 * Stores filter conditions and keeps each filter's ConditionOrder values a run starting at 1.
 * Reads turn rows into FilterCondition objects through its DataRow constructor. Add and Update
 * share one parameter builder and store ConditionOrder as given, so callers choose the place. Only
 * Delete renumbers, closing the gap it leaves.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The conditions of the filters, numbered 1 to N by ConditionOrder within each filter.
	/// </summary>
	public class FilterConditions
	{
		/// <summary>
		/// Column names only; each query wraps them in SELECT and FROM.
		/// </summary>
		private const string Columns = "FilterConditionId, FilterId, ConditionOrder, IsAnd, OpenParenthesis, CloseParenthesis, FilterableColumnId, FilterOperatorId, FilterValue1, FilterValue2";

		public FilterCondition GetByFilterConditionId( int filterConditionId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + Columns + " FROM FilterConditions WHERE FilterConditionId = @id", new MySqlParameter( "@id", filterConditionId ) ) )
			{
				// An unknown id gives null, not an exception.
				return ds.Tables[0].Rows.Count == 0 ? null : new FilterCondition( ds.Tables[0].Rows[0] );
			}
		}

		/// <summary>
		/// The conditions of a filter in their order.
		/// </summary>
		public List<FilterCondition> GetByFilterId( int filterId )
		{
			List<FilterCondition> conditions = new List<FilterCondition>();
			// FilterConditionId breaks ties between equal orders, so the sequence is the same on
			// every read.
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + Columns + " FROM FilterConditions WHERE FilterId = @id ORDER BY ConditionOrder, FilterConditionId", new MySqlParameter( "@id", filterId ) ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					conditions.Add( new FilterCondition( row ) );
				}
			}
			return conditions;
		}

		public void AddFilterCondition( FilterCondition condition )
		{
			// The INSERT and LAST_INSERT_ID run in one batch, so the id read back is this row's,
			// and it is written onto the condition.
			condition.FilterConditionId = Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text,
				"INSERT INTO FilterConditions (FilterId, ConditionOrder, IsAnd, OpenParenthesis, CloseParenthesis, FilterableColumnId, FilterOperatorId, FilterValue1, FilterValue2) VALUES (@filterId, @order, @isAnd, @open, @close, @columnId, @operatorId, @value1, @value2); SELECT LAST_INSERT_ID();",
				Parameters( condition ) ) );
		}

		public void UpdateFilterCondition( FilterCondition condition )
		{
			// Every column is overwritten, FilterId included; the id only selects the row.
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text,
				"UPDATE FilterConditions SET FilterId = @filterId, ConditionOrder = @order, IsAnd = @isAnd, OpenParenthesis = @open, CloseParenthesis = @close, FilterableColumnId = @columnId, FilterOperatorId = @operatorId, FilterValue1 = @value1, FilterValue2 = @value2 WHERE FilterConditionId = @id",
				Parameters( condition ) );
		}

		/// <summary>
		/// Deletes a condition; the conditions after it move up one place, so the orders stay 1
		/// to N.
		/// </summary>
		public void Delete( int filterConditionId )
		{
			// The row is read first because the shift needs its filter and order; an unknown id
			// does nothing.
			FilterCondition condition = GetByFilterConditionId( filterConditionId );
			if( condition == null )
			{
				return;
			}
			// The UPDATE shifts only later conditions of the same filter. E.g. with orders 1, 2,
			// 3, 4, deleting condition 2 turns 3 and 4 into 2 and 3.
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM FilterConditions WHERE FilterConditionId = @id; UPDATE FilterConditions SET ConditionOrder = ConditionOrder - 1 WHERE FilterId = @filterId AND ConditionOrder > @order",
				new MySqlParameter( "@id", filterConditionId ),
				new MySqlParameter( "@filterId", condition.FilterId ),
				new MySqlParameter( "@order", condition.ConditionOrder ) );
		}

		private static MySqlParameter[] Parameters( FilterCondition condition )
		{
			return new MySqlParameter[]
			{
				new MySqlParameter( "@filterId", condition.FilterId ),
				new MySqlParameter( "@order", condition.ConditionOrder ),
				new MySqlParameter( "@isAnd", condition.IsAnd ),
				new MySqlParameter( "@open", condition.OpenParenthesis ?? string.Empty ),
				new MySqlParameter( "@close", condition.CloseParenthesis ?? string.Empty ),
				new MySqlParameter( "@columnId", condition.FilterableColumnId ),
				new MySqlParameter( "@operatorId", condition.FilterOperatorId ),
				new MySqlParameter( "@value1", condition.FilterValue1 ?? string.Empty ),
				new MySqlParameter( "@value2", condition.FilterValue2 ?? string.Empty ),
				new MySqlParameter( "@id", condition.FilterConditionId )
			};
		}
	}
}
