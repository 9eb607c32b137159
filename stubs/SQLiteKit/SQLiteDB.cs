// Stand-in for the SQLiteKit plug-in: SQLiteDB hands on to a Microsoft.Data.Sqlite connection.
using Microsoft.Data.Sqlite;

/// <summary>
/// One open database file. SQLiteQuery runs its statements on this connection.
/// </summary>
public class SQLiteDB
{
    internal SqliteConnection connection;

    /// <summary>
    /// Opens the database file at the given path; a missing file is created empty.
    /// </summary>
    public void Open(string path)
    {
        SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
        builder.DataSource = path;
        builder.Pooling = false;
        connection = new SqliteConnection(builder.ToString());
        connection.Open();
    }
}
