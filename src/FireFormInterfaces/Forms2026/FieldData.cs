namespace FireFormInterfaces.Forms2026
{
	/// <summary>
	/// The value of one field of a PDF template.
	/// </summary>
	public class FieldData
	{
		public string Name { get; set; }
		public string Value { get; set; }

		public FieldData Clone()
		{
			return (FieldData)MemberwiseClone();
		}
	}
}
