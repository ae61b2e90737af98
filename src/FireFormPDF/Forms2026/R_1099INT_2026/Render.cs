using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using iTextSharp.text.pdf;

namespace FireFormPDF.Forms2026.R_1099INT_2026
{
	/// <summary>
	/// Prints PDF files on the default printer (through lp), fitted to pre-printed paper.
	/// </summary>
	public class Render
	{
		private readonly List<string> _files;
		private readonly PointF _prePrintedOffset;
		private readonly SizeF _prePrintedSizeOffset;

		public Render(List<string> files, PointF prePrintedOffset, SizeF prePrintedSizeOffset)
		{
			_files = files;
			_prePrintedOffset = prePrintedOffset;
			_prePrintedSizeOffset = prePrintedSizeOffset;
		}

		/// <summary>
		/// Sends each file as one print job, every page moved by the offset (points, X right,
		/// Y down) and scaled so that it grows by the size offset. Throws when lp fails; the files
		/// are deleted either way.
		/// </summary>
		public void PrintPdf()
		{
			try
			{
				foreach (string file in _files)
				{
					string fitted = Path.GetTempFileName();
					try
					{
						Generate.WritePages(fitted, new List<PdfReader> { new PdfReader(file) }, _prePrintedOffset, _prePrintedSizeOffset);
						Lp(fitted);
					}
					finally
					{
						File.Delete(fitted);
					}
				}
			}
			finally
			{
				_files.ForEach(File.Delete);
			}
		}

		private static void Lp(string file)
		{
			var start = new ProcessStartInfo("lp", new[] { file }) { RedirectStandardOutput = true, RedirectStandardError = true };
			using (var lp = Process.Start(start))
			{
				lp.StandardOutput.ReadToEnd();
				string error = lp.StandardError.ReadToEnd();
				lp.WaitForExit();
				if (lp.ExitCode != 0)
				{
					throw new Exception($"Printing {file} failed: lp exited with {lp.ExitCode}: {error}");
				}
			}
		}
	}
}
