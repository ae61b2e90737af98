using System;

namespace FireFormInterfaces
{
	/// <summary>
	/// The outcome of a data method: on failure, the exception and the SQL that was sent.
	/// </summary>
	public class DatabaseOperationResult
	{
		public DatabaseOperationResult(bool success, Exception exception, string sql)
		{
			Success = success;
			Exception = exception;
			Sql = sql;
		}

		public bool Success { get; }
		public Exception Exception { get; }
		public string Sql { get; }
	}
}
