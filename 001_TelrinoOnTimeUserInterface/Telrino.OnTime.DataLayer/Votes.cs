using System;
using System.Drawing;
using MySqlConnector;
using System.Data;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The kinds of items users vote on; the numbers are the item kinds'.
	/// </summary>
	public enum VoteItemTypes
	{
		Defect = 0,
		Feature = 1,
		Task = 2,
		Incident = 3
	}

	/// <summary>
	/// A user's vote (1 to 5; 0 takes the vote back) on an item (a row of table Votes).
	/// </summary>
	public class Vote
	{
		public VoteItemTypes ItemType { get; set; }
		public int ItemId { get; set; }
		public int UserId { get; set; }
		public UserTypes UserType { get; set; }
		public int VoteNumber { get; set; }
		public DateTime VoteDate { get; set; }
	}

	/// <summary>
	/// The item a vote changed.
	/// </summary>
	public class VoteItem
	{
		public VoteItemTypes VoteItemType { get; set; }
		public int ItemId { get; set; }
	}

	public class VoteUpdatedEventArgs : EventArgs
	{
		public VoteUpdatedEventArgs( VoteItem voteItem )
		{
			VoteItem = voteItem;
		}

		public VoteItem VoteItem { get; private set; }
	}

	/// <summary>
	/// The votes on items (table Votes).
	/// </summary>
	public class Votes
	{
		/// <summary>
		/// Stores the user's vote on the item, replacing the user's earlier one; a vote of 0 takes
		/// it back. The item shown (may be null) is not needed to store it.
		/// </summary>
		public void Save( Vote vote, OnTimeItem item )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text,
				"DELETE FROM Votes WHERE ItemType = @itemType AND ItemId = @itemId AND UserId = @userId AND UserType = @userType;" +
				( vote.VoteNumber > 0 ? " INSERT INTO Votes (ItemType, ItemId, UserId, UserType, VoteNumber, VoteDate) VALUES (@itemType, @itemId, @userId, @userType, @vote, @date);" : string.Empty ),
				new MySqlParameter( "@itemType", ( int )vote.ItemType ), new MySqlParameter( "@itemId", vote.ItemId ), new MySqlParameter( "@userId", vote.UserId ),
				new MySqlParameter( "@userType", ( int )vote.UserType ), new MySqlParameter( "@vote", vote.VoteNumber ), new MySqlParameter( "@date", vote.VoteDate ) );
		}

		/// <summary>
		/// Whether the user's lists show the vote columns.
		/// </summary>
		public static bool VoteColumnShowing( User user )
		{
			foreach( Items.ItemTypes itemType in new[] { Items.ItemTypes.Defect, Items.ItemTypes.Feature } )
			{
				string settings = user.Settings.GetItemView( itemType ).WindowsData.GridSettings;
				GridSettings grid = itemType == Items.ItemTypes.Defect ? ( GridSettings )new DefectGridSettings() : new FeatureGridSettings();
				grid.SetSettings( settings );
				if( grid.FindSetting( "VoteAverage" ).IsVisible || grid.FindSetting( "VoteCount" ).IsVisible ) return true;
			}
			return false;
		}

		/// <summary>
		/// An image as wide as the column with the image drawn amount times side by side, the
		/// last one cut to its fraction (2.5: two and a half).
		/// </summary>
		public static Bitmap CreateFractionalStar( Bitmap image, decimal amount, int width )
		{
			Bitmap bitmap = new Bitmap( width, image.Height );
			using( Graphics graphics = Graphics.FromImage( bitmap ) )
			{
				int drawn = ( int )( amount * image.Width );
				for( int x = 0; x < drawn; x += image.Width )
				{
					int w = Math.Min( image.Width, drawn - x );
					graphics.DrawImage( image, new Rectangle( x, 0, w, image.Height ), new Rectangle( 0, 0, w, image.Height ), GraphicsUnit.Pixel );
				}
			}
			return bitmap;
		}
	}
}
