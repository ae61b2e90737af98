using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace FireFormPDF.Forms2026.R_5120_1099INT_2026
{
	/// <summary>
	/// The generator of R_1099INT_2026, under the name its print classes use.
	/// </summary>
	public class Generate : R_1099INT_2026.Generate
	{
		public Generate(Stream template, bool isDraft, bool sequential) : base(template, isDraft, sequential)
		{
		}
	}

	/// <summary>
	/// The renderer of R_1099INT_2026, under the name its print classes use.
	/// </summary>
	public class Render : R_1099INT_2026.Render
	{
		public Render(List<string> files, PointF prePrintedOffset, SizeF prePrintedSizeOffset) : base(files, prePrintedOffset, prePrintedSizeOffset)
		{
		}
	}
}
