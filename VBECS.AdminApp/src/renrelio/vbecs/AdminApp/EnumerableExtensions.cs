using System;
using System.Collections.Generic;

namespace renrelio.vbecs.AdminApp
{
	internal static class EnumerableExtensions
	{
		/// <summary>
		/// Runs the action on each item in turn.
		/// </summary>
		public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
		{
			foreach (T item in items)
				action(item);
		}
	}
}
