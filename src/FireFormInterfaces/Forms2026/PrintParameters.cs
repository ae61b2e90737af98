using System.Collections.Generic;
using System.Drawing;

namespace FireFormInterfaces.Forms2026
{
	public class PrintParameters
	{
		/// <summary>
		/// Original puts the same recipient in every slot of a page; Copy fills the slots with
		/// successive recipients.
		/// </summary>
		public enum FormKindEnum { Original, Copy }

		/// <summary>
		/// Sequential prints all pages as one job; RandomAccess sends one job a page.
		/// </summary>
		public enum PrintTypeEnum { Sequential, RandomAccess }

		public FormKindEnum FormKind { get; set; }
		public PrintTypeEnum PrintType { get; set; }
		public bool IsDraft { get; set; }
		/// <summary>
		/// Fields added to every page, named as the template's fields (e.g. PAYERS_TIN_#1).
		/// </summary>
		public List<FieldData> DefaultData { get; set; } = new List<FieldData>();
		/// <summary>
		/// How far printed pages move, in points: X to the right, Y down.
		/// </summary>
		public PointF PrePrintedOffset { get; set; }
		/// <summary>
		/// How much printed pages grow, in points.
		/// </summary>
		public SizeF PrePrintedSizeOffset { get; set; }
	}
}
