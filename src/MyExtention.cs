using System.Collections.Generic;
using System.Linq;

public static class MyExtention {
	/// <summary>
	/// Same count and equal items in the same order.
	/// </summary>
	public static bool ListEqual<T> (this List<T> a, List<T> b) {
		return a.SequenceEqual (b);
	}
}
