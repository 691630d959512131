// Replacement for the SqliteDatabase/DataTable/DataRow helper: hands the SQL on to Microsoft.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

public class DataRow
{
    private readonly Dictionary<string, object> values = new Dictionary<string, object>();

    public object this[string column]
    {
        get { return values[column]; }
        set { values[column] = value; }
    }
}

public class DataTable
{
    public List<DataRow> Rows = new List<DataRow>();
}

public class SqliteDatabase
{
    private readonly string connectionString;

    // Opens persistentDataPath/<fileName>; a missing file is created from the schema shipped as
    // Resources/<fileName>.txt.
    public SqliteDatabase(string fileName)
    {
        string path = Path.Combine(Application.persistentDataPath, fileName);
        connectionString = new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString();
        if (!File.Exists(path))
            ExecuteNonQuery(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", fileName + ".txt")));
    }

    public DataTable ExecuteQuery(string query)
    {
        var table = new DataTable();
        using (var connection = new SqliteConnection(connectionString))
        {
            connection.Open();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = query;
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var row = new DataRow();
                        for (int i = 0; i < reader.FieldCount; i++)
                            row[reader.GetName(i)] = reader.GetValue(i);
                        table.Rows.Add(row);
                    }
                }
            }
        }
        return table;
    }

    public void ExecuteNonQuery(string query)
    {
        using (var connection = new SqliteConnection(connectionString))
        {
            connection.Open();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = query;
                command.ExecuteNonQuery();
            }
        }
    }
}
