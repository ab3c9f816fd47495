namespace Charting2
{
	internal enum LabelPosition
	{
		Above,
		Below,
		Center
	}
}
