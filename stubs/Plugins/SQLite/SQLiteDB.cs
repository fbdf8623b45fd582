// Stand-in for the game's SQLite wrapper plugin (SQLiteDB, SQLiteQuery), over Microsoft.Data.Sqlite: real queries on an in-memory copy of the database.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using Microsoft.Data.Sqlite;

public class SQLiteDB
{
	internal SqliteConnection m_Connection;

	// Opens the database held in the stream: a SQLite file, or SQL text (schema and rows) to run.
	public void OpenStream(string name, Stream stream)
	{
		byte[] bytes = ((MemoryStream)stream).ToArray();
		m_Connection = new SqliteConnection("Data Source=:memory:");
		m_Connection.Open();

		if (bytes.Length >= 16 && Encoding.ASCII.GetString(bytes, 0, 15) == "SQLite format 3")
		{
			string file = Path.Combine(Path.GetTempPath(), name + "_" + Guid.NewGuid().ToString("N") + ".db");
			File.WriteAllBytes(file, bytes);
			using (var src = new SqliteConnection("Data Source=" + file + ";Pooling=False"))
			{
				src.Open();
				src.BackupDatabase(m_Connection);
			}
			File.Delete(file);
		}
		else
		{
			using (SqliteCommand cmd = m_Connection.CreateCommand())
			{
				cmd.CommandText = Encoding.UTF8.GetString(bytes);
				cmd.ExecuteNonQuery();
			}
		}
	}
}

public class SQLiteQuery
{
	SQLiteDB m_DB;
	string m_Query;
	SqliteCommand m_Command;
	SqliteDataReader m_Reader;

	public SQLiteQuery(SQLiteDB db, string query)
	{
		m_DB = db;
		m_Query = query;
	}

	// Moves to the next row; false when there is none. A released query runs again from its first row.
	public bool Step()
	{
		if (m_Reader == null)
		{
			m_Command = m_DB.m_Connection.CreateCommand();
			m_Command.CommandText = m_Query;
			m_Reader = m_Command.ExecuteReader();
		}
		return m_Reader.Read();
	}

	object Value(string field)
	{
		return m_Reader.GetValue(m_Reader.GetOrdinal(field));
	}

	public bool IsNULL(string field) { return Value(field) is DBNull; }

	public string GetString(string field)
	{
		object v = Value(field);
		return v is DBNull ? null : Convert.ToString(v, CultureInfo.InvariantCulture);
	}

	public int GetInteger(string field)
	{
		object v = Value(field);
		return v is DBNull ? 0 : Convert.ToInt32(v, CultureInfo.InvariantCulture);
	}

	public void Release()
	{
		if (m_Reader != null) m_Reader.Dispose();
		if (m_Command != null) m_Command.Dispose();
		m_Reader = null;
		m_Command = null;
	}
}
