// The host's part, which the library leaves to the program that loads it: it finds the 1099-INT
// classes by their attributes, stores forms read from a JSON file, loads them back and prints
// them with every print class.
//   dotnet run --project examples/FireFormExample -- FORMS.json OUTDIR [--print]
// The connection string comes from FIREFORM_CONNECTION (default: this machine's database).
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.RegularExpressions;
using FireFormData.Forms2026;
using FireFormInterfaces;
using FireFormInterfaces.Forms2026;

namespace FireFormExample
{
	/// <summary>
	/// Main sets only Connection; Transaction stays null, so this host passes no transaction to the
	/// data class.
	/// </summary>
	public class DatabaseConnection : IDatabaseConnection
	{
		public SqlConnection Connection { get; set; }
		public SqlTransaction Transaction { get; set; }
	}

	public static class Program
	{
		/// <summary>
		/// A class matches only when both attributes are present and equal the expected values. A
		/// missing attribute makes ?. give null, which compares unequal, so that class is skipped.
		/// </summary>
		private static bool IsForm1099Int2026(Type type)
		{
			return type.GetCustomAttribute<FormTypeAttribute>()?.FormType == "1099-INT" && type.GetCustomAttribute<FormYearAttribute>()?.FormYear == 2026;
		}

		public static int Main(string[] args)
		{
			// Only the two positional arguments are required; --print is looked for anywhere in
			// args further down.
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: FireFormExample FORMS.json OUTDIR [--print]");
				return 2;
			}
			var forms = JsonSerializer.Deserialize<List<_1099_INT>>(File.ReadAllText(args[0]));

			string connectionString = Environment.GetEnvironmentVariable("FIREFORM_CONNECTION") ?? "Server=localhost;Database=FireForm;Integrated Security=true";
			using var sqlConnection = new SqlConnection(connectionString);
			sqlConnection.Open();
			string schema = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Forms2026", "1099-INT.sql"));
			// The script is cut at lines that hold only GO, a batch separator of SQL tools that
			// the server itself does not accept. Blank pieces are dropped, so no empty command is
			// run.
			foreach (string batch in Regex.Split(schema, @"^\s*GO\s*$", RegexOptions.Multiline).Where(b => b.Trim().Length > 0))
			{
				new SqlCommand { Connection = sqlConnection, CommandText = batch }.ExecuteNonQuery();
			}

			// Single throws unless exactly one class in the assembly of _1099_INT has
			// DataOperationsAttribute and the 2026 1099-INT attributes.
			var dataType = typeof(_1099_INT).Assembly.GetTypes().Single(t => t.GetCustomAttribute<DataOperationsAttribute>() != null && IsForm1099Int2026(t));
			var data = (IDatabaseOperations)Activator.CreateInstance(dataType);
			data.SetConnection(new DatabaseConnection { Connection = sqlConnection });
			// These are fresh objects that carry only each Id. They, not the JSON forms, go to
			// Select and then to printing, so the output shows whatever Select put into them.
			var loaded = forms.Select(f => (object)new _1099_INT { Id = f.Id }).ToList();
			var result = data.Insert(forms.Cast<object>().ToList());
			// Select runs only after Insert succeeds. A failure in either one reaches the report
			// below, which gives the exception and the SQL.
			if (result.Success)
			{
				result = data.Select(loaded);
			}
			if (!result.Success)
			{
				Console.Error.WriteLine($"{result.Exception}\n{result.Sql}");
				return 1;
			}
			foreach (_1099_INT form in loaded)
			{
				// The non-empty name parts are joined with spaces: first "Ann", last null and
				// business "Acme" give "Ann Acme". A null amount prints as nothing.
				Console.WriteLine($"{form.Id}\t{string.Join(" ", new[] { form.RECIPIENTS_first_name_, form.RECIPIENTS_last_name_, form.RECIPIENTS_businessname_ }.Where(n => !string.IsNullOrEmpty(n)))}\t{form.Interest_income_:0.00}");
			}

			Directory.CreateDirectory(args[1]);
			// With the defaults (Original, Sequential, no draft mark, no offsets), one instance
			// serves every print class.
			var parameters = new PrintParameters();
			// Each matching print class writes its own PDF into OUTDIR, under the file name its
			// PrintAttribute gives.
			foreach (var type in Assembly.Load("FireFormPDF").GetTypes().Where(t => t.GetCustomAttribute<PrintAttribute>() != null && IsForm1099Int2026(t)))
			{
				var print = Activator.CreateInstance(type);
				string path = Path.Combine(args[1], type.GetCustomAttribute<PrintAttribute>().FileName);
				using (var file = File.Create(path))
				{
					((IPrint)print).PrintToPDF(loaded, parameters).CopyTo(file);
				}
				Console.WriteLine($"wrote {path}");
				if (args.Contains("--print"))
				{
					((IPhysicalPrint)print).Print(loaded, parameters);
					Console.WriteLine($"printed {type.Name} on the default printer");
				}
			}
			return 0;
		}
	}
}
