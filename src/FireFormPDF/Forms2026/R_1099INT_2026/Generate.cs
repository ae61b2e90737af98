using System.Collections.Generic;
using System.Drawing;
using System.IO;
using FireFormInterfaces.Forms2026;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace FireFormPDF.Forms2026.R_1099INT_2026
{
	/// <summary>
	/// Builds the pages of a print: one filled, flattened copy of the template per page.
	/// </summary>
	public class Generate
	{
		private readonly byte[] _template;
		private readonly bool _isDraft;
		private readonly bool _sequential;
		private readonly List<byte[]> _pages = new List<byte[]>();

		public Generate(Stream template, bool isDraft, bool sequential)
		{
			using (var buffer = new MemoryStream())
			{
				template.CopyTo(buffer);
				_template = buffer.ToArray();
			}
			_isDraft = isDraft;
			_sequential = sequential;
		}

		/// <summary>
		/// Adds a page holding the data; names that are not fields of the template are passed over.
		/// </summary>
		public void ApplyDataToPage(List<FieldData> data)
		{
			var reader = new PdfReader(_template);
			using (var output = new MemoryStream())
			{
				var stamper = new PdfStamper(reader, output);
				foreach (var field in data)
				{
					stamper.AcroFields.SetField(field.Name, field.Value);
				}
				stamper.FormFlattening = true;
				if (_isDraft)
				{
					for (int page = 1; page <= reader.NumberOfPages; page++)
					{
						StampDraft(stamper.GetOverContent(page), reader.GetPageSize(page));
					}
				}
				stamper.Close();
				_pages.Add(output.ToArray());
			}
			reader.Close();
		}

		/// <summary>
		/// Writes all pages, in order, to one file.
		/// </summary>
		public void Save(string path)
		{
			Write(path, _pages);
		}

		/// <summary>
		/// Writes temporary files to print: one with all pages when sequential, else one a page.
		/// </summary>
		public List<string> SaveToFiles()
		{
			var files = new List<string>();
			foreach (var pages in _sequential ? new List<List<byte[]>> { _pages } : _pages.ConvertAll(p => new List<byte[]> { p }))
			{
				string path = Path.GetTempFileName();
				Write(path, pages);
				files.Add(path);
			}
			return files;
		}

		private static void StampDraft(PdfContentByte content, iTextSharp.text.Rectangle size)
		{
			content.SaveState();
			content.SetGState(new PdfGState { FillOpacity = 0.3f });
			content.SetRgbColorFill(160, 160, 160);
			content.BeginText();
			content.SetFontAndSize(BaseFont.CreateFont(BaseFont.HELVETICA_BOLD, BaseFont.WINANSI, BaseFont.NOT_EMBEDDED), 120);
			content.ShowTextAligned(Element.ALIGN_CENTER, "DRAFT", size.Width / 2, size.Height / 2, 45);
			content.EndText();
			content.RestoreState();
		}

		private static void Write(string path, List<byte[]> pages)
		{
			WritePages(path, pages.ConvertAll(p => new PdfReader(p)), PointF.Empty, SizeF.Empty);
		}

		/// <summary>
		/// Writes every page of the readers to one file, each moved so that its top left corner
		/// lands at the offset (points, X right, Y down) and scaled so that it grows by the size
		/// offset. The readers are closed.
		/// </summary>
		internal static void WritePages(string path, List<PdfReader> readers, PointF offset, SizeF sizeOffset)
		{
			using (var file = new FileStream(path, FileMode.Create))
			{
				var document = new Document();
				var writer = PdfWriter.GetInstance(document, file);
				foreach (var reader in readers)
				{
					for (int i = 1; i <= reader.NumberOfPages; i++)
					{
						var size = reader.GetPageSize(i);
						document.SetPageSize(size);
						if (!document.IsOpen())
						{
							document.Open();
						}
						document.NewPage();
						float scaleX = (size.Width + sizeOffset.Width) / size.Width;
						float scaleY = (size.Height + sizeOffset.Height) / size.Height;
						// PDF's Y axis points up, so the top edge is at the page's height.
						writer.DirectContent.AddTemplate(writer.GetImportedPage(reader, i), scaleX, 0, 0, scaleY,
							offset.X, size.Height - offset.Y - scaleY * size.Height);
					}
					writer.FreeReader(reader);
					reader.Close();
				}
				document.Close();
			}
		}
	}
}
