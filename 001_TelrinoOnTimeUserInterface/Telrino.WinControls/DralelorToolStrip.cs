namespace Telrino.WinControls
{
	/// <summary>
	/// Second name of the client's tool strip (the customers tree calls it so).
	/// </summary>
	public class DralelorToolStrip : AxoToolStrip
	{
	}
}
