using System;

namespace FireFormInterfaces
{
	/// <summary>
	/// The form a class works on, e.g. "1099-INT"; the host finds classes by it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class FormTypeAttribute : Attribute
	{
		public FormTypeAttribute(string formType)
		{
			FormType = formType;
		}

		public string FormType { get; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class FormYearAttribute : Attribute
	{
		public FormYearAttribute(int formYear)
		{
			FormYear = formYear;
		}

		public int FormYear { get; }
	}

	/// <summary>
	/// Marks a print class; FileName is the file name of the PDF template it fills.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class PrintAttribute : Attribute
	{
		public PrintAttribute(string fileName)
		{
			FileName = fileName;
		}

		public string FileName { get; }
	}

	/// <summary>
	/// Marks a class that stores and loads forms in the database.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class DataOperationsAttribute : Attribute
	{
	}
}
