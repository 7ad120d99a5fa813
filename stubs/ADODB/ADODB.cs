// Stand-in for ADODB (the ADO COM interop, Windows only): a small replacement over Mono.Data.Sqlite.
// A connection string names a SQLite file; a recordset reads all its rows when it opens (a static cursor).
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace ADODB
{
	public enum CursorTypeEnum { adOpenStatic = 3 }

	public enum LockTypeEnum { adLockReadOnly = 1 }

	public enum ObjectStateEnum { adStateClosed = 0, adStateOpen = 1 }

	public interface Connection
	{
		int ConnectionTimeout { get; set; }
		int CommandTimeout { get; set; }
		int State { get; }
		void Open(string ConnectionString, string UserID, string Password, int Options);
		void Close();
	}

	public class ConnectionClass : Connection
	{
		internal SqliteConnection connection;

		public int ConnectionTimeout { get; set; }
		public int CommandTimeout { get; set; }

		public int State
		{
			get { return (int)(connection != null && connection.State == System.Data.ConnectionState.Open ? ObjectStateEnum.adStateOpen : ObjectStateEnum.adStateClosed); }
		}

		/// <summary>
		/// UserID, Password and Options are ignored, and ConnectionTimeout is never applied; ADO
		/// passes the credentials on to the provider.
		/// </summary>
		public void Open(string ConnectionString, string UserID, string Password, int Options)
		{
			connection = new SqliteConnection(ConnectionString);
			connection.Open();
		}

		public void Close()
		{
			connection.Close();
		}
	}

	public class Field
	{
		readonly RecordsetClass recordset;
		readonly int index;

		internal Field(RecordsetClass recordset, int index)
		{
			this.recordset = recordset;
			this.index = index;
		}

		public string Name { get { return recordset.names[index]; } }

		/// <summary>The value in the current row; like ADO, there is none at EOF.</summary>
		public object Value
		{
			get
			{
				if (recordset.EOF)
					throw new InvalidOperationException("Either BOF or EOF is True, or the current record has been deleted.");
				return recordset.rows[recordset.position][index];
			}
		}
	}

	public class Fields
	{
		readonly RecordsetClass recordset;

		internal Fields(RecordsetClass recordset)
		{
			this.recordset = recordset;
		}

		public int Count { get { return recordset.names.Length; } }

		public Field this[int index] { get { return new Field(recordset, index); } }
	}

	public class RecordsetClass
	{
		internal string[] names = new string[0];
		internal List<object[]> rows = new List<object[]>();
		internal int position;

		public void Open(string Source, Connection ActiveConnection, CursorTypeEnum CursorType, LockTypeEnum LockType, int Options)
		{
			using (SqliteCommand command = ((ConnectionClass)ActiveConnection).connection.CreateCommand())
			{
				command.CommandText = Source;
				command.CommandTimeout = ActiveConnection.CommandTimeout;
				using (SqliteDataReader reader = command.ExecuteReader())
				{
					names = new string[reader.FieldCount];
					for (int i = 0; i < names.Length; i++)
						names[i] = reader.GetName(i);
					while (reader.Read())
					{
						object[] row = new object[names.Length];
						reader.GetValues(row);
						rows.Add(row);
					}
				}
			}
			position = 0;
		}

		public Fields Fields { get { return new Fields(this); } }

		public bool EOF { get { return position >= rows.Count; } }

		public void MoveFirst()
		{
			position = 0;
		}

		public void MoveNext()
		{
			// ADO raises an error when MoveNext is called while EOF is already true. This stub
			// just keeps incrementing, so EOF stays true.
			position++;
		}

		public void Close()
		{
			rows.Clear();
		}
	}
}
