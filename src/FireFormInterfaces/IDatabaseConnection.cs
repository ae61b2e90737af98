using System.Data.SqlClient;

namespace FireFormInterfaces
{
	/// <summary>
	/// Handed in by the caller: the connection to use and, when not null, the transaction that
	/// every statement joins.
	/// </summary>
	public interface IDatabaseConnection
	{
		SqlConnection Connection { get; }
		SqlTransaction Transaction { get; }
	}
}
