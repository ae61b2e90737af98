using System;
using System.Collections.Generic;
using System.IO;

namespace FireFormInterfaces.Forms2026
{
	/// <summary>
	/// Fills a PDF template with the forms and returns the PDF.
	/// </summary>
	public interface IPrint
	{
		Stream PrintToPDF(List<Object> forms, PrintParameters parameters);
	}

	/// <summary>
	/// Sends the filled pages to the default printer.
	/// </summary>
	public interface IPhysicalPrint
	{
		void Print(List<Object> forms, PrintParameters parameters);
	}
}
