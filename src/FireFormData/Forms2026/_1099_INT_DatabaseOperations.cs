/*
 * Persists 1099-INT records for form year 2026 to the SQL Server table [Forms2026].[1099-INT]. The
 * caller's objects are packed into a table-valued parameter named @rows, and each call runs one
 * set-based statement against it. Every statement, and the DataTable sent as @rows, is built from
 * the column list of the user-defined table type Forms2026.1099-INT_tbl, which is read once from
 * the system catalog and cached in a static list, so a field is read or written only when that
 * type has a column of the same name. SetConnection must be called before Select, Insert, Update
 * or Delete, and SetEncryptionMethods optionally makes the two TIN fields use companion columns
 * ending in _enc. Select indexes the passed objects by Id and copies each returned row back into
 * its object in place, while the other operations only send data and report a
 * DatabaseOperationResult.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Globalization;
using System.Data.SqlClient;
using System.Data.Common;
using FireFormInterfaces.Forms2026;
using FireFormInterfaces;

namespace FireFormData.Forms2026
{
	/// <summary>
	/// The attributes tag the class with the form type 1099-INT and the year 2026. An instance
	/// keeps its connection, transaction and encryption delegates between calls, so each operation
	/// uses whatever the last SetConnection and SetEncryptionMethods supplied.
	/// </summary>
	[FormType("1099-INT")]
	[FormYear(2026)]
	[DataOperations]

	public class _1099_INT_DatabaseOperations : IDatabaseOperations
	{
		/// <summary>
		/// Copied from the IDatabaseConnection in SetConnection; CheckConnection treats null as not
		/// set up, and the execute methods open it when it is closed but never close it.
		/// </summary>
		private SqlConnection _connection;
		/// <summary>
		/// Optional; when not null it is attached to every command this class creates, including
		/// the catalog query that reads column names.
		/// </summary>
		private SqlTransaction? _transaction;
		/// <summary>
		/// When set, TIN values are written encrypted into the _enc columns and the plain columns
		/// get an empty string; when null, TINs are stored as given.
		/// </summary>
		private Func<string, string> _encrypt;
		/// <summary>
		/// When set, a TIN whose plain column comes back blank is decrypted from its _enc column;
		/// when null, only the plain column is read.
		/// </summary>
		private Func<string, string> _decrypt;
		/// <summary>
		/// Maps each record Id to the caller's object for the current call; Select uses it to route
		/// result rows back to their objects, and FillDictionary replaces it at the start of each
		/// Select, Update and Delete.
		/// </summary>
		private Dictionary<long, I_1099_INT> _IdDataObjectDict = new Dictionary<long, I_1099_INT>();
		private Dictionary<Guid, I_1099_INT> _ObjectIdDataObjectDict = new Dictionary<Guid, I_1099_INT>();

		/// <summary>
		/// The write path checks only _encrypt and the read path only _decrypt, so each delegate
		/// switches its own direction on its own, and either may be null.
		/// </summary>
		public void SetEncryptionMethods(Func<string, string> encrypt, Func<string, string> decrypt)
		{
			_encrypt = encrypt;
			_decrypt = decrypt;
		}

		/// <summary>
		/// Copies both values out of the wrapper; a later call replaces both, and a wrapper whose
		/// Connection is null still fails CheckConnection.
		/// </summary>
		public void SetConnection(IDatabaseConnection connection)
		{
			_connection = connection.Connection;
			_transaction = connection.Transaction;
		}

		/// <summary>
		/// Fills the passed objects from the database instead of returning new ones: result rows
		/// are matched to objects by Id and written into them, and objects with no stored row keep
		/// their current values.
		/// </summary>
		public DatabaseOperationResult Select(List<object> dataItems)
		{
			CheckConnection();
			// Building the SQL may first run the catalog query that fills the static column-name
			// cache, opening the connection if needed.
			var sql = GetSelectSql();
			// Items that are not I_1099_INT are dropped here; duplicate Id values make
			// ToDictionary throw, and that exception leaves Select directly instead of becoming a
			// failed result.
			FillDictionary(ChangeListType(dataItems));
			return ExecuteData(ChangeListType(dataItems), sql);
		}

		/// <summary>
		/// Inserts every I_1099_INT item as a new row; nothing is read back, so each object's Id
		/// must already be set and is stored exactly as given.
		/// </summary>
		public DatabaseOperationResult Insert(List<object> dataItems)
		{
			CheckConnection();
			var sql = GetInsertSql();
			// Below 1,000 items a single command carries the whole list; for example 999 items go
			// in one statement, while 1,000 or more take the chunked path.
			if (dataItems.Count < 1000)
			{
				return ExecuteSql(ChangeListType(dataItems), sql, _connection, _transaction);
			}
			else
			{
				// Collects one result per chunk so failures can be looked for after all chunks
				// have run.
				var threadSafeResults = new System.Collections.Concurrent.ConcurrentBag<DatabaseOperationResult>();
				// Chunks run one after another on the same connection and transaction; a failing
				// chunk does not stop later ones, because results are examined only after the loop
				// ends.
				var chunkedLists = dataItems.ChunkBy(500);
				foreach (var chunk in chunkedLists)
				{
	  
						// Each chunk is filtered to I_1099_INT and sent as its own @rows table
						// value with the same INSERT text.
						var insertResult = ExecuteSql(ChangeListType(chunk), sql, _connection, _transaction);
						threadSafeResults.Add(insertResult);
				}
				
				// Returns the first failure met while enumerating the bag; a ConcurrentBag does
				// not enumerate in insertion order, so with several failures any one of them may
				// be the one returned.
				foreach (var result in threadSafeResults)
				{
					if (!result.Success)
					{
						return result;
					}
				}
				// With no failure any one result is taken; every success result is built with the
				// same values, so which one comes out makes no difference.
				threadSafeResults.TryTake(out var res);
				return res;
			}
		}
	
		/// <summary>
		/// Overwrites every column the table type defines for each stored row whose Id matches an
		/// item; items with no stored row change nothing and raise no error.
		/// </summary>
		public DatabaseOperationResult Update(List<object> dataItems)
		{
			CheckConnection();
			var sql = GetUpdateSql();
			// Rebuilds the Id index; a repeated Id throws here, before ExecuteSql and its try
			// block, so the exception reaches the caller.
			FillDictionary(ChangeListType(dataItems));
			return ExecuteSql(ChangeListType(dataItems), sql, _connection, _transaction);
		}

		public DatabaseOperationResult Delete(List<object> dataItems)
		{
			CheckConnection();
			// This builder needs no column list, but GetDataIntoTableValue, reached through
			// ExecuteSql, still reads it to shape @rows.
			var sql = GetDeleteSql();
			FillDictionary(ChangeListType(dataItems));
		  return ExecuteSql(ChangeListType(dataItems), sql, _connection, _transaction);
		}

		/// <summary>
		/// Keeps only items implementing I_1099_INT, in their original order, and casts them; a
		/// null entry throws NullReferenceException from GetType.
		/// </summary>
		private List<I_1099_INT> ChangeListType(List<object> objects)
		{
			var targetType = typeof(I_1099_INT);
			// IsAssignableFrom on the runtime type accepts any class or interface that derives
			// from I_1099_INT.
			List<I_1099_INT> targets = objects.Where(q => targetType.IsAssignableFrom(q.GetType()))
												.Select(q => (I_1099_INT)q)
												.ToList();
			return targets;
		}

		/// <summary>
		/// Applies the same filter as ChangeListType but keeps the items typed as object, so a
		/// caller can see which members of a mixed list this class will act on.
		/// </summary>
		public List<object> ExtractOperableItems(List<object> objects)
		{
			var targetType = typeof(I_1099_INT);
			List<object> targets = objects.Where(q => targetType.IsAssignableFrom(q.GetType())).ToList();
			return targets;
		}

		#region Helper methods

		/// <summary>
		/// Only _connection is checked; a null transaction is allowed and means commands run
		/// outside any transaction.
		/// </summary>
		private void CheckConnection()
		{
			if (_connection == null)
			{
				throw new Exception($"SetConnection must be called before other methods");
			}
		}

		/// <summary>
		/// Empties only the Id index.
		/// </summary>
		private void ClearDictionaries()
		{
			_IdDataObjectDict.Clear();
		 }

		/// <summary>
		/// ToDictionary throws ArgumentException on a repeated Id, for example two items both with
		/// Id 7, and in that case the field keeps the old dictionary that has just been cleared.
		/// </summary>
		private void FillDictionary(List<I_1099_INT> dataItems)
		{
			ClearDictionaries();
			// Keys are the objects' Id values at this moment; changing an Id afterwards does not
			// re-key the entry.
			_IdDataObjectDict = dataItems.ToDictionary(x => x.Id, x => x);
		}

		#region Select methods

		private DatabaseOperationResult ExecuteData(List<I_1099_INT> dataItems, string sql)
		{
		  // Only a closed connection is opened, and it is left open for later calls.
		  if (_connection.State == ConnectionState.Closed)
		  {
			  _connection.Open();
		  }
		  using (var cmd = new SqlCommand())
			{
				// SqlClient rejects a command on a connection with a pending local transaction
				// unless the command is enlisted in it, so the transaction is attached whenever
				// one is present.
				if (_transaction != null)
				{
					cmd.Transaction = _transaction;
				}
				cmd.Connection = _connection;
				cmd.CommandType = CommandType.Text;
				cmd.CommandText = sql;
				// Built outside the try, so errors while packing rows propagate to the caller
				// instead of returning a failed result.
				var tableParam = GetDataIntoTableValue(dataItems);
				// TypeName must name the same table type whose columns shaped the DataTable,
				// because a structured parameter maps DataTable columns by position; that is why
				// the catalog query orders by column_id.
				var rowsParameter = new SqlParameter("@rows", System.Data.SqlDbType.Structured)
					{
						Value = tableParam,
						TypeName = "Forms2026.1099-INT_tbl"
					};
				cmd.Parameters.Add(rowsParameter);
				
				try
				{
					// Any failure while filling or mapping inside this block, including a row with
					// no matching object, becomes a failed result that carries the SQL text.
					using (var adapter = new SqlDataAdapter(cmd))
					{
		  
						var returnData = new DataSet();
						adapter.Fill(returnData);
						// The statement produces a single result set, so only the first table is
						// read.
						var returnTable = returnData.Tables[0];

						// Rows are applied in turn; if one throws, objects already filled by
						// earlier rows keep their new values.
						foreach (DataRow row in returnTable.Rows)
						{
							// Relies on the index FillDictionary built from the same item list at
							// the start of Select.
							var dataObject = FindDataObjectUsingDataRow(row);
							if (dataObject == null)
							{
								// A row whose Id is not among the passed items has no object to go
								// into; the catch below turns this into a failed result.
								throw new Exception($"Value not found when mapping results");
							}
							FillObjectFromDataRow(row, dataObject);
						}
					}

					// Success carries no exception and an empty SQL string.
					return new DatabaseOperationResult(true, null, "");
				}
				catch (Exception ex)
				{
					// On failure the exception and the full statement text are returned so the
					// caller can report both.
					return new DatabaseOperationResult(false, ex, sql);
				}
			}
		}

		/// <summary>
		/// Looks up the caller's object for a result row, returning null when its Id is not in the
		/// index.
		/// </summary>
		private I_1099_INT? FindDataObjectUsingDataRow(DataRow row)
		{
			// The unboxing cast requires the Id column to come back as a 64-bit integer; any other
			// stored type throws InvalidCastException.
			long Id = (long)row["Id"];
			if (_IdDataObjectDict.ContainsKey(Id))
			{
				return _IdDataObjectDict[Id];
			} 
			return null;
		}


		/// <summary>
		/// Copies a result row onto an object field by field, only for names present in the table
		/// type; GetSelectSql chose its columns from the same names, so every column read here is
		/// in the result set.
		/// </summary>
		private void FillObjectFromDataRow(DataRow row, I_1099_INT dataObject)
		{
			// Served from the static cache after the first call, so no extra query runs for each
			// row.
			List<string> colNames = GetTableParameterColumnNames("Forms2026", "1099-INT_tbl");
			HashSet<string> colNamesHash = new HashSet<string>();
			foreach (string item in colNames)
			{
				colNamesHash.Add(item);
			}
			// Id is always copied and is always in the SELECT list.
			dataObject.Id = (long)row["Id"];
			// A TIN has two storage columns: with _decrypt set, a non-blank plain value is used as
			// it is and otherwise the _enc value is decrypted, so rows stored either way read
			// back.
			if(colNamesHash.Contains("PAYERS_TIN_"))
				{
					// Only the read delegate decides which branch runs; _encrypt plays no part
					// when reading.
					if(_decrypt != null)
					{
						// IsNullOrWhiteSpace treats null, an empty string and blanks alike, so all
						// three fall through to decryption.
						if(!string.IsNullOrWhiteSpace(row.Field<string>("PAYERS_TIN_")))
						{
							dataObject.PAYERS_TIN_ = row.Field<string>("PAYERS_TIN_");
						}
						else
						{
							// Reached for a null, empty or blank plain value; the _enc value goes
							// to _decrypt even when it is null itself.
							dataObject.PAYERS_TIN_ = _decrypt(row.Field<string>("PAYERS_TIN__enc"));
						}
					}
					else
					{
						// Without a decrypt delegate the plain column is taken as it is, so a row
						// stored with encryption reads back as the empty string written in its
						// place.
						dataObject.PAYERS_TIN_ = row.Field<string>("PAYERS_TIN_");
					}
				}
			// Plain text fields are read with Field<string>, which turns DBNull into null.
			if(colNamesHash.Contains("PAYERS_firstname_"))
				{
					dataObject.PAYERS_firstname_ = row.Field<string>("PAYERS_firstname_");
				}
			if(colNamesHash.Contains("PAYERS_lastname_"))
				{
					dataObject.PAYERS_lastname_ = row.Field<string>("PAYERS_lastname_");
				}
			if(colNamesHash.Contains("PAYERS_name_1_"))
				{
					dataObject.PAYERS_name_1_ = row.Field<string>("PAYERS_name_1_");
				}
			if(colNamesHash.Contains("PAYERS_street_address_1_"))
				{
					dataObject.PAYERS_street_address_1_ = row.Field<string>("PAYERS_street_address_1_");
				}
			if(colNamesHash.Contains("PAYERS_street_address_2_"))
				{
					dataObject.PAYERS_street_address_2_ = row.Field<string>("PAYERS_street_address_2_");
				}
			if(colNamesHash.Contains("PAYERS_city_"))
				{
					dataObject.PAYERS_city_ = row.Field<string>("PAYERS_city_");
				}
			if(colNamesHash.Contains("PAYERS_state_"))
				{
					dataObject.PAYERS_state_ = row.Field<string>("PAYERS_state_");
				}
			if(colNamesHash.Contains("PAYERS_postal_code_"))
				{
					dataObject.PAYERS_postal_code_ = row.Field<string>("PAYERS_postal_code_");
				}
			if(colNamesHash.Contains("PAYERS_country_"))
				{
					dataObject.PAYERS_country_ = row.Field<string>("PAYERS_country_");
				}
			if(colNamesHash.Contains("PAYERS_telephone_no_"))
				{
					dataObject.PAYERS_telephone_no_ = row.Field<string>("PAYERS_telephone_no_");
				}
			if(colNamesHash.Contains("Payer_email_"))
				{
					dataObject.Payer_email_ = row.Field<string>("Payer_email_");
				}
			if(colNamesHash.Contains("PAYERS_contact_name_"))
				{
					dataObject.PAYERS_contact_name_ = row.Field<string>("PAYERS_contact_name_");
				}
			// Follows the same plain-or-decrypt rule as PAYERS_TIN_, using the RECIPIENTS_TIN__enc
			// column.
			if(colNamesHash.Contains("RECIPIENTS_TIN_"))
				{
					if(_decrypt != null)
					{
						if(!string.IsNullOrWhiteSpace(row.Field<string>("RECIPIENTS_TIN_")))
						{
							dataObject.RECIPIENTS_TIN_ = row.Field<string>("RECIPIENTS_TIN_");
						}
						else
						{
							dataObject.RECIPIENTS_TIN_ = _decrypt(row.Field<string>("RECIPIENTS_TIN__enc"));
						}
					}
					else
					{
						dataObject.RECIPIENTS_TIN_ = row.Field<string>("RECIPIENTS_TIN_");
					}
				}
			if(colNamesHash.Contains("RECIPIENTS_first_name_"))
				{
					dataObject.RECIPIENTS_first_name_ = row.Field<string>("RECIPIENTS_first_name_");
				}
			if(colNamesHash.Contains("RECIPIENTS_middle_"))
				{
					dataObject.RECIPIENTS_middle_ = row.Field<string>("RECIPIENTS_middle_");
				}
			if(colNamesHash.Contains("RECIPIENTS_last_name_"))
				{
					dataObject.RECIPIENTS_last_name_ = row.Field<string>("RECIPIENTS_last_name_");
				}
			if(colNamesHash.Contains("RECIPIENTS_suffix_"))
				{
					dataObject.RECIPIENTS_suffix_ = row.Field<string>("RECIPIENTS_suffix_");
				}
			if(colNamesHash.Contains("RECIPIENTS_businessname_"))
				{
					dataObject.RECIPIENTS_businessname_ = row.Field<string>("RECIPIENTS_businessname_");
				}
			if(colNamesHash.Contains("RECIPIENTS_street_address_1_"))
				{
					dataObject.RECIPIENTS_street_address_1_ = row.Field<string>("RECIPIENTS_street_address_1_");
				}
			if(colNamesHash.Contains("RECIPIENTS_street_address_2_"))
				{
					dataObject.RECIPIENTS_street_address_2_ = row.Field<string>("RECIPIENTS_street_address_2_");
				}
			if(colNamesHash.Contains("RECIPIENTS_city_"))
				{
					dataObject.RECIPIENTS_city_ = row.Field<string>("RECIPIENTS_city_");
				}
			if(colNamesHash.Contains("RECIPIENTS_state_"))
				{
					dataObject.RECIPIENTS_state_ = row.Field<string>("RECIPIENTS_state_");
				}
			if(colNamesHash.Contains("RECIPIENTS_country_"))
				{
					dataObject.RECIPIENTS_country_ = row.Field<string>("RECIPIENTS_country_");
				}
			if(colNamesHash.Contains("RECIPIENTS_postal_code_"))
				{
					dataObject.RECIPIENTS_postal_code_ = row.Field<string>("RECIPIENTS_postal_code_");
				}
			if(colNamesHash.Contains("Recipient_phone_"))
				{
					dataObject.Recipient_phone_ = row.Field<string>("Recipient_phone_");
				}
			if(colNamesHash.Contains("Recipient_email_"))
				{
					dataObject.Recipient_email_ = row.Field<string>("Recipient_email_");
				}
			if(colNamesHash.Contains("Payers_RTN_a_"))
				{
					dataObject.Payers_RTN_a_ = row.Field<string>("Payers_RTN_a_");
				}
			// Money fields use Field<decimal?>: DBNull becomes null, and a column of another SQL
			// type throws InvalidCastException, which ExecuteData reports as a failed result.
			if(colNamesHash.Contains("Interest_income_"))
				{
					dataObject.Interest_income_ = row.Field<decimal?>("Interest_income_");
				}
			if(colNamesHash.Contains("Early_withdrawal_penalty_"))
				{
					dataObject.Early_withdrawal_penalty_ = row.Field<decimal?>("Early_withdrawal_penalty_");
				}
			if(colNamesHash.Contains("Interest_US_Savings_"))
				{
					dataObject.Interest_US_Savings_ = row.Field<decimal?>("Interest_US_Savings_");
				}
			if(colNamesHash.Contains("Federal_tax_withheld_"))
				{
					dataObject.Federal_tax_withheld_ = row.Field<decimal?>("Federal_tax_withheld_");
				}
			if(colNamesHash.Contains("Investment_expenses_"))
				{
					dataObject.Investment_expenses_ = row.Field<decimal?>("Investment_expenses_");
				}
			if(colNamesHash.Contains("Foreign_tax_paid_"))
				{
					dataObject.Foreign_tax_paid_ = row.Field<decimal?>("Foreign_tax_paid_");
				}
			if(colNamesHash.Contains("Foreign_country_USPossession_"))
				{
					dataObject.Foreign_country_USPossession_ = row.Field<string>("Foreign_country_USPossession_");
				}
			if(colNamesHash.Contains("Tax_exempt_interest_"))
				{
					dataObject.Tax_exempt_interest_ = row.Field<decimal?>("Tax_exempt_interest_");
				}
			if(colNamesHash.Contains("Bond_interest_"))
				{
					dataObject.Bond_interest_ = row.Field<decimal?>("Bond_interest_");
				}
			if(colNamesHash.Contains("Market_discount_"))
				{
					dataObject.Market_discount_ = row.Field<decimal?>("Market_discount_");
				}
			if(colNamesHash.Contains("Bond_premium_"))
				{
					dataObject.Bond_premium_ = row.Field<decimal?>("Bond_premium_");
				}
			if(colNamesHash.Contains("Bond_treasury_obligations_"))
				{
					dataObject.Bond_treasury_obligations_ = row.Field<decimal?>("Bond_treasury_obligations_");
				}
			if(colNamesHash.Contains("Bond_tax_exempt_bond_"))
				{
					dataObject.Bond_tax_exempt_bond_ = row.Field<decimal?>("Bond_tax_exempt_bond_");
				}
			if(colNamesHash.Contains("Tax_exempt_credit_CUSIP_"))
				{
					dataObject.Tax_exempt_credit_CUSIP_ = row.Field<string>("Tax_exempt_credit_CUSIP_");
				}
			// Flags are read as bool?, which needs the stored column to arrive as bit; NULL stays
			// null.
			if(colNamesHash.Contains("State_filing_a_"))
				{
					dataObject.State_filing_a_ = row.Field<bool?>("State_filing_a_");
				}
			if(colNamesHash.Contains("StatePayers_state_a1_"))
				{
					dataObject.StatePayers_state_a1_ = row.Field<string>("StatePayers_state_a1_");
				}
			if(colNamesHash.Contains("State_identification_a_"))
				{
					dataObject.State_identification_a_ = row.Field<string>("State_identification_a_");
				}
			if(colNamesHash.Contains("State_tax_withheld_a_"))
				{
					dataObject.State_tax_withheld_a_ = row.Field<decimal?>("State_tax_withheld_a_");
				}
			if(colNamesHash.Contains("State_filing_b_"))
				{
					dataObject.State_filing_b_ = row.Field<bool?>("State_filing_b_");
				}
			if(colNamesHash.Contains("StatePayers_state_b1_"))
				{
					dataObject.StatePayers_state_b1_ = row.Field<string>("StatePayers_state_b1_");
				}
			if(colNamesHash.Contains("State_identification_b_"))
				{
					dataObject.State_identification_b_ = row.Field<string>("State_identification_b_");
				}
			if(colNamesHash.Contains("State_tax_withheld_b_"))
				{
					dataObject.State_tax_withheld_b_ = row.Field<decimal?>("State_tax_withheld_b_");
				}
			if(colNamesHash.Contains("Account_number_"))
				{
					dataObject.Account_number_ = row.Field<string>("Account_number_");
				}
			if(colNamesHash.Contains("FATCA_filing_requirement_"))
				{
					dataObject.FATCA_filing_requirement_ = row.Field<bool?>("FATCA_filing_requirement_");
				}
			if(colNamesHash.Contains("_2nd_TIN_not_"))
				{
					dataObject._2nd_TIN_not_ = row.Field<bool?>("_2nd_TIN_not_");
				}
			if(colNamesHash.Contains("CORRECTED_"))
				{
					dataObject.CORRECTED_ = row.Field<bool?>("CORRECTED_");
				}
			if(colNamesHash.Contains("VOID_"))
				{
					dataObject.VOID_ = row.Field<bool?>("VOID_");
				}

		}
		#endregion

			#region Insert methods
			private DatabaseOperationResult ExecuteSql(List<I_1099_INT> dataItems, string sql, SqlConnection connection, SqlTransaction? transaction)
			{
				// Works on the connection and transaction passed in, which every caller takes from
				// the instance fields; a connection opened here stays open.
				if (connection.State == ConnectionState.Closed)
				{
					connection.Open();
				}
				using (var cmd = new SqlCommand())
				{
					if (transaction != null)
					{
						cmd.Transaction = transaction;
					}
					cmd.Connection = connection;
					cmd.CommandType = CommandType.Text;
					cmd.CommandText = sql;
					// Packing happens outside the try, so a failure here, for example inside the
					// encrypt delegate, propagates to the caller.
					var tableParam = GetDataIntoTableValue(dataItems);
					var rowsParameter = new SqlParameter("@rows", System.Data.SqlDbType.Structured)
						{
							Value = tableParam,
							TypeName = "Forms2026.1099-INT_tbl"
						};
					cmd.Parameters.Add(rowsParameter);
					
					try
					{
						// One round trip applies the statement to every row of the table value at
						// once.
						cmd.ExecuteNonQuery();

						return new DatabaseOperationResult(true, null, "");
					}
					catch (Exception ex)
					{
						// Any exception raised while executing becomes a failed result carrying
						// the exception and the statement text.
						return new DatabaseOperationResult(false, ex, sql);
					}
				}
			}

			private DataTable GetDataIntoTableValue(List<I_1099_INT> dataItems)
			{
				// A column added by name alone is a string column, which is why decimals below are
				// turned into text first.
				DataTable output = new DataTable();
				// The same cached list drives the SQL builders, so the columns sent here match the
				// columns named in the statements.
				List<string> colNames = GetTableParameterColumnNames("Forms2026", "1099-INT_tbl");
				HashSet<string> colNamesHash = new HashSet<string>();
				foreach (string col in colNames)
				{
					// Adding in column_id order keeps each DataTable column at the position of its
					// table-type column, which the positional mapping of structured parameters
					// relies on.
					output.Columns.Add(col);
					colNamesHash.Add(col);
				}
				foreach (var dataItem in dataItems)
				{
					// Columns not assigned below, including any table-type column this code does
					// not handle, stay DBNull in the row.
					var row = output.NewRow();
					// Id is written without checking the set, so the table type must have an Id
					// column or this line throws.
					row["Id"] = dataItem.Id;

		
					if (colNamesHash.Contains("VOID_"))
					{
						if(dataItem.VOID_ != null)
						{
							row["VOID_"] = dataItem.VOID_;
						}
						else
						{
							row["VOID_"] = DBNull.Value;
						}
					}
					if (colNamesHash.Contains("CORRECTED_"))
					{
						if(dataItem.CORRECTED_ != null)
						{
							row["CORRECTED_"] = dataItem.CORRECTED_;
						}
						else
						{
							row["CORRECTED_"] = DBNull.Value;
						}
					}
					if (colNamesHash.Contains("PAYERS_name_1_"))
					{
						row["PAYERS_name_1_"] = dataItem.PAYERS_name_1_;
					}
					if (colNamesHash.Contains("Payers_RTN_a_"))
					{
						row["Payers_RTN_a_"] = dataItem.Payers_RTN_a_;
					}
					if (colNamesHash.Contains("PAYERS_street_address_1_"))
					{
						row["PAYERS_street_address_1_"] = dataItem.PAYERS_street_address_1_;
					}
					if (colNamesHash.Contains("PAYERS_street_address_2_"))
					{
						row["PAYERS_street_address_2_"] = dataItem.PAYERS_street_address_2_;
					}
					// An empty nullable number becomes DBNull so the table value carries SQL NULL.
					if (colNamesHash.Contains("Interest_income_"))
					{
						if(dataItem.Interest_income_ != null)
						{
							// Invariant culture fixes the decimal point, so 1234.56m becomes
							// 1234.56 even where the current culture would write 1234,56.
							row["Interest_income_"] = dataItem.Interest_income_.Value.ToString(CultureInfo.InvariantCulture);
						}
						else
						{
							row["Interest_income_"] = DBNull.Value;
						}
					}
					if (colNamesHash.Contains("PAYERS_city_"))
					{
						row["PAYERS_city_"] = dataItem.PAYERS_city_;
					}
					if (colNamesHash.Contains("PAYERS_state_"))
					{
						row["PAYERS_state_"] = dataItem.PAYERS_state_;
					}
					if (colNamesHash.Contains("PAYERS_postal_code_"))
					{
						row["PAYERS_postal_code_"] = dataItem.PAYERS_postal_code_;
					}
					if (colNamesHash.Contains("PAYERS_telephone_no_"))
					{
						row["PAYERS_telephone_no_"] = dataItem.PAYERS_telephone_no_;
					}
					if (colNamesHash.Contains("Early_withdrawal_penalty_"))
					{
						if(dataItem.Early_withdrawal_penalty_ != null)
						{
							row["Early_withdrawal_penalty_"] = dataItem.Early_withdrawal_penalty_.Value.ToString(CultureInfo.InvariantCulture);
						}
						else
						{
							row["Early_withdrawal_penalty_"] = DBNull.Value;
						}
					}
					// Both TIN columns are written whenever PAYERS_TIN_ exists, so the table type
					// must also contain PAYERS_TIN__enc.
					if (colNamesHash.Contains("PAYERS_TIN_"))
					{
						// With encryption the plain column is emptied and only the _enc column
						// carries the value; FillObjectFromDataRow relies on this split to decide
						// which column to read.
						if(_encrypt != null)
						{
							// An empty string rather than DBNull is stored, which the reader's
							// blank test treats the same as null.
							row["PAYERS_TIN_"] = string.Empty;
							row["PAYERS_TIN__enc"] = _encrypt(dataItem.PAYERS_TIN_);
						}
						else
						{ 
							// Without encryption the value goes in as plain text and _enc is set
							// to an empty string.
							row["PAYERS_TIN_"] = dataItem.PAYERS_TIN_;
							row["PAYERS_TIN__enc"] = string.Empty;
						}
					}
					// Same pairing as PAYERS_TIN_, so RECIPIENTS_TIN__enc must exist alongside
					// RECIPIENTS_TIN_.
					if (colNamesHash.Contains("RECIPIENTS_TIN_"))
					{
						if(_encrypt != null)
						{
							row["RECIPIENTS_TIN_"] = string.Empty;
							row["RECIPIENTS_TIN__enc"] = _encrypt(dataItem.RECIPIENTS_TIN_);
						}
						else
						{ 
							row["RECIPIENTS_TIN_"] = dataItem.RECIPIENTS_TIN_;
							row["RECIPIENTS_TIN__enc"] = string.Empty;
						}
					}
					if (colNamesHash.Contains("Interest_US_Savings_"))
					{
						if(dataItem.Interest_US_Savings_ != null)
						{
							row["Interest_US_Savings_"] = dataItem.Interest_US_Savings_.Value.ToString(CultureInfo.InvariantCulture);
						}
						else
						{
							row["Interest_US_Savings_"] = DBNull.Value;
						}
					}
					if (colNamesHash.Contains("RECIPIENTS_last_name_"))
					{
						row["RECIPIENTS_last_name_"] = dataItem.RECIPIENTS_last_name_;
					}
					if (colNamesHash.Contains("RECIPIENTS_first_name_"))
					{
						row["RECIPIENTS_first_name_"] = dataItem.RECIPIENTS_first_name_;
					}
					if (colNamesHash.Contains("Federal_tax_withheld_"))
					{
						if(dataItem.Federal_tax_withheld_ != null)
						{
							row["Federal_tax_withheld_"] = dataItem.Federal_tax_withheld_.Value.ToString(CultureInfo.InvariantCulture);
						}
						else
						{
							row["Federal_tax_withheld_"] = DBNull.Value;
						}
					}
					if (colNamesHash.Contains("Investment_expenses_"))
					{
						if(dataItem.Investment_expenses_ != null)
						{
							row["Investment_expenses_"] = dataItem.Investment_expenses_.Value.ToString(CultureInfo.InvariantCulture);
						}
						else
						{
							row["Investment_expenses_"] = DBNull.Value;
						}
					}
					if (colNamesHash.Contains("Foreign_tax_paid_"))
					{
						if(dataItem.Foreign_tax_paid_ != null)
						{
							row["Foreign_tax_paid_"] = dataItem.Foreign_tax_paid_.Value.ToString(CultureInfo.InvariantCulture);
						}
						else
						{
							row["Foreign_tax_paid_"] = DBNull.Value;
						}
					}
					if (colNamesHash.Contains("Foreign_country_USPossession_"))
					{
						row["Foreign_country_USPossession_"] = dataItem.Foreign_country_USPossession_;
					}
					if (colNamesHash.Contains("RECIPIENTS_street_address_1_"))
					{
						row["RECIPIENTS_street_address_1_"] = dataItem.RECIPIENTS_street_address_1_;
					}
					if (colNamesHash.Contains("RECIPIENTS_street_address_2_"))
					{
						row["RECIPIENTS_street_address_2_"] = dataItem.RECIPIENTS_street_address_2_;
					}
					if (colNamesHash.Contains("Tax_exempt_interest_"))
					{
						if(dataItem.Tax_exempt_interest_ != null)
						{
							row["Tax_exempt_interest_"] = dataItem.Tax_exempt_interest_.Value.ToString(CultureInfo.InvariantCulture);
						}
						else
						{
							row["Tax_exempt_interest_"] = DBNull.Value;
						}
					}
					if (colNamesHash.Contains("RECIPIENTS_city_"))
					{
						row["RECIPIENTS_city_"] = dataItem.RECIPIENTS_city_;
					}
					if (colNamesHash.Contains("RECIPIENTS_state_"))
					{
						row["RECIPIENTS_state_"] = dataItem.RECIPIENTS_state_;
					}
					if (colNamesHash.Contains("RECIPIENTS_country_"))
					{
						row["RECIPIENTS_country_"] = dataItem.RECIPIENTS_country_;
					}
					if (colNamesHash.Contains("RECIPIENTS_postal_code_"))
					{
						row["RECIPIENTS_postal_code_"] = dataItem.RECIPIENTS_postal_code_;
					}
					if (colNamesHash.Contains("Market_discount_"))
					{
						if(dataItem.Market_discount_ != null)
						{
							row["Market_discount_"] = dataItem.Market_discount_.Value.ToString(CultureInfo.InvariantCulture);
						}
						else
						{
							row["Market_discount_"] = DBNull.Value;
						}
					}
					if (colNamesHash.Contains("Bond_premium_"))
					{
						if(dataItem.Bond_premium_ != null)
						{
							row["Bond_premium_"] = dataItem.Bond_premium_.Value.ToString(CultureInfo.InvariantCulture);
						}
						else
						{
							row["Bond_premium_"] = DBNull.Value;
						}
					}
					if (colNamesHash.Contains("Bond_treasury_obligations_"))
					{
						if(dataItem.Bond_treasury_obligations_ != null)
						{
							row["Bond_treasury_obligations_"] = dataItem.Bond_treasury_obligations_.Value.ToString(CultureInfo.InvariantCulture);
						}
						else
						{
							row["Bond_treasury_obligations_"] = DBNull.Value;
						}
					}
					if (colNamesHash.Contains("Bond_tax_exempt_bond_"))
					{
						if(dataItem.Bond_tax_exempt_bond_ != null)
						{
							row["Bond_tax_exempt_bond_"] = dataItem.Bond_tax_exempt_bond_.Value.ToString(CultureInfo.InvariantCulture);
						}
						else
						{
							row["Bond_tax_exempt_bond_"] = DBNull.Value;
						}
					}
					if (colNamesHash.Contains("Account_number_"))
					{
						row["Account_number_"] = dataItem.Account_number_;
					}
					// Flag fields are stored as the bool value, or as DBNull when unset.
					if (colNamesHash.Contains("_2nd_TIN_not_"))
					{
						if(dataItem._2nd_TIN_not_ != null)
						{
							row["_2nd_TIN_not_"] = dataItem._2nd_TIN_not_;
						}
						else
						{
							row["_2nd_TIN_not_"] = DBNull.Value;
						}
					}
					if (colNamesHash.Contains("State_identification_a_"))
					{
						row["State_identification_a_"] = dataItem.State_identification_a_;
					}
					if (colNamesHash.Contains("State_tax_withheld_a_"))
					{
						if(dataItem.State_tax_withheld_a_ != null)
						{
							row["State_tax_withheld_a_"] = dataItem.State_tax_withheld_a_.Value.ToString(CultureInfo.InvariantCulture);
						}
						else
						{
							row["State_tax_withheld_a_"] = DBNull.Value;
						}
					}
					if (colNamesHash.Contains("Tax_exempt_credit_CUSIP_"))
					{
						row["Tax_exempt_credit_CUSIP_"] = dataItem.Tax_exempt_credit_CUSIP_;
					}
					if (colNamesHash.Contains("State_identification_b_"))
					{
						row["State_identification_b_"] = dataItem.State_identification_b_;
					}
					if (colNamesHash.Contains("State_tax_withheld_b_"))
					{
						if(dataItem.State_tax_withheld_b_ != null)
						{
							row["State_tax_withheld_b_"] = dataItem.State_tax_withheld_b_.Value.ToString(CultureInfo.InvariantCulture);
						}
						else
						{
							row["State_tax_withheld_b_"] = DBNull.Value;
						}
					}
					if (colNamesHash.Contains("Recipient_email_"))
					{
						row["Recipient_email_"] = dataItem.Recipient_email_;
					}
					if (colNamesHash.Contains("Recipient_phone_"))
					{
						row["Recipient_phone_"] = dataItem.Recipient_phone_;
					}
					if (colNamesHash.Contains("PAYERS_country_"))
					{
						row["PAYERS_country_"] = dataItem.PAYERS_country_;
					}
					if (colNamesHash.Contains("Payer_email_"))
					{
						row["Payer_email_"] = dataItem.Payer_email_;
					}
					if (colNamesHash.Contains("Bond_interest_"))
					{
						if(dataItem.Bond_interest_ != null)
						{
							row["Bond_interest_"] = dataItem.Bond_interest_.Value.ToString(CultureInfo.InvariantCulture);
						}
						else
						{
							row["Bond_interest_"] = DBNull.Value;
						}
					}
					if (colNamesHash.Contains("FATCA_filing_requirement_"))
					{
						if(dataItem.FATCA_filing_requirement_ != null)
						{
							row["FATCA_filing_requirement_"] = dataItem.FATCA_filing_requirement_;
						}
						else
						{
							row["FATCA_filing_requirement_"] = DBNull.Value;
						}
					}
					if (colNamesHash.Contains("StatePayers_state_b1_"))
					{
						row["StatePayers_state_b1_"] = dataItem.StatePayers_state_b1_;
					}
					if (colNamesHash.Contains("StatePayers_state_a1_"))
					{
						row["StatePayers_state_a1_"] = dataItem.StatePayers_state_a1_;
					}
					if (colNamesHash.Contains("State_filing_a_"))
					{
						if(dataItem.State_filing_a_ != null)
						{
							row["State_filing_a_"] = dataItem.State_filing_a_;
						}
						else
						{
							row["State_filing_a_"] = DBNull.Value;
						}
					}
					if (colNamesHash.Contains("State_filing_b_"))
					{
						if(dataItem.State_filing_b_ != null)
						{
							row["State_filing_b_"] = dataItem.State_filing_b_;
						}
						else
						{
							row["State_filing_b_"] = DBNull.Value;
						}
					}
					if (colNamesHash.Contains("PAYERS_contact_name_"))
					{
						row["PAYERS_contact_name_"] = dataItem.PAYERS_contact_name_;
					}
					if (colNamesHash.Contains("RECIPIENTS_suffix_"))
					{
						row["RECIPIENTS_suffix_"] = dataItem.RECIPIENTS_suffix_;
					}
					if (colNamesHash.Contains("RECIPIENTS_middle_"))
					{
						row["RECIPIENTS_middle_"] = dataItem.RECIPIENTS_middle_;
					}
					if (colNamesHash.Contains("RECIPIENTS_businessname_"))
					{
						row["RECIPIENTS_businessname_"] = dataItem.RECIPIENTS_businessname_;
					}
					if (colNamesHash.Contains("PAYERS_lastname_"))
					{
						row["PAYERS_lastname_"] = dataItem.PAYERS_lastname_;
					}
					if (colNamesHash.Contains("PAYERS_firstname_"))
					{
						row["PAYERS_firstname_"] = dataItem.PAYERS_firstname_;
					}
					// NewRow only creates a detached row; it becomes part of the table here.
					output.Rows.Add(row);
					
				}
				// Item order is kept, with one row per item, duplicates included.
				return output;
			}

			private string GetInsertSql()
			{
				List<string> colNames = GetTableParameterColumnNames("Forms2026", "1099-INT_tbl");
				HashSet<string> colNamesHash = new HashSet<string>();
				foreach (string col in colNames)
				{
					colNamesHash.Add(col);
				}
				// The column list and the select list grow in step, each block appending the same
				// name to both; changing a name in only one list would pair values with the wrong
				// columns.
				var sql = "INSERT INTO [Forms2026].[1099-INT] (";
				var select = ") SELECT ";
				// Id is always inserted, taking each item's own value from @rows.
				sql += "[Id], ";
				select += "[Id], ";
				
				// Every optional column is included only when the table type has it, so the
				// statement never names a column missing from @rows.
				if(colNamesHash.Contains("VOID_"))
				{
					sql += "[VOID_], ";
					select += "[VOID_], ";
				}
				if(colNamesHash.Contains("CORRECTED_"))
				{
					sql += "[CORRECTED_], ";
					select += "[CORRECTED_], ";
				}
				if(colNamesHash.Contains("PAYERS_name_1_"))
				{
					sql += "[PAYERS_name_1_], ";
					select += "[PAYERS_name_1_], ";
				}
				if(colNamesHash.Contains("Payers_RTN_a_"))
				{
					sql += "[Payers_RTN_a_], ";
					select += "[Payers_RTN_a_], ";
				}
				if(colNamesHash.Contains("PAYERS_street_address_1_"))
				{
					sql += "[PAYERS_street_address_1_], ";
					select += "[PAYERS_street_address_1_], ";
				}
				if(colNamesHash.Contains("PAYERS_street_address_2_"))
				{
					sql += "[PAYERS_street_address_2_], ";
					select += "[PAYERS_street_address_2_], ";
				}
				if(colNamesHash.Contains("Interest_income_"))
				{
					sql += "[Interest_income_], ";
					select += "[Interest_income_], ";
				}
				if(colNamesHash.Contains("PAYERS_city_"))
				{
					sql += "[PAYERS_city_], ";
					select += "[PAYERS_city_], ";
				}
				if(colNamesHash.Contains("PAYERS_state_"))
				{
					sql += "[PAYERS_state_], ";
					select += "[PAYERS_state_], ";
				}
				if(colNamesHash.Contains("PAYERS_postal_code_"))
				{
					sql += "[PAYERS_postal_code_], ";
					select += "[PAYERS_postal_code_], ";
				}
				if(colNamesHash.Contains("PAYERS_telephone_no_"))
				{
					sql += "[PAYERS_telephone_no_], ";
					select += "[PAYERS_telephone_no_], ";
				}
				if(colNamesHash.Contains("Early_withdrawal_penalty_"))
				{
					sql += "[Early_withdrawal_penalty_], ";
					select += "[Early_withdrawal_penalty_], ";
				}
				// A TIN adds its _enc column straight after it, matching the pair
				// GetDataIntoTableValue fills.
				if(colNamesHash.Contains("PAYERS_TIN_"))
				{
					sql += "[PAYERS_TIN_], ";
					select += "[PAYERS_TIN_], ";
					sql += "[PAYERS_TIN__enc], ";
					select += "[PAYERS_TIN__enc], ";
				}
				if(colNamesHash.Contains("RECIPIENTS_TIN_"))
				{
					sql += "[RECIPIENTS_TIN_], ";
					select += "[RECIPIENTS_TIN_], ";
					sql += "[RECIPIENTS_TIN__enc], ";
					select += "[RECIPIENTS_TIN__enc], ";
				}
				if(colNamesHash.Contains("Interest_US_Savings_"))
				{
					sql += "[Interest_US_Savings_], ";
					select += "[Interest_US_Savings_], ";
				}
				if(colNamesHash.Contains("RECIPIENTS_last_name_"))
				{
					sql += "[RECIPIENTS_last_name_], ";
					select += "[RECIPIENTS_last_name_], ";
				}
				if(colNamesHash.Contains("RECIPIENTS_first_name_"))
				{
					sql += "[RECIPIENTS_first_name_], ";
					select += "[RECIPIENTS_first_name_], ";
				}
				if(colNamesHash.Contains("Federal_tax_withheld_"))
				{
					sql += "[Federal_tax_withheld_], ";
					select += "[Federal_tax_withheld_], ";
				}
				if(colNamesHash.Contains("Investment_expenses_"))
				{
					sql += "[Investment_expenses_], ";
					select += "[Investment_expenses_], ";
				}
				if(colNamesHash.Contains("Foreign_tax_paid_"))
				{
					sql += "[Foreign_tax_paid_], ";
					select += "[Foreign_tax_paid_], ";
				}
				if(colNamesHash.Contains("Foreign_country_USPossession_"))
				{
					sql += "[Foreign_country_USPossession_], ";
					select += "[Foreign_country_USPossession_], ";
				}
				if(colNamesHash.Contains("RECIPIENTS_street_address_1_"))
				{
					sql += "[RECIPIENTS_street_address_1_], ";
					select += "[RECIPIENTS_street_address_1_], ";
				}
				if(colNamesHash.Contains("RECIPIENTS_street_address_2_"))
				{
					sql += "[RECIPIENTS_street_address_2_], ";
					select += "[RECIPIENTS_street_address_2_], ";
				}
				if(colNamesHash.Contains("Tax_exempt_interest_"))
				{
					sql += "[Tax_exempt_interest_], ";
					select += "[Tax_exempt_interest_], ";
				}
				if(colNamesHash.Contains("RECIPIENTS_city_"))
				{
					sql += "[RECIPIENTS_city_], ";
					select += "[RECIPIENTS_city_], ";
				}
				if(colNamesHash.Contains("RECIPIENTS_state_"))
				{
					sql += "[RECIPIENTS_state_], ";
					select += "[RECIPIENTS_state_], ";
				}
				if(colNamesHash.Contains("RECIPIENTS_country_"))
				{
					sql += "[RECIPIENTS_country_], ";
					select += "[RECIPIENTS_country_], ";
				}
				if(colNamesHash.Contains("RECIPIENTS_postal_code_"))
				{
					sql += "[RECIPIENTS_postal_code_], ";
					select += "[RECIPIENTS_postal_code_], ";
				}
				if(colNamesHash.Contains("Market_discount_"))
				{
					sql += "[Market_discount_], ";
					select += "[Market_discount_], ";
				}
				if(colNamesHash.Contains("Bond_premium_"))
				{
					sql += "[Bond_premium_], ";
					select += "[Bond_premium_], ";
				}
				if(colNamesHash.Contains("Bond_treasury_obligations_"))
				{
					sql += "[Bond_treasury_obligations_], ";
					select += "[Bond_treasury_obligations_], ";
				}
				if(colNamesHash.Contains("Bond_tax_exempt_bond_"))
				{
					sql += "[Bond_tax_exempt_bond_], ";
					select += "[Bond_tax_exempt_bond_], ";
				}
				if(colNamesHash.Contains("Account_number_"))
				{
					sql += "[Account_number_], ";
					select += "[Account_number_], ";
				}
				if(colNamesHash.Contains("_2nd_TIN_not_"))
				{
					sql += "[_2nd_TIN_not_], ";
					select += "[_2nd_TIN_not_], ";
				}
				if(colNamesHash.Contains("State_identification_a_"))
				{
					sql += "[State_identification_a_], ";
					select += "[State_identification_a_], ";
				}
				if(colNamesHash.Contains("State_tax_withheld_a_"))
				{
					sql += "[State_tax_withheld_a_], ";
					select += "[State_tax_withheld_a_], ";
				}
				if(colNamesHash.Contains("Tax_exempt_credit_CUSIP_"))
				{
					sql += "[Tax_exempt_credit_CUSIP_], ";
					select += "[Tax_exempt_credit_CUSIP_], ";
				}
				if(colNamesHash.Contains("State_identification_b_"))
				{
					sql += "[State_identification_b_], ";
					select += "[State_identification_b_], ";
				}
				if(colNamesHash.Contains("State_tax_withheld_b_"))
				{
					sql += "[State_tax_withheld_b_], ";
					select += "[State_tax_withheld_b_], ";
				}
				if(colNamesHash.Contains("Recipient_email_"))
				{
					sql += "[Recipient_email_], ";
					select += "[Recipient_email_], ";
				}
				if(colNamesHash.Contains("Recipient_phone_"))
				{
					sql += "[Recipient_phone_], ";
					select += "[Recipient_phone_], ";
				}
				if(colNamesHash.Contains("PAYERS_country_"))
				{
					sql += "[PAYERS_country_], ";
					select += "[PAYERS_country_], ";
				}
				if(colNamesHash.Contains("Payer_email_"))
				{
					sql += "[Payer_email_], ";
					select += "[Payer_email_], ";
				}
				if(colNamesHash.Contains("Bond_interest_"))
				{
					sql += "[Bond_interest_], ";
					select += "[Bond_interest_], ";
				}
				if(colNamesHash.Contains("FATCA_filing_requirement_"))
				{
					sql += "[FATCA_filing_requirement_], ";
					select += "[FATCA_filing_requirement_], ";
				}
				if(colNamesHash.Contains("StatePayers_state_b1_"))
				{
					sql += "[StatePayers_state_b1_], ";
					select += "[StatePayers_state_b1_], ";
				}
				if(colNamesHash.Contains("StatePayers_state_a1_"))
				{
					sql += "[StatePayers_state_a1_], ";
					select += "[StatePayers_state_a1_], ";
				}
				if(colNamesHash.Contains("State_filing_a_"))
				{
					sql += "[State_filing_a_], ";
					select += "[State_filing_a_], ";
				}
				if(colNamesHash.Contains("State_filing_b_"))
				{
					sql += "[State_filing_b_], ";
					select += "[State_filing_b_], ";
				}
				if(colNamesHash.Contains("PAYERS_contact_name_"))
				{
					sql += "[PAYERS_contact_name_], ";
					select += "[PAYERS_contact_name_], ";
				}
				if(colNamesHash.Contains("RECIPIENTS_suffix_"))
				{
					sql += "[RECIPIENTS_suffix_], ";
					select += "[RECIPIENTS_suffix_], ";
				}
				if(colNamesHash.Contains("RECIPIENTS_middle_"))
				{
					sql += "[RECIPIENTS_middle_], ";
					select += "[RECIPIENTS_middle_], ";
				}
				if(colNamesHash.Contains("RECIPIENTS_businessname_"))
				{
					sql += "[RECIPIENTS_businessname_], ";
					select += "[RECIPIENTS_businessname_], ";
				}
				if(colNamesHash.Contains("PAYERS_lastname_"))
				{
					sql += "[PAYERS_lastname_], ";
					select += "[PAYERS_lastname_], ";
				}
				if(colNamesHash.Contains("PAYERS_firstname_"))
				{
					sql += "[PAYERS_firstname_], ";
					select += "[PAYERS_firstname_], ";
				}
				// Drops the trailing comma and space left by the last append, so ([Id],  becomes
				// ([Id].
				sql = sql.Substring(0, sql.Length - 2);
				select = select.Substring(0, select.Length - 2);
				// select begins with ) SELECT, so joining the two closes the column list, giving
				// ...([Id]) SELECT [Id].
				var firstPart = sql + select;
				// FROM @rows makes the insert read every row of the table value in one statement.
				var fullSql = firstPart + " FROM @rows";
				return fullSql;
			}
		#endregion

		private string GetUpdateSql()
		{
			List<string> colNames = GetTableParameterColumnNames("Forms2026", "1099-INT_tbl");
			HashSet<string> colNamesHash = new HashSet<string>();
			foreach (string col in colNames)
			{
				colNamesHash.Add(col);
			}
			// Alias a is the stored table and b the table value, so a.[VOID_] = b.[VOID_] copies
			// the new value over the stored one.
			var firstPart = "UPDATE a SET ";
			var secondPart = " FROM [Forms2026].[1099-INT] a INNER JOIN @rows b ";
			// The inner join means stored rows whose Id is absent from @rows are left untouched.
			var thirdPart = "ON a.[Id] = b.Id";
			// Every column present is overwritten, so a null field in an item writes NULL; there
			// is no partial update of only the changed fields.
			if(colNamesHash.Contains("VOID_"))
			{
				firstPart += "a.[VOID_] = b.[VOID_], ";
			}
			if(colNamesHash.Contains("CORRECTED_"))
			{
				firstPart += "a.[CORRECTED_] = b.[CORRECTED_], ";
			}
			if(colNamesHash.Contains("PAYERS_name_1_"))
			{
				firstPart += "a.[PAYERS_name_1_] = b.[PAYERS_name_1_], ";
			}
			if(colNamesHash.Contains("Payers_RTN_a_"))
			{
				firstPart += "a.[Payers_RTN_a_] = b.[Payers_RTN_a_], ";
			}
			if(colNamesHash.Contains("PAYERS_street_address_1_"))
			{
				firstPart += "a.[PAYERS_street_address_1_] = b.[PAYERS_street_address_1_], ";
			}
			if(colNamesHash.Contains("PAYERS_street_address_2_"))
			{
				firstPart += "a.[PAYERS_street_address_2_] = b.[PAYERS_street_address_2_], ";
			}
			if(colNamesHash.Contains("Interest_income_"))
			{
				firstPart += "a.[Interest_income_] = b.[Interest_income_], ";
			}
			if(colNamesHash.Contains("PAYERS_city_"))
			{
				firstPart += "a.[PAYERS_city_] = b.[PAYERS_city_], ";
			}
			if(colNamesHash.Contains("PAYERS_state_"))
			{
				firstPart += "a.[PAYERS_state_] = b.[PAYERS_state_], ";
			}
			if(colNamesHash.Contains("PAYERS_postal_code_"))
			{
				firstPart += "a.[PAYERS_postal_code_] = b.[PAYERS_postal_code_], ";
			}
			if(colNamesHash.Contains("PAYERS_telephone_no_"))
			{
				firstPart += "a.[PAYERS_telephone_no_] = b.[PAYERS_telephone_no_], ";
			}
			if(colNamesHash.Contains("Early_withdrawal_penalty_"))
			{
				firstPart += "a.[Early_withdrawal_penalty_] = b.[Early_withdrawal_penalty_], ";
			}
			// Both TIN columns are set together, so turning encryption on or off takes effect for
			// a row at its next update.
			if(colNamesHash.Contains("PAYERS_TIN_"))
			{
				firstPart += "a.[PAYERS_TIN_] = b.[PAYERS_TIN_], ";
				firstPart += "a.[PAYERS_TIN__enc] = b.[PAYERS_TIN__enc], ";
			}
			if(colNamesHash.Contains("RECIPIENTS_TIN_"))
			{
				firstPart += "a.[RECIPIENTS_TIN_] = b.[RECIPIENTS_TIN_], ";
				firstPart += "a.[RECIPIENTS_TIN__enc] = b.[RECIPIENTS_TIN__enc], ";
			}
			if(colNamesHash.Contains("Interest_US_Savings_"))
			{
				firstPart += "a.[Interest_US_Savings_] = b.[Interest_US_Savings_], ";
			}
			if(colNamesHash.Contains("RECIPIENTS_last_name_"))
			{
				firstPart += "a.[RECIPIENTS_last_name_] = b.[RECIPIENTS_last_name_], ";
			}
			if(colNamesHash.Contains("RECIPIENTS_first_name_"))
			{
				firstPart += "a.[RECIPIENTS_first_name_] = b.[RECIPIENTS_first_name_], ";
			}
			if(colNamesHash.Contains("Federal_tax_withheld_"))
			{
				firstPart += "a.[Federal_tax_withheld_] = b.[Federal_tax_withheld_], ";
			}
			if(colNamesHash.Contains("Investment_expenses_"))
			{
				firstPart += "a.[Investment_expenses_] = b.[Investment_expenses_], ";
			}
			if(colNamesHash.Contains("Foreign_tax_paid_"))
			{
				firstPart += "a.[Foreign_tax_paid_] = b.[Foreign_tax_paid_], ";
			}
			if(colNamesHash.Contains("Foreign_country_USPossession_"))
			{
				firstPart += "a.[Foreign_country_USPossession_] = b.[Foreign_country_USPossession_], ";
			}
			if(colNamesHash.Contains("RECIPIENTS_street_address_1_"))
			{
				firstPart += "a.[RECIPIENTS_street_address_1_] = b.[RECIPIENTS_street_address_1_], ";
			}
			if(colNamesHash.Contains("RECIPIENTS_street_address_2_"))
			{
				firstPart += "a.[RECIPIENTS_street_address_2_] = b.[RECIPIENTS_street_address_2_], ";
			}
			if(colNamesHash.Contains("Tax_exempt_interest_"))
			{
				firstPart += "a.[Tax_exempt_interest_] = b.[Tax_exempt_interest_], ";
			}
			if(colNamesHash.Contains("RECIPIENTS_city_"))
			{
				firstPart += "a.[RECIPIENTS_city_] = b.[RECIPIENTS_city_], ";
			}
			if(colNamesHash.Contains("RECIPIENTS_state_"))
			{
				firstPart += "a.[RECIPIENTS_state_] = b.[RECIPIENTS_state_], ";
			}
			if(colNamesHash.Contains("RECIPIENTS_country_"))
			{
				firstPart += "a.[RECIPIENTS_country_] = b.[RECIPIENTS_country_], ";
			}
			if(colNamesHash.Contains("RECIPIENTS_postal_code_"))
			{
				firstPart += "a.[RECIPIENTS_postal_code_] = b.[RECIPIENTS_postal_code_], ";
			}
			if(colNamesHash.Contains("Market_discount_"))
			{
				firstPart += "a.[Market_discount_] = b.[Market_discount_], ";
			}
			if(colNamesHash.Contains("Bond_premium_"))
			{
				firstPart += "a.[Bond_premium_] = b.[Bond_premium_], ";
			}
			if(colNamesHash.Contains("Bond_treasury_obligations_"))
			{
				firstPart += "a.[Bond_treasury_obligations_] = b.[Bond_treasury_obligations_], ";
			}
			if(colNamesHash.Contains("Bond_tax_exempt_bond_"))
			{
				firstPart += "a.[Bond_tax_exempt_bond_] = b.[Bond_tax_exempt_bond_], ";
			}
			if(colNamesHash.Contains("Account_number_"))
			{
				firstPart += "a.[Account_number_] = b.[Account_number_], ";
			}
			if(colNamesHash.Contains("_2nd_TIN_not_"))
			{
				firstPart += "a.[_2nd_TIN_not_] = b.[_2nd_TIN_not_], ";
			}
			if(colNamesHash.Contains("State_identification_a_"))
			{
				firstPart += "a.[State_identification_a_] = b.[State_identification_a_], ";
			}
			if(colNamesHash.Contains("State_tax_withheld_a_"))
			{
				firstPart += "a.[State_tax_withheld_a_] = b.[State_tax_withheld_a_], ";
			}
			if(colNamesHash.Contains("Tax_exempt_credit_CUSIP_"))
			{
				firstPart += "a.[Tax_exempt_credit_CUSIP_] = b.[Tax_exempt_credit_CUSIP_], ";
			}
			if(colNamesHash.Contains("State_identification_b_"))
			{
				firstPart += "a.[State_identification_b_] = b.[State_identification_b_], ";
			}
			if(colNamesHash.Contains("State_tax_withheld_b_"))
			{
				firstPart += "a.[State_tax_withheld_b_] = b.[State_tax_withheld_b_], ";
			}
			if(colNamesHash.Contains("Recipient_email_"))
			{
				firstPart += "a.[Recipient_email_] = b.[Recipient_email_], ";
			}
			if(colNamesHash.Contains("Recipient_phone_"))
			{
				firstPart += "a.[Recipient_phone_] = b.[Recipient_phone_], ";
			}
			if(colNamesHash.Contains("PAYERS_country_"))
			{
				firstPart += "a.[PAYERS_country_] = b.[PAYERS_country_], ";
			}
			if(colNamesHash.Contains("Payer_email_"))
			{
				firstPart += "a.[Payer_email_] = b.[Payer_email_], ";
			}
			if(colNamesHash.Contains("Bond_interest_"))
			{
				firstPart += "a.[Bond_interest_] = b.[Bond_interest_], ";
			}
			if(colNamesHash.Contains("FATCA_filing_requirement_"))
			{
				firstPart += "a.[FATCA_filing_requirement_] = b.[FATCA_filing_requirement_], ";
			}
			if(colNamesHash.Contains("StatePayers_state_b1_"))
			{
				firstPart += "a.[StatePayers_state_b1_] = b.[StatePayers_state_b1_], ";
			}
			if(colNamesHash.Contains("StatePayers_state_a1_"))
			{
				firstPart += "a.[StatePayers_state_a1_] = b.[StatePayers_state_a1_], ";
			}
			if(colNamesHash.Contains("State_filing_a_"))
			{
				firstPart += "a.[State_filing_a_] = b.[State_filing_a_], ";
			}
			if(colNamesHash.Contains("State_filing_b_"))
			{
				firstPart += "a.[State_filing_b_] = b.[State_filing_b_], ";
			}
			if(colNamesHash.Contains("PAYERS_contact_name_"))
			{
				firstPart += "a.[PAYERS_contact_name_] = b.[PAYERS_contact_name_], ";
			}
			if(colNamesHash.Contains("RECIPIENTS_suffix_"))
			{
				firstPart += "a.[RECIPIENTS_suffix_] = b.[RECIPIENTS_suffix_], ";
			}
			if(colNamesHash.Contains("RECIPIENTS_middle_"))
			{
				firstPart += "a.[RECIPIENTS_middle_] = b.[RECIPIENTS_middle_], ";
			}
			if(colNamesHash.Contains("RECIPIENTS_businessname_"))
			{
				firstPart += "a.[RECIPIENTS_businessname_] = b.[RECIPIENTS_businessname_], ";
			}
			if(colNamesHash.Contains("PAYERS_lastname_"))
			{
				firstPart += "a.[PAYERS_lastname_] = b.[PAYERS_lastname_], ";
			}
			if(colNamesHash.Contains("PAYERS_firstname_"))
			{
				firstPart += "a.[PAYERS_firstname_] = b.[PAYERS_firstname_], ";
			}
			// Removes the trailing comma and space of the last assignment before FROM is appended.
			firstPart = firstPart.Substring(0, firstPart.Length - 2);
			// With only VOID_ optional the result reads UPDATE a SET a.[VOID_] = b.[VOID_] FROM
			// [Forms2026].[1099-INT] a INNER JOIN @rows b ON a.[Id] = b.Id.
			var fullSql = firstPart + secondPart + thirdPart;
			return fullSql;
		}

		private string GetSelectSql()
		{
			List<string> colNames = GetTableParameterColumnNames("Forms2026", "1099-INT_tbl");
			HashSet<string> colNamesHash = new HashSet<string>();
			foreach (string col in colNames)
			{
				colNamesHash.Add(col);
			}
			// Id leads the list because result rows are matched to objects by it.
			var firstPart = "SELECT a.[Id], ";
			var secondPart = " FROM [Forms2026].[1099-INT] a INNER JOIN @rows b ";
			var thirdPart = "ON a.[Id] = b.Id";
			if(colNamesHash.Contains("VOID_"))
			{
				firstPart += "a.[VOID_], ";
			}
			if(colNamesHash.Contains("CORRECTED_"))
			{
				firstPart += "a.[CORRECTED_], ";
			}
			if(colNamesHash.Contains("PAYERS_name_1_"))
			{
				firstPart += "a.[PAYERS_name_1_], ";
			}
			if(colNamesHash.Contains("Payers_RTN_a_"))
			{
				firstPart += "a.[Payers_RTN_a_], ";
			}
			if(colNamesHash.Contains("PAYERS_street_address_1_"))
			{
				firstPart += "a.[PAYERS_street_address_1_], ";
			}
			if(colNamesHash.Contains("PAYERS_street_address_2_"))
			{
				firstPart += "a.[PAYERS_street_address_2_], ";
			}
			if(colNamesHash.Contains("Interest_income_"))
			{
				firstPart += "a.[Interest_income_], ";
			}
			if(colNamesHash.Contains("PAYERS_city_"))
			{
				firstPart += "a.[PAYERS_city_], ";
			}
			if(colNamesHash.Contains("PAYERS_state_"))
			{
				firstPart += "a.[PAYERS_state_], ";
			}
			if(colNamesHash.Contains("PAYERS_postal_code_"))
			{
				firstPart += "a.[PAYERS_postal_code_], ";
			}
			if(colNamesHash.Contains("PAYERS_telephone_no_"))
			{
				firstPart += "a.[PAYERS_telephone_no_], ";
			}
			if(colNamesHash.Contains("Early_withdrawal_penalty_"))
			{
				firstPart += "a.[Early_withdrawal_penalty_], ";
			}
			// Both TIN columns are selected so that FillObjectFromDataRow can choose between the
			// plain and the encrypted value.
			if(colNamesHash.Contains("PAYERS_TIN_"))
			{
				firstPart += "a.[PAYERS_TIN_], ";
				firstPart += "a.[PAYERS_TIN__enc], ";
			}
			if(colNamesHash.Contains("RECIPIENTS_TIN_"))
			{
				firstPart += "a.[RECIPIENTS_TIN_], ";
				firstPart += "a.[RECIPIENTS_TIN__enc], ";
			}
			if(colNamesHash.Contains("Interest_US_Savings_"))
			{
				firstPart += "a.[Interest_US_Savings_], ";
			}
			if(colNamesHash.Contains("RECIPIENTS_last_name_"))
			{
				firstPart += "a.[RECIPIENTS_last_name_], ";
			}
			if(colNamesHash.Contains("RECIPIENTS_first_name_"))
			{
				firstPart += "a.[RECIPIENTS_first_name_], ";
			}
			if(colNamesHash.Contains("Federal_tax_withheld_"))
			{
				firstPart += "a.[Federal_tax_withheld_], ";
			}
			if(colNamesHash.Contains("Investment_expenses_"))
			{
				firstPart += "a.[Investment_expenses_], ";
			}
			if(colNamesHash.Contains("Foreign_tax_paid_"))
			{
				firstPart += "a.[Foreign_tax_paid_], ";
			}
			if(colNamesHash.Contains("Foreign_country_USPossession_"))
			{
				firstPart += "a.[Foreign_country_USPossession_], ";
			}
			if(colNamesHash.Contains("RECIPIENTS_street_address_1_"))
			{
				firstPart += "a.[RECIPIENTS_street_address_1_], ";
			}
			if(colNamesHash.Contains("RECIPIENTS_street_address_2_"))
			{
				firstPart += "a.[RECIPIENTS_street_address_2_], ";
			}
			if(colNamesHash.Contains("Tax_exempt_interest_"))
			{
				firstPart += "a.[Tax_exempt_interest_], ";
			}
			if(colNamesHash.Contains("RECIPIENTS_city_"))
			{
				firstPart += "a.[RECIPIENTS_city_], ";
			}
			if(colNamesHash.Contains("RECIPIENTS_state_"))
			{
				firstPart += "a.[RECIPIENTS_state_], ";
			}
			if(colNamesHash.Contains("RECIPIENTS_country_"))
			{
				firstPart += "a.[RECIPIENTS_country_], ";
			}
			if(colNamesHash.Contains("RECIPIENTS_postal_code_"))
			{
				firstPart += "a.[RECIPIENTS_postal_code_], ";
			}
			if(colNamesHash.Contains("Market_discount_"))
			{
				firstPart += "a.[Market_discount_], ";
			}
			if(colNamesHash.Contains("Bond_premium_"))
			{
				firstPart += "a.[Bond_premium_], ";
			}
			if(colNamesHash.Contains("Bond_treasury_obligations_"))
			{
				firstPart += "a.[Bond_treasury_obligations_], ";
			}
			if(colNamesHash.Contains("Bond_tax_exempt_bond_"))
			{
				firstPart += "a.[Bond_tax_exempt_bond_], ";
			}
			if(colNamesHash.Contains("Account_number_"))
			{
				firstPart += "a.[Account_number_], ";
			}
			if(colNamesHash.Contains("_2nd_TIN_not_"))
			{
				firstPart += "a.[_2nd_TIN_not_], ";
			}
			if(colNamesHash.Contains("State_identification_a_"))
			{
				firstPart += "a.[State_identification_a_], ";
			}
			if(colNamesHash.Contains("State_tax_withheld_a_"))
			{
				firstPart += "a.[State_tax_withheld_a_], ";
			}
			if(colNamesHash.Contains("Tax_exempt_credit_CUSIP_"))
			{
				firstPart += "a.[Tax_exempt_credit_CUSIP_], ";
			}
			if(colNamesHash.Contains("State_identification_b_"))
			{
				firstPart += "a.[State_identification_b_], ";
			}
			if(colNamesHash.Contains("State_tax_withheld_b_"))
			{
				firstPart += "a.[State_tax_withheld_b_], ";
			}
			if(colNamesHash.Contains("Recipient_email_"))
			{
				firstPart += "a.[Recipient_email_], ";
			}
			if(colNamesHash.Contains("Recipient_phone_"))
			{
				firstPart += "a.[Recipient_phone_], ";
			}
			if(colNamesHash.Contains("PAYERS_country_"))
			{
				firstPart += "a.[PAYERS_country_], ";
			}
			if(colNamesHash.Contains("Payer_email_"))
			{
				firstPart += "a.[Payer_email_], ";
			}
			if(colNamesHash.Contains("Bond_interest_"))
			{
				firstPart += "a.[Bond_interest_], ";
			}
			if(colNamesHash.Contains("FATCA_filing_requirement_"))
			{
				firstPart += "a.[FATCA_filing_requirement_], ";
			}
			if(colNamesHash.Contains("StatePayers_state_b1_"))
			{
				firstPart += "a.[StatePayers_state_b1_], ";
			}
			if(colNamesHash.Contains("StatePayers_state_a1_"))
			{
				firstPart += "a.[StatePayers_state_a1_], ";
			}
			if(colNamesHash.Contains("State_filing_a_"))
			{
				firstPart += "a.[State_filing_a_], ";
			}
			if(colNamesHash.Contains("State_filing_b_"))
			{
				firstPart += "a.[State_filing_b_], ";
			}
			if(colNamesHash.Contains("PAYERS_contact_name_"))
			{
				firstPart += "a.[PAYERS_contact_name_], ";
			}
			if(colNamesHash.Contains("RECIPIENTS_suffix_"))
			{
				firstPart += "a.[RECIPIENTS_suffix_], ";
			}
			if(colNamesHash.Contains("RECIPIENTS_middle_"))
			{
				firstPart += "a.[RECIPIENTS_middle_], ";
			}
			if(colNamesHash.Contains("RECIPIENTS_businessname_"))
			{
				firstPart += "a.[RECIPIENTS_businessname_], ";
			}
			if(colNamesHash.Contains("PAYERS_lastname_"))
			{
				firstPart += "a.[PAYERS_lastname_], ";
			}
			if(colNamesHash.Contains("PAYERS_firstname_"))
			{
				firstPart += "a.[PAYERS_firstname_], ";
			}
			// Trims the last comma and space; when only Id is present the clause becomes SELECT
			// a.[Id].
			firstPart = firstPart.Substring(0, firstPart.Length - 2);
			var fullSql = firstPart + secondPart + thirdPart;
			return fullSql;
		}

		private string GetDeleteSql()
		{
			// Naming the alias deletes from the stored table and not from the table value.
			var firstPart = "DELETE a ";
			var secondPart = "FROM [Forms2026].[1099-INT] a INNER JOIN @rows b ";
			var thirdPart = "ON a.[Id] = b.Id";
			var fullSql = firstPart + secondPart + thirdPart;
			return fullSql;
		}

			/// <summary>
			/// Static, so the first instance to read the catalog fills it for every instance in the
			/// process.
			/// </summary>
			private static List<string> _tableColumnNames = new List<string>();//This is shared by all instances of this class

			/// <summary>
			/// Reads the column names of a user-defined table type from sys.table_types,
			/// sys.columns and sys.schemas, in column_id order, and caches them.
			/// </summary>
			public List<string> GetTableParameterColumnNames(string schemaName, string tableTypeName)
			{
				// Once any names are cached they are returned without a query, whatever schema and
				// type name are passed; an empty query result leaves the cache empty, so the next
				// call queries again.
				if (_tableColumnNames.Count > 0)
				{
					return _tableColumnNames;
				}
				// No CheckConnection runs here, so calling this directly before SetConnection
				// throws NullReferenceException on _connection.
				if (_connection.State == ConnectionState.Closed)
				{
					_connection.Open();
				}
				List<string> colNames = new List<string>();
				// Ordering by column_id yields the table type's declared column order, which
				// GetDataIntoTableValue uses for positional mapping.
				var sql = @"SELECT c.name AS ColumnName
                FROM sys.table_types tt
                	INNER JOIN sys.columns c ON c.object_id = tt.type_table_object_id
                	INNER JOIN sys.schemas s ON tt.schema_id=s.schema_id
                WHERE tt.name=@tableTypeName
                	AND s.name=@schemaName
                	ORDER BY tt.name, c.column_id";
				using (var cmd = new SqlCommand())
				{
					// Enlisted for the same reason as the data commands, since this query may run
					// inside a caller's open transaction.
					if (_transaction != null)
					{
						cmd.Transaction = _transaction;
					}
					cmd.Connection = _connection;
					cmd.CommandType = CommandType.Text;
					cmd.CommandText = sql;
					// The names are bound as parameters rather than written into the query text.
					cmd.Parameters.AddWithValue("tableTypeName", tableTypeName);
					cmd.Parameters.AddWithValue("schemaName", schemaName);
					using (var adapter = new SqlDataAdapter(cmd))
					{
						var returnData = new DataSet();
						adapter.Fill(returnData);

						// The catalog query returns one result set with a single ColumnName
						// column.
						var returnTable = returnData.Tables[0];
						foreach (DataRow row in returnTable.Rows)
						{
							colNames.Add(row["ColumnName"].ToString());
						}
					}
				}
				// The list handed back is the cached instance itself, so a caller that changes it
				// changes the names every instance uses.
				_tableColumnNames = colNames;
				return colNames;
		}
		#endregion
			

			/// <summary>
			/// Delegate shape for code that writes one record's values into a
			/// SqlParameterCollection.
			/// </summary>
			private delegate void SetSqlParameters(SqlParameterCollection parameters, I_1099_INT data);
	}
}
