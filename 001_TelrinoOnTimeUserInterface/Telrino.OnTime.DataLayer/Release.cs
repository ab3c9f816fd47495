using System;
using System.Collections.Generic;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A release (a row of table Releases) under its parent release (0: at the top), and the
	/// projects it is for (table ReleaseProjects), read by GetReleaseProjects.
	/// </summary>
	public class Release
	{
		public int ReleaseId { get; set; }
		public int ParentReleaseId { get; set; }
		public int ReleaseTypeId { get; set; }
		public int ReleaseStatusTypeId { get; set; }
		public string Name { get; set; } = string.Empty;
		public string Description { get; set; } = string.Empty;
		public DateTime StartDate { get; set; } = OnTimeConstants.MinValidDate;
		public DateTime DueDate { get; set; } = OnTimeConstants.MinValidDate;
		public bool IsActive { get; set; } = true;

		/// <summary>
		/// The ids of the release's projects; null until read, and then saved with the release.
		/// </summary>
		public List<int> ProjectIds { get; set; }

		public void GetReleaseProjects()
		{
			ProjectIds = new Releases().GetReleaseProjectIds( ReleaseId );
		}

		/// <summary>
		/// A new release (not stored yet) with the same values and projects.
		/// </summary>
		public Release Copy()
		{
			if( ProjectIds == null && ReleaseId > 0 )
			{
				GetReleaseProjects();
			}
			Release copy = ( Release )MemberwiseClone();
			copy.ReleaseId = 0;
			copy.ProjectIds = ProjectIds == null ? null : new List<int>( ProjectIds );
			return copy;
		}
	}
}
