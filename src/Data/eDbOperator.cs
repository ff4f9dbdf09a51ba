/*
 * Runs SQL against a SQLite database through Mono.Data.Sqlite. Each public call opens its own
 * connection and disposes it before returning, so no connection or transaction lasts between
 * calls. Both ExecuteTable and ExecuteNonQuery build their command through CreateCommand, which
 * opens the connection and binds the values by position.
 */
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace altaTec.Data
{
    /// <summary>
    /// 数据库操作类
    /// Runs SQL on the SQLite database named by the connection string, for example
    /// "Data Source=app.db"; values bind in order to the '?' placeholders of the SQL.
    /// </summary>
    public class eDbOperator
    {
        private string connectionString;
        public eDbOperator(string connectionString)
        {
            this.connectionString = connectionString;
        }
        /// <summary>
        /// 执行查询，返回结果表
        /// </summary>
        public DataTable ExecuteTable(string sql, params object[] values)
        {
            DataTable table = new DataTable();
            using (SqliteConnection connection = new SqliteConnection(connectionString))
            using (SqliteCommand command = CreateCommand(connection, sql, values))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                // The table is filled while the reader and the connection are still open. It is
                // returned after both are disposed, so it no longer depends on the database.
                table.Load(reader);
            }
            return table;
        }
        /// <summary>
        /// 执行命令，返回影响的行数
        /// </summary>
        public int ExecuteNonQuery(string sql, params object[] values)
        {
            using (SqliteConnection connection = new SqliteConnection(connectionString))
            using (SqliteCommand command = CreateCommand(connection, sql, values))
            {
                return command.ExecuteNonQuery();
            }
        }
        private static SqliteCommand CreateCommand(SqliteConnection connection, string sql, object[] values)
        {
            // The connection is opened here, before the command is built, so each caller's using
            // block receives an already open connection.
            connection.Open();
            SqliteCommand command = new SqliteCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
            {
                // Parameters carry no names, so they fill the '?' placeholders left to right, and
                // a null value is bound as DBNull so SQLite stores NULL. For example, values
                // ("b1", "a.xml", "<x/>") fill the three placeholders of an _A04 insert in that
                // order.
                command.Parameters.Add(new SqliteParameter(DbType.Object, values[i] ?? DBNull.Value));
            }
            return command;
        }
    }
}
