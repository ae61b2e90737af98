/*
 * Contract of the database class that the host finds by DataOperationsAttribute. Items pass as
 * object lists, each method reports through a DatabaseOperationResult, and Program sets the
 * connection before it calls Insert and then Select.
 */
using System;
using System.Collections.Generic;

namespace FireFormInterfaces
{
	public interface IDatabaseOperations
	{
		void SetEncryptionMethods(Func<string, string> encrypt, Func<string, string> decrypt);
		void SetConnection(IDatabaseConnection connection);
		DatabaseOperationResult Select(List<object> dataItems);
		DatabaseOperationResult Insert(List<object> dataItems);
		DatabaseOperationResult Update(List<object> dataItems);
		DatabaseOperationResult Delete(List<object> dataItems);
		List<object> ExtractOperableItems(List<object> objects);
		List<string> GetTableParameterColumnNames(string schemaName, string tableTypeName);
	}
}
