/*
 * Reads and writes the storedImage table of ColoringBook.sqlite: GetSqliteString returns every
 * row's Name, SetSqliteString appends a name, and DeleteRow removes rows whose column matches a
 * value. Each method opens its own SqliteDatabase, and the private helpers quote text and
 * identifiers before they are joined into SQL.
 */
using UnityEngine;
using System.Collections.Generic;


public class SqliteManager
{
    public List<string> GetSqliteString()
    {
        List<string> names = new List<string>();
        SqliteDatabase sqlDB = new SqliteDatabase("ColoringBook.sqlite");
        const string query = "SELECT *FROM storedImage";
        DataTable table = sqlDB.ExecuteQuery(query);
        foreach (DataRow row in table.Rows)
        {
            names.Add(row["Name"].ToString());
        }

        return names;
    }

    public void SetSqliteString(string ColumnName)
    {
        const string query = "SELECT *FROM storedImage";
        SqliteDatabase sqlDB = new SqliteDatabase("ColoringBook.sqlite");
        DataTable dt = sqlDB.ExecuteQuery(query);
        // The new Index is the current row count, so with 3 rows the inserted row gets Index 3.
        int _id = dt.Rows.Count;

        Debug.Log("Inserting");
        var queryInsert1 = "INSERT INTO storedImage ('Index','Name') VALUES "
                           + "('" + _id + "','" + EscapeLiteral(ColumnName) + "')";
        // Insert failures are logged as warnings instead of being thrown.
        try
        {
            sqlDB.ExecuteNonQuery(queryInsert1);
            Debug.Log("Row Inseted  " + _id);
        }
        catch (System.Exception e)
        {
            Debug.LogWarning("DB ERROR  " + _id + " Word = " + ColumnName + "\n " + e);
        }
    }

    public void DeleteRow(string tablename, string columnName, string value)
    {
        string rowdelete = "delete from " + QuoteIdentifier(tablename) + " where " + QuoteIdentifier(columnName) + " = " + "'" + EscapeLiteral(value) + "'";
        SqliteDatabase sqlDB = new SqliteDatabase("ColoringBook.sqlite");
        try
        {
            sqlDB.ExecuteNonQuery(rowdelete);
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }

    private static string EscapeLiteral(string text)
    {
        // Doubles single quotes, so it's becomes it''s; null becomes an empty string.
        return text == null ? string.Empty : text.Replace("'", "''");
    }

    private static string QuoteIdentifier(string identifier)
    {
        // Wraps the name in double quotes and doubles any inner double quote, so a"b becomes
        // "a""b".
        return "\"" + (identifier == null ? string.Empty : identifier.Replace("\"", "\"\"")) + "\"";
    }
}
