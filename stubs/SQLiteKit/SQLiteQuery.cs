// Stand-in for the SQLiteKit plug-in: SQLiteQuery hands on to a Microsoft.Data.Sqlite command and data reader.
using Microsoft.Data.Sqlite;

/// <summary>
/// One SQL statement, prepared as given, read a row at a time.
/// </summary>
public class SQLiteQuery
{
    private SqliteCommand command;
    private SqliteDataReader reader;

    /// <summary>
    /// Prepares the SQL text unchanged; an error in it throws here.
    /// </summary>
    public SQLiteQuery(SQLiteDB db, string query)
    {
        command = db.connection.CreateCommand();
        command.CommandText = query;
        command.Prepare();
    }

    /// <summary>
    /// Moves to the next row and says whether there is one. The first call runs the statement, so
    /// a statement without rows (UPDATE, INSERT, DELETE) runs then and returns false.
    /// </summary>
    public bool Step()
    {
        if (reader == null)
        {
            reader = command.ExecuteReader();
        }
        return reader.Read();
    }

    /// <summary>
    /// The column's value in the current row; NULL gives 0.
    /// </summary>
    public int GetInteger(string column)
    {
        int i = reader.GetOrdinal(column);
        if (reader.IsDBNull(i))
        {
            return 0;
        }
        return reader.GetInt32(i);
    }

    /// <summary>
    /// The column's value in the current row; NULL gives 0.
    /// </summary>
    public double GetDouble(string column)
    {
        int i = reader.GetOrdinal(column);
        if (reader.IsDBNull(i))
        {
            return 0;
        }
        return reader.GetDouble(i);
    }

    /// <summary>
    /// The column's value in the current row as text; NULL gives null.
    /// </summary>
    public string GetString(string column)
    {
        int i = reader.GetOrdinal(column);
        if (reader.IsDBNull(i))
        {
            return null;
        }
        return reader.GetString(i);
    }

    /// <summary>
    /// Frees the statement and its reader.
    /// </summary>
    public void Release()
    {
        if (reader != null)
        {
            reader.Dispose();
        }
        command.Dispose();
    }
}
