/*
 * Creates a separate database for each instance by running the 1099-INT schema script over an open
 * connection, and makes the made-up forms that the database tests store and compare.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using FireFormData.Forms2026;
using FireFormInterfaces;

namespace FireForm.Tests
{
	/// <summary>
	/// Made-up forms, and a fresh database on the SQL Server stand-in with the schema file run.
	/// </summary>
	public class Forms : IDatabaseConnection
	{
		public SqlConnection Connection { get; }
		public SqlTransaction Transaction { get; set; }

		public Forms()
		{
			// A new Guid makes each connection string unique, and with it the database keyed by
			// that string, so tests never see each other's rows.
			Connection = new SqlConnection($"Server=localhost;Database=FireForm-{Guid.NewGuid()}");
			// Left open for the fixture's lifetime, since every command needs an open connection.
			Connection.Open();
			string schema = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Forms2026", "1099-INT.sql"));
			// Splits the script at lines that hold only GO, the batch separator that is not itself
			// T-SQL, and skips empty batches such as text after the last GO.
			foreach (string batch in Regex.Split(schema, @"^\s*GO\s*$", RegexOptions.Multiline).Where(b => b.Trim().Length > 0))
			{
				new SqlCommand { Connection = Connection, CommandText = batch }.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Each call binds a new operations object to this connection and to whatever Transaction
		/// is set then.
		/// </summary>
		public _1099_INT_DatabaseOperations Operations()
		{
			var operations = new _1099_INT_DatabaseOperations();
			operations.SetConnection(this);
			return operations;
		}

		/// <summary>
		/// id % 10 keeps the final TIN digit single: id 3 gives "12-3456783", and id 1201 gives
		/// "12-3456781".
		/// </summary>
		public static _1099_INT Form(long id)
		{
			return new _1099_INT
			{
				Id = id,
				PAYERS_TIN_ = "12-345678" + id % 10,
				PAYERS_name_1_ = "First Bank " + id,
				PAYERS_street_address_1_ = "1 Main Street",
				PAYERS_city_ = "Springfield",
				RECIPIENTS_TIN_ = "123-45-678" + id % 10,
				RECIPIENTS_first_name_ = "Pat",
				RECIPIENTS_last_name_ = "Recipient" + id,
				Interest_income_ = 1000m + id + 0.5m,
				Federal_tax_withheld_ = 12.34m,
				Tax_exempt_interest_ = null,
				FATCA_filing_requirement_ = true,
				CORRECTED_ = false,
				VOID_ = null,
			};
		}

		public static List<object> List(params long[] ids)
		{
			return ids.Select(id => (object)Form(id)).ToList();
		}

		public static List<object> Fresh(params long[] ids)
		{
			// Only the Id is set, so Select or Delete has just the key to work from.
			return ids.Select(id => (object)new _1099_INT { Id = id }).ToList();
		}
	}
}
