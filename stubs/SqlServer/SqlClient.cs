// Stand-in for SQL Server and its client (System.Data.SqlClient), which cannot run on these
// machines. It keeps one in-memory database per connection string and runs the statements the
// project sends: the schema script, the table-type catalog query and the data statements of
// FireFormData. See Database.cs for the engine; only the members the project calls are here.
using System;
using System.Collections.Generic;
using System.Data;

namespace System.Data.SqlClient
{
	public class SqlConnection : IDisposable
	{
		public SqlConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		public string ConnectionString { get; }
		public ConnectionState State { get; private set; } = ConnectionState.Closed;
		internal SqlTransaction PendingTransaction { get; set; }
		internal Database Database => Database.For(ConnectionString);

		public void Open()
		{
			if (State == ConnectionState.Open)
			{
				throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
			}
			State = ConnectionState.Open;
		}

		public SqlTransaction BeginTransaction()
		{
			if (State != ConnectionState.Open)
			{
				throw new InvalidOperationException("BeginTransaction requires an open and available Connection.");
			}
			if (PendingTransaction != null)
			{
				throw new InvalidOperationException("SqlConnection does not support parallel transactions.");
			}
			return PendingTransaction = new SqlTransaction(this);
		}

		internal void Close()
		{
			PendingTransaction?.Rollback();
			State = ConnectionState.Closed;
		}

		public void Dispose()
		{
			Close();
		}
	}

	/// <summary>
	/// Records how to undo each change made under it; Rollback undoes them newest first.
	/// </summary>
	public class SqlTransaction : IDisposable
	{
		internal readonly List<Action> UndoLog = new List<Action>();

		internal SqlTransaction(SqlConnection connection)
		{
			Connection = connection;
		}

		internal SqlConnection Connection { get; private set; }

		public void Commit()
		{
			End().UndoLog.Clear();
		}

		public void Rollback()
		{
			var connection = Connection;
			End();
			lock (connection.Database)
			{
				for (int i = UndoLog.Count - 1; i >= 0; i--)
				{
					UndoLog[i]();
				}
			}
			UndoLog.Clear();
		}

		public void Dispose()
		{
			if (Connection != null)
			{
				Rollback();
			}
		}

		private SqlTransaction End()
		{
			if (Connection == null)
			{
				throw new InvalidOperationException("This SqlTransaction has completed; it is no longer usable.");
			}
			Connection.PendingTransaction = null;
			Connection = null;
			return this;
		}
	}

	public class SqlParameter
	{
		public SqlParameter(string parameterName, SqlDbType dbType)
		{
			ParameterName = parameterName;
			SqlDbType = dbType;
		}

		internal string ParameterName { get; }
		internal SqlDbType SqlDbType { get; }
		public object Value { get; set; }
		public string TypeName { get; set; }
	}

	public class SqlParameterCollection
	{
		private readonly List<SqlParameter> _parameters = new List<SqlParameter>();

		public SqlParameter Add(SqlParameter value)
		{
			_parameters.Add(value);
			return value;
		}

		public SqlParameter AddWithValue(string parameterName, object value)
		{
			return Add(new SqlParameter(parameterName, SqlDbType.NVarChar) { Value = value });
		}

		/// <summary>
		/// Finds a parameter by name, with or without its leading "@".
		/// </summary>
		internal SqlParameter Find(string name)
		{
			return _parameters.Find(p => string.Equals(p.ParameterName.TrimStart('@'), name.TrimStart('@'), StringComparison.OrdinalIgnoreCase))
				?? throw new Exception($"Must declare the scalar variable \"@{name.TrimStart('@')}\".");
		}
	}

	public class SqlCommand : IDisposable
	{
		public SqlConnection Connection { get; set; }
		public SqlTransaction Transaction { get; set; }
		public CommandType CommandType { get; set; } = CommandType.Text;
		public string CommandText { get; set; }
		public SqlParameterCollection Parameters { get; } = new SqlParameterCollection();

		public int ExecuteNonQuery()
		{
			Run(out int affected);
			return affected;
		}

		/// <summary>
		/// Checks the connection and transaction as SqlClient does, then runs the statement.
		/// </summary>
		internal DataTable Run(out int affected)
		{
			if (Connection == null || Connection.State != ConnectionState.Open)
			{
				throw new InvalidOperationException("The command requires an open and available Connection.");
			}
			if (Transaction != Connection.PendingTransaction)
			{
				throw new InvalidOperationException(Transaction == null
					? "The command must have a transaction when its connection is in a pending local transaction."
					: "The transaction is not associated with the current connection or has been completed.");
			}
			return Connection.Database.Execute(CommandText, Parameters, Transaction?.UndoLog, out affected);
		}

		public void Dispose()
		{
		}
	}

	public class SqlDataAdapter : IDisposable
	{
		private readonly SqlCommand _selectCommand;

		public SqlDataAdapter(SqlCommand selectCommand)
		{
			_selectCommand = selectCommand;
		}

		/// <summary>
		/// Adds the statement's result set to the DataSet as "Table", opening a closed connection
		/// for the call and closing it again, as SqlClient does.
		/// </summary>
		public int Fill(DataSet dataSet)
		{
			var connection = _selectCommand.Connection;
			bool opened = connection != null && connection.State == ConnectionState.Closed;
			if (opened)
			{
				connection.Open();
			}
			try
			{
				var table = _selectCommand.Run(out _) ?? new DataTable();
				table.TableName = "Table";
				dataSet.Tables.Add(table);
				return table.Rows.Count;
			}
			finally
			{
				if (opened)
				{
					connection.Close();
				}
			}
		}

		public void Dispose()
		{
		}
	}
}
