using System.Collections.Generic;

namespace FireFormData.Forms2026
{
	public static class ListExtensions
	{
		/// <summary>
		/// Splits the list into consecutive lists of at most chunkSize items, keeping their order.
		/// </summary>
		public static List<List<T>> ChunkBy<T>(this List<T> source, int chunkSize)
		{
			var chunks = new List<List<T>>();
			for (int i = 0; i < source.Count; i += chunkSize)
			{
				chunks.Add(source.GetRange(i, System.Math.Min(chunkSize, source.Count - i)));
			}
			return chunks;
		}
	}
}
