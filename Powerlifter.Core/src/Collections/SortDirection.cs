/*
 * Sort order for ObjectsComparer; Descending negates each comparison result.
 */
namespace Powerlifter.Collections
{
	public enum SortDirection : int
	{
		Ascending = 1,
		Descending = 2
	}
}
