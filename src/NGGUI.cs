using UnityEngine;

namespace NG
{
	/// <summary>
	/// Places a rect inside a parent rect by one of nine anchors; the rect's x and y are offsets
	/// from that anchor.
	/// </summary>
	public class NGGUI
	{
		// Column is the value % 3 (left, centre, right), row the value / 3 (top, middle, bottom).
		public enum LAYOUT
		{
			LayoutLT = 0,
			LayoutCT,
			LayoutRT,
			LayoutLC,
			LayoutCC,
			LayoutRC,
			LayoutLB,
			LayoutCB,
			LayoutRB,
		}

		/// <summary>
		/// parentRect is given in parentLayout's terms; only top-left parents are used.
		/// </summary>
		public static Rect Layout(LAYOUT parentLayout, Rect parentRect, LAYOUT layout, Rect rect)
		{
			int nColumn = (int)layout % 3;
			int nRow = (int)layout / 3;

			float x = parentRect.x + (parentRect.width - rect.width) * nColumn * 0.5f + rect.x;
			float y = parentRect.y + (parentRect.height - rect.height) * nRow * 0.5f + rect.y;
			return new Rect(x, y, rect.width, rect.height);
		}
	}
}
