/*
 * Runs the 1099-INT database operations against a database built from the schema script. Each test
 * inserts made-up forms, then reads them back into objects that carry only an Id, and compares
 * them property by property. The Forms fixture supplies the open connection and an optional
 * transaction that every operations object shares. The tests cover value kinds, culture, large
 * inserts, update, delete, TIN encryption hooks, failure results, transactions and the table-type
 * catalog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FireFormData.Forms2026;
using FireFormInterfaces.Forms2026;
using Xunit;

namespace FireForm.Tests
{
	public class DatabaseOperationsTests
	{
		/// <summary>
		/// xUnit builds a new test class instance for each test, so each test gets its own Forms
		/// and therefore its own database.
		/// </summary>
		private readonly Forms _db = new Forms();

		/// <summary>
		/// Reads every property declared on I_1099_INT through reflection from both objects;
		/// properties found only on the concrete class are not compared.
		/// </summary>
		private static void AssertSameValues(object expected, object actual)
		{
			foreach (var property in typeof(I_1099_INT).GetProperties())
			{
				Assert.Equal(property.GetValue(expected), property.GetValue(actual));
			}
		}

		[Fact]
		public void InsertThenSelectGivesBackEveryKindOfValue()
		{
			var operations = _db.Operations();
			// Forms 1 and 2 hold strings, decimals, true and false booleans, and nulls, so the
			// round trip covers each kind.
			var stored = Forms.List(1, 2);
			Assert.True(operations.Insert(stored).Success);

			// Select matches stored rows to these objects by Id and fills in their other
			// properties.
			var loaded = Forms.Fresh(1, 2);
			Assert.True(operations.Select(loaded).Success);

			AssertSameValues(stored[0], loaded[0]);
			AssertSameValues(stored[1], loaded[1]);
			var form = (_1099_INT)loaded[0];
			// Form(1) sets the amount to 1000 + 1 + 0.5, which is 1001.50; decimal equality
			// ignores scale.
			Assert.Equal(1001.50m, form.Interest_income_);
			Assert.True(form.FATCA_filing_requirement_);
			Assert.False(form.CORRECTED_);
			// These properties are null in Form, so they must come back as null rather than false
			// or zero.
			Assert.Null(form.VOID_);
			Assert.Null(form.Tax_exempt_interest_);
			Assert.Null(form.RECIPIENTS_middle_);
		}

		[Fact]
		public void AmountsKeepTheirFractionUnderACommaDecimalCulture()
		{
			var culture = System.Globalization.CultureInfo.CurrentCulture;
			// Under de-DE, 1001.50 is written as "1001,50", so any culture-dependent formatting or
			// parsing of amounts on the way would change the value.
			System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try
			{
				var operations = _db.Operations();
				Assert.True(operations.Insert(Forms.List(1)).Success);
				var loaded = Forms.Fresh(1);
				Assert.True(operations.Select(loaded).Success);
				Assert.Equal(1001.50m, ((_1099_INT)loaded[0]).Interest_income_);
			}
			finally
			{
				// Restored in finally so that later tests on this thread keep the original
				// culture.
				System.Globalization.CultureInfo.CurrentCulture = culture;
			}
		}

		[Fact]
		public void InsertOfAThousandOrMoreStoresThemAllInChunks()
		{
			var operations = _db.Operations();
			// With 1201 forms the count is past a thousand, so the insert spans more than one
			// chunk.
			var ids = Enumerable.Range(1, 1201).Select(i => (long)i).ToArray();
			Assert.True(operations.Insert(Forms.List(ids)).Success);

			var loaded = Forms.Fresh(ids);
			Assert.True(operations.Select(loaded).Success);
			// Form(id) names each recipient "Recipient" + id, so every id is checked and a lost
			// chunk would show.
			Assert.All(loaded.Cast<_1099_INT>(), f => Assert.Equal("Recipient" + f.Id, f.RECIPIENTS_last_name_));
		}

		[Fact]
		public void UpdateOverwritesEveryColumnNullsIncluded()
		{
			var operations = _db.Operations();
			operations.Insert(Forms.List(1, 2));
			var changed = Forms.Form(1);
			changed.RECIPIENTS_last_name_ = "Changed";
			// Setting the amount to null checks that Update writes nulls instead of skipping them.
			changed.Interest_income_ = null;
			changed.VOID_ = true;
			Assert.True(operations.Update(new List<object> { changed }).Success);

			var loaded = Forms.Fresh(1, 2);
			operations.Select(loaded);
			AssertSameValues(changed, loaded[0]);
			// Form 2 was not in the update list and must keep its inserted values.
			AssertSameValues(Forms.Form(2), loaded[1]);
		}

		[Fact]
		public void DeleteRemovesOnlyTheGivenForms()
		{
			var operations = _db.Operations();
			operations.Insert(Forms.List(1, 2));
			// Delete needs only the Ids, so fresh objects are enough.
			Assert.True(operations.Delete(Forms.Fresh(1)).Success);

			var loaded = Forms.Fresh(1, 2);
			Assert.True(operations.Select(loaded).Success);
			// Select still succeeds for a deleted id; the fresh object just keeps its null
			// properties.
			Assert.Null(((_1099_INT)loaded[0]).RECIPIENTS_last_name_);
			Assert.Equal("Recipient2", ((_1099_INT)loaded[1]).RECIPIENTS_last_name_);
		}

		[Fact]
		public void EncryptedTinsAreStoredOnlyInTheEncColumnsAndReadBackPlain()
		{
			// Select sends the fresh objects' null TINs through encrypt too.
			Func<string, string> encrypt = s => s == null ? null : "enc:" + new string(s.Reverse().ToArray());
			// Undoes encrypt by removing the four-character "enc:" prefix and reversing the rest;
			// for example "enc:3876543-21" becomes "12-3456783".
			Func<string, string> decrypt = s => new string(s.Substring(4).Reverse().ToArray());
			var writer = _db.Operations();
			writer.SetEncryptionMethods(encrypt, decrypt);
			Assert.True(writer.Insert(Forms.List(3)).Success);

			var loaded = Forms.Fresh(3);
			writer.Select(loaded);
			// Form(3) ends both TINs with 3 % 10, so decryption must give back exactly these.
			Assert.Equal("12-3456783", ((_1099_INT)loaded[0]).PAYERS_TIN_);
			Assert.Equal("123-45-6783", ((_1099_INT)loaded[0]).RECIPIENTS_TIN_);

			// Without decryption the plain columns come back as stored: empty.
			var plain = Forms.Fresh(3);
			_db.Operations().Select(plain);
			Assert.Equal("", ((_1099_INT)plain[0]).PAYERS_TIN_);
			Assert.Equal("", ((_1099_INT)plain[0]).RECIPIENTS_TIN_);

			// Decryption is handed the _enc columns' stored text.
			var stored = new List<string>();
			var reader = _db.Operations();
			// Encrypt is null here, so only decryption runs, and it records each value it is
			// handed.
			reader.SetEncryptionMethods(null, s => { stored.Add(s); return s; });
			reader.Select(Forms.Fresh(3));
			// The expected order is the payer TIN first, then the recipient TIN.
			Assert.Equal(new[] { encrypt("12-3456783"), encrypt("123-45-6783") }, stored);
		}

		[Fact]
		public void InsertOfAStoredIdFailsWithTheExceptionAndTheSql()
		{
			var operations = _db.Operations();
			operations.Insert(Forms.List(1));
			// Form 2 comes before the duplicate Id 1 in the list.
			var result = operations.Insert(Forms.List(2, 1));

			Assert.False(result.Success);
			Assert.Contains("PRIMARY KEY", result.Exception.Message);
			Assert.StartsWith("INSERT INTO [Forms2026].[1099-INT] ([Id], ", result.Sql);
			var loaded = Forms.Fresh(2);
			operations.Select(loaded);
			// Form 2 was not kept either, so the failed insert stored none of its forms.
			Assert.Null(((_1099_INT)loaded[0]).RECIPIENTS_last_name_);
		}

		[Fact]
		public void StatementsJoinTheCallersTransaction()
		{
			// The fixture's transaction must be set before Operations runs, because SqlCommand.Run
			// rejects a command whose transaction differs from the connection's pending one.
			_db.Transaction = _db.Connection.BeginTransaction();
			var operations = _db.Operations();
			Assert.True(operations.Insert(Forms.List(1)).Success);
			// Rollback runs the undo log newest first and removes the inserted row.
			_db.Transaction.Rollback();

			// After Rollback the connection has no pending transaction, so a command still
			// carrying the old one would be rejected.
			_db.Transaction = null;
			var loaded = Forms.Fresh(1);
			_db.Operations().Select(loaded);
			Assert.Null(((_1099_INT)loaded[0]).RECIPIENTS_last_name_);
		}

		[Fact]
		public void DataMethodsBeforeSetConnectionThrow()
		{
			// No SetConnection is called; Assert.Throws<Exception> needs exactly Exception, not a
			// subclass.
			var operations = new _1099_INT_DatabaseOperations();
			Assert.Throws<Exception>(() => operations.Insert(Forms.List(1)));
			Assert.Throws<Exception>(() => operations.Select(Forms.List(1)));
			Assert.Throws<Exception>(() => operations.Update(Forms.List(1)));
			Assert.Throws<Exception>(() => operations.Delete(Forms.List(1)));
		}

		[Fact]
		public void TableTypeColumnsAndOperableItems()
		{
			var operations = _db.Operations();
			var columns = operations.GetTableParameterColumnNames("Forms2026", "1099-INT_tbl");
			Assert.Equal("Id", columns[0]);
			Assert.Contains("PAYERS_TIN__enc", columns);
			// The table type has 58 columns, including Id and the encrypted _enc columns.
			Assert.Equal(58, columns.Count);

			var form = Forms.Form(1);
			// Only the _1099_INT item is kept, and it is the same instance, so default equality
			// holds.
			Assert.Equal(new List<object> { form }, operations.ExtractOperableItems(new List<object> { "text", form, 5 }));
		}
	}
}
