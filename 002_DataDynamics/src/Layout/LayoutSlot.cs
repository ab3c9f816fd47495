/*
 * Nine slots, Cell0 through Cell8, each equal to its index.
 */
namespace Layout
{
	internal enum LayoutSlot
	{
		Cell0,
		Cell1,
		Cell2,
		Cell3,
		Cell4,
		Cell5,
		Cell6,
		Cell7,
		Cell8
	}
}
