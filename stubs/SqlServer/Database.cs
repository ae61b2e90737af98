// Stand-in for SQL Server's engine: one in-memory database per connection string. It runs the
// statement shapes the project sends (CREATE SCHEMA / TABLE / TYPE ... AS TABLE, the catalog
// query on sys.table_types, and INSERT ... SELECT FROM @rows and UPDATE / SELECT / DELETE ...
// INNER JOIN @rows), converts values to the column types, and refuses what SQL Server refuses:
// unknown objects, a duplicate primary key, NULL in a NOT NULL column, too long text.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Data.SqlClient
{
	internal class Column
	{
		public string Name;
		public Type Type;
		public int Length;
		public int Scale;
		public bool NotNull;
		public bool PrimaryKey;
	}

	internal class Table
	{
		public List<Column> Columns;
		public List<object[]> Rows = new List<object[]>();

		public int IndexOf(string column)
		{
			int index = Columns.FindIndex(c => string.Equals(c.Name, column, StringComparison.OrdinalIgnoreCase));
			return index >= 0 ? index : throw new Exception($"Invalid column name '{column}'.");
		}
	}

	internal class Database
	{
		private const string Name = @"(?:\[[^\]]+\]|\w+)(?:\.(?:\[[^\]]+\]|\w+))?";
		private const string Join = @"FROM\s+(?<table>" + Name + @")\s+(?<ta>\w+)\s+INNER\s+JOIN\s+@(?<param>\w+)\s+(?<pa>\w+)\s+ON\s+(?<on>.+)";
		private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
		/// <summary>
		/// This stub keeps each database in a static map keyed by the exact connection string, so
		/// data lasts only while the process runs, and two strings that name one server with
		/// different text get separate databases. In SQL Server, data persists on the server.
		/// </summary>
		private static readonly ConcurrentDictionary<string, Database> Databases = new ConcurrentDictionary<string, Database>();

		private readonly HashSet<string> _schemas = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "dbo" };
		private readonly Dictionary<string, Table> _tables = new Dictionary<string, Table>(StringComparer.OrdinalIgnoreCase);
		private readonly Dictionary<string, Table> _types = new Dictionary<string, Table>(StringComparer.OrdinalIgnoreCase);

		public static Database For(string connectionString)
		{
			return Databases.GetOrAdd(connectionString, _ => new Database());
		}

		/// <summary>
		/// Runs one statement; returns its result set, or null for a statement without one. Each
		/// change is undone again through undoLog when that is not null.
		/// </summary>
		public DataTable Execute(string sql, SqlParameterCollection parameters, List<Action> undoLog, out int affected)
		{
			sql = Regex.Replace(sql, "--[^\n]*", "").Trim().TrimEnd(';').Trim();
			affected = -1;
			Match m;
			lock (this)
			{
				if ((m = Regex.Match(sql, @"^CREATE\s+SCHEMA\s+(?<name>" + Name + ")$", Options)).Success)
				{
					string schema = Unbracket(m.Groups["name"].Value);
					Create(_schemas.Add(schema), $"schema '{schema}'", () => _schemas.Remove(schema), undoLog);
				}
				else if ((m = Regex.Match(sql, @"^CREATE\s+(?<kind>TABLE|TYPE)\s+(?<name>" + Name + @")\s*(?<type>AS\s+TABLE\s*)?\((?<cols>.*)\)$", Options)).Success
					&& m.Groups["kind"].Value.Equals("TYPE", StringComparison.OrdinalIgnoreCase) == m.Groups["type"].Success)
				{
					// CREATE TABLE name (...), or CREATE TYPE name AS TABLE (...).
					var objects = m.Groups["type"].Success ? _types : _tables;
					string key = QualifiedName(m.Groups["name"].Value);
					if (!_schemas.Contains(key.Split('.')[0]))
					{
						throw new Exception($"The specified schema name \"{key.Split('.')[0]}\" either does not exist or you do not have permission to use it.");
					}
					var table = new Table { Columns = SplitList(m.Groups["cols"].Value).Select(ParseColumn).ToList() };
					Create(objects.TryAdd(key, table), $"object '{key}'", () => objects.Remove(key), undoLog);
				}
				else if (Regex.IsMatch(sql, @"\bsys\.table_types\b", Options))
				{
					// This stub answers any statement that mentions sys.table_types from
					// @schemaName and @tableTypeName alone, whatever the rest of the text asks.
					// SQL Server runs the actual query.
					return ColumnsOfType(parameters);
				}
				else if ((m = Regex.Match(sql, @"^INSERT\s+INTO\s+(?<table>" + Name + @")\s*\((?<cols>[^)]*)\)\s*SELECT\s+(?<select>.*?)\s+FROM\s+@(?<param>\w+)$", Options)).Success)
				{
					affected = Insert(m, parameters, undoLog);
				}
				else if ((m = Regex.Match(sql, @"^UPDATE\s+(?<target>\w+)\s+SET\s+(?<set>.*?)\s+" + Join + "$", Options)).Success)
				{
					affected = Update(m, parameters, undoLog);
				}
				else if ((m = Regex.Match(sql, @"^SELECT\s+(?<select>.*?)\s+" + Join + "$", Options)).Success)
				{
					return Select(m, parameters);
				}
				else if ((m = Regex.Match(sql, @"^DELETE\s+(?<target>\w+)\s+" + Join + "$", Options)).Success)
				{
					affected = Delete(m, parameters, undoLog);
				}
				else
				{
					throw new Exception($"Incorrect syntax, or a statement this stand-in does not run: {sql}");
				}
			}
			return null;
		}

		private static void Create(bool added, string what, Action undo, List<Action> undoLog)
		{
			if (!added)
			{
				throw new Exception($"There is already an {what} in the database.");
			}
			undoLog?.Add(undo);
		}

		/// <summary>
		/// The catalog query: the columns of the table type named by @schemaName and
		/// @tableTypeName, in column order, as rows of ColumnName.
		/// </summary>
		private DataTable ColumnsOfType(SqlParameterCollection parameters)
		{
			var result = new DataTable();
			result.Columns.Add("ColumnName", typeof(string));
			string key = parameters.Find("schemaName").Value + "." + parameters.Find("tableTypeName").Value;
			if (_types.TryGetValue(key, out var type))
			{
				foreach (var column in type.Columns)
				{
					result.Rows.Add(column.Name);
				}
			}
			return result;
		}

		private int Insert(Match m, SqlParameterCollection parameters, List<Action> undoLog)
		{
			var table = FindTable(m.Groups["table"].Value);
			var source = Rows(parameters, m.Groups["param"].Value);
			var targets = SplitList(m.Groups["cols"].Value).Select(c => table.IndexOf(Unbracket(c))).ToList();
			var values = SplitList(m.Groups["select"].Value).Select(c => source.IndexOf(Unbracket(c))).ToList();
			if (targets.Count != values.Count)
			{
				throw new Exception("The select list for the INSERT statement contains a different number of items than the insert list.");
			}
			var added = new List<object[]>();
			foreach (var sourceRow in source.Rows)
			{
				var row = table.Columns.Select(_ => (object)DBNull.Value).ToArray();
				for (int i = 0; i < targets.Count; i++)
				{
					row[targets[i]] = sourceRow[values[i]];
				}
				added.Add(Typed(table, row));
			}
			int key = table.Columns.FindIndex(c => c.PrimaryKey);
			if (key >= 0)
			{
				var keys = new HashSet<object>(table.Rows.Select(r => r[key]));
				var duplicate = added.FirstOrDefault(r => !keys.Add(r[key]));
				if (duplicate != null)
				{
					throw new Exception($"Violation of PRIMARY KEY constraint. Cannot insert duplicate key in object '{m.Groups["table"].Value}'. The duplicate key value is ({duplicate[key]}).");
				}
			}
			table.Rows.AddRange(added);
			var addedRows = new HashSet<object[]>(added);
			undoLog?.Add(() => table.Rows.RemoveAll(addedRows.Contains));
			return added.Count;
		}

		private int Update(Match m, SqlParameterCollection parameters, List<Action> undoLog)
		{
			var join = Joined(m, parameters);
			var sets = SplitList(m.Groups["set"].Value).Select(s => s.Split('=')).ToList();
			var assignments = sets.Select(s => (Target: join.Resolve(s[0], tableOnly: true), Source: join.Resolve(s[1]))).ToList();
			var changed = new List<(object[] Row, object[] Before, object[] After)>();
			foreach (var (row, sourceRow) in join.Pairs())
			{
				var after = (object[])row.Clone();
				foreach (var (target, source) in assignments)
				{
					after[target.Index] = (source.FromTable ? row : sourceRow)[source.Index];
				}
				changed.Add((row, (object[])row.Clone(), Typed(join.Table, after)));
			}
			foreach (var change in changed)
			{
				Array.Copy(change.After, change.Row, change.Row.Length);
			}
			undoLog?.Add(() => changed.ForEach(c => Array.Copy(c.Before, c.Row, c.Row.Length)));
			return changed.Count;
		}

		private DataTable Select(Match m, SqlParameterCollection parameters)
		{
			var join = Joined(m, parameters);
			var columns = SplitList(m.Groups["select"].Value).Select(c => join.Resolve(c)).ToList();
			var result = new DataTable();
			foreach (var column in columns)
			{
				var source = column.FromTable ? join.Table : join.Source;
				result.Columns.Add(source.Columns[column.Index].Name, source.Columns[column.Index].Type);
			}
			foreach (var (row, sourceRow) in join.Pairs())
			{
				result.Rows.Add(columns.Select(c => (c.FromTable ? row : sourceRow)[c.Index]).ToArray());
			}
			return result;
		}

		private int Delete(Match m, SqlParameterCollection parameters, List<Action> undoLog)
		{
			var join = Joined(m, parameters);
			var removed = join.Pairs().Select(p => p.Row).ToHashSet();
			var table = join.Table;
			table.Rows.RemoveAll(removed.Contains);
			undoLog?.Add(() => table.Rows.AddRange(removed));
			return removed.Count;
		}

		private Table FindTable(string name)
		{
			return _tables.TryGetValue(QualifiedName(name), out var table) ? table : throw new Exception($"Invalid object name '{name}'.");
		}

		/// <summary>
		/// The rows of a table-valued parameter, converted by ordinal to the columns of its type.
		/// </summary>
		private Table Rows(SqlParameterCollection parameters, string name)
		{
			var parameter = parameters.Find(name);
			if (parameter.SqlDbType != SqlDbType.Structured || !(parameter.Value is DataTable data))
			{
				throw new Exception($"The parameter @{name} is not a table-valued parameter.");
			}
			if (parameter.TypeName == null || !_types.TryGetValue(QualifiedName(parameter.TypeName), out var type))
			{
				throw new Exception($"Cannot find data type {parameter.TypeName}.");
			}
			if (data.Columns.Count != type.Columns.Count)
			{
				throw new Exception($"Trying to pass a table-valued parameter with {data.Columns.Count} column(s) where the corresponding user-defined table type requires {type.Columns.Count} column(s).");
			}
			var rows = new Table { Columns = type.Columns };
			rows.Rows.AddRange(data.Rows.Cast<DataRow>().Select(r => Typed(type, r.ItemArray)));
			return rows;
		}

		private Joined Joined(Match m, SqlParameterCollection parameters)
		{
			var join = new Joined
			{
				Table = FindTable(m.Groups["table"].Value),
				TableAlias = m.Groups["ta"].Value,
				Source = Rows(parameters, m.Groups["param"].Value),
				SourceAlias = m.Groups["pa"].Value,
			};
			var on = m.Groups["on"].Value.Split('=');
			if (on.Length != 2)
			{
				throw new Exception($"Incorrect syntax near '{m.Groups["on"].Value}'.");
			}
			join.On = (join.Resolve(on[0]), join.Resolve(on[1]));
			if (m.Groups["target"].Success && !string.Equals(m.Groups["target"].Value, join.TableAlias, StringComparison.OrdinalIgnoreCase))
			{
				throw new Exception($"The object \"{m.Groups["target"].Value}\" is not the table being changed.");
			}
			return join;
		}

		/// <summary>
		/// Converts each value to its column's type as SQL Server converts on assignment.
		/// </summary>
		private static object[] Typed(Table table, object[] values)
		{
			var row = new object[table.Columns.Count];
			for (int i = 0; i < row.Length; i++)
			{
				row[i] = Convert(values[i], table.Columns[i]);
			}
			return row;
		}

		private static object Convert(object value, Column column)
		{
			if (value == null || value is DBNull)
			{
				return column.NotNull ? throw new Exception($"Cannot insert the value NULL into column '{column.Name}'; column does not allow nulls.") : DBNull.Value;
			}
			try
			{
				if (column.Type == typeof(bool) && value is string text)
				{
					return text.Trim().ToUpperInvariant() switch
					{
						"TRUE" or "1" => true,
						"FALSE" or "0" => false,
						_ => throw new FormatException(),
					};
				}
				if (column.Type == typeof(decimal))
				{
					// Like the server, text takes a point as its only separator: "12,5" is an error, not 125.
					var amount = value is string digits
						? decimal.Parse(digits, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture)
						: System.Convert.ToDecimal(value, CultureInfo.InvariantCulture);
					// This stub drops the precision of decimal(p,s), so a value with more integer
					// digits than p is stored here. SQL Server raises an arithmetic overflow for
					// such a value.
					return Math.Round(amount, column.Scale, MidpointRounding.AwayFromZero);
				}
				var converted = System.Convert.ChangeType(value, column.Type, CultureInfo.InvariantCulture);
				if (converted is string s && column.Length > 0 && s.Length > column.Length)
				{
					throw new Exception($"String or binary data would be truncated in column '{column.Name}'.");
				}
				return converted;
			}
			catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
			{
				throw new Exception($"Error converting data type {value.GetType().Name} to {column.Type.Name} for column '{column.Name}'.", ex);
			}
		}

		/// <summary>
		/// Parses "[Name] type[(size)] [NOT] NULL [PRIMARY KEY]".
		/// </summary>
		private static Column ParseColumn(string definition)
		{
			var m = Regex.Match(definition, @"^(?<name>\[[^\]]+\]|\w+)\s+(?<type>\w+)\s*(?:\(\s*(?<size>\w+)\s*(?:,\s*(?<scale>\d+)\s*)?\))?(?<rest>.*)$", Options);
			if (!m.Success)
			{
				throw new Exception($"Incorrect syntax near '{definition}'.");
			}
			string rest = m.Groups["rest"].Value;
			// This stub reads only NOT NULL and PRIMARY KEY from the rest of a column definition
			// and ignores a DEFAULT clause. A column left out of an INSERT therefore gets NULL
			// here, where SQL Server would apply the default.
			bool primaryKey = Regex.IsMatch(rest, @"\bPRIMARY\s+KEY\b", Options);
			// This stub knows only bigint, bit, decimal/numeric and varchar/nvarchar, so a column
			// of another type, such as int or datetime, throws here. SQL Server accepts those
			// types.
			return new Column
			{
				Name = Unbracket(m.Groups["name"].Value),
				Type = m.Groups["type"].Value.ToLowerInvariant() switch
				{
					"bigint" => typeof(long),
					"bit" => typeof(bool),
					"decimal" or "numeric" => typeof(decimal),
					"nvarchar" or "varchar" => typeof(string),
					var other => throw new Exception($"Column, parameter, or variable: cannot find data type {other}."),
				},
				Length = int.TryParse(m.Groups["size"].Value, out int size) && m.Groups["type"].Value.ToLowerInvariant().EndsWith("char") ? size : 0,
				Scale = m.Groups["scale"].Success ? int.Parse(m.Groups["scale"].Value) : 0,
				NotNull = primaryKey || Regex.IsMatch(rest, @"\bNOT\s+NULL\b", Options),
				PrimaryKey = primaryKey,
			};
		}

		/// <summary>
		/// Splits a comma-separated list, leaving commas inside parentheses alone.
		/// </summary>
		private static List<string> SplitList(string list)
		{
			var items = new List<string>();
			int depth = 0, start = 0;
			for (int i = 0; i <= list.Length; i++)
			{
				if (i == list.Length || (list[i] == ',' && depth == 0))
				{
					items.Add(list.Substring(start, i - start).Trim());
					start = i + 1;
				}
				else if (list[i] == '(')
				{
					depth++;
				}
				else if (list[i] == ')')
				{
					depth--;
				}
			}
			return items.Where(i => i.Length > 0).ToList();
		}

		/// <summary>
		/// "[Forms2026].[1099-INT]" or "Forms2026.1099-INT_tbl" as "Forms2026.1099-INT"; no schema
		/// means dbo.
		/// </summary>
		private static string QualifiedName(string name)
		{
			var m = Regex.Match(name.Trim(), @"^(?:(?<schema>\[[^\]]+\]|[^.\[\]]+)\.)?(?<name>\[[^\]]+\]|[^.\[\]]+)$");
			return m.Success
				? (m.Groups["schema"].Success ? Unbracket(m.Groups["schema"].Value) : "dbo") + "." + Unbracket(m.Groups["name"].Value)
				: throw new Exception($"Invalid object name '{name}'.");
		}

		internal static string Unbracket(string name)
		{
			name = name.Trim();
			return name.StartsWith("[") && name.EndsWith("]") ? name.Substring(1, name.Length - 2) : name;
		}
	}

	/// <summary>
	/// A table joined to a table-valued parameter by "alias.[column] = alias.column".
	/// </summary>
	internal class Joined
	{
		public Table Table;
		public string TableAlias;
		public Table Source;
		public string SourceAlias;
		public ((bool FromTable, int Index) Left, (bool FromTable, int Index) Right) On;

		/// <summary>
		/// Resolves "alias.[column]" to the side it names and the column's index there; with
		/// tableOnly, the alias must be the table's.
		/// </summary>
		public (bool FromTable, int Index) Resolve(string reference, bool tableOnly = false)
		{
			var parts = reference.Trim().Split('.', 2);
			string alias = parts.Length == 2 ? parts[0].Trim() : TableAlias;
			bool fromTable = string.Equals(alias, TableAlias, StringComparison.OrdinalIgnoreCase);
			if ((!fromTable && !string.Equals(alias, SourceAlias, StringComparison.OrdinalIgnoreCase)) || (tableOnly && !fromTable))
			{
				throw new Exception($"The multi-part identifier \"{reference.Trim()}\" could not be bound.");
			}
			return (fromTable, (fromTable ? Table : Source).IndexOf(Database.Unbracket(parts[^1])));
		}

		public IEnumerable<(object[] Row, object[] SourceRow)> Pairs()
		{
			foreach (var row in Table.Rows.ToList())
			{
				foreach (var sourceRow in Source.Rows)
				{
					var left = (On.Left.FromTable ? row : sourceRow)[On.Left.Index];
					var right = (On.Right.FromTable ? row : sourceRow)[On.Right.Index];
					// This stub compares with object.Equals on the converted values, so a bigint
					// column never matches a decimal column. SQL Server converts implicitly and
					// would match equal numbers. Strings are compared ordinally here, while SQL
					// Server compares them by the column's collation.
					if (!(left is DBNull) && left.Equals(right))
					{
						yield return (row, sourceRow);
					}
				}
			}
		}
	}
}
