namespace Telrino.OnTimeWinControls
{
	/// <summary>
	/// A main tab split into a list and a details pane whose height the main window sets.
	/// </summary>
	public interface ISplittable
	{
		int GroupHeight { set; }
		void UpdateGroupBoxSize();
	}
}
