using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using iTextSharp.text;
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
						Fit(file, fitted);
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

		private void Fit(string source, string target)
		{
			var reader = new PdfReader(source);
			using (var output = new FileStream(target, FileMode.Create))
			{
				var document = new Document();
				var writer = PdfWriter.GetInstance(document, output);
				for (int i = 1; i <= reader.NumberOfPages; i++)
				{
					var size = reader.GetPageSize(i);
					document.SetPageSize(size);
					if (i == 1)
					{
						document.Open();
					}
					document.NewPage();
					float scaleX = (size.Width + _prePrintedSizeOffset.Width) / size.Width;
					float scaleY = (size.Height + _prePrintedSizeOffset.Height) / size.Height;
					// The top left corner goes to the offset; PDF's Y axis points up.
					writer.DirectContent.AddTemplate(writer.GetImportedPage(reader, i), scaleX, 0, 0, scaleY,
						_prePrintedOffset.X, size.Height - _prePrintedOffset.Y - scaleY * size.Height);
				}
				document.Close();
			}
			reader.Close();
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
