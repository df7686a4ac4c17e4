/*
 * Wraps a MySQL connection opened by the constructor; commands run without an explicit
 * transaction, so each statement takes effect under the server's autocommit setting. Commit and
 * Dispose do the same work, disposing the last command and closing the connection; after either,
 * Connect must be called to open a new connection before running further queries.
 */
using System;
using MySql.Data.MySqlClient;
using System.Data;
using Core.Config;
using Core.Tools;

namespace Core.DB.Connections
{
    public class MySQLConnection : IConnection, IDisposable
    {
        #region Attribiutes
        private MySqlConnection m_connection = null;
        private MySqlCommand m_command = null;
        #endregion


        public MySQLConnection()
        {
            Connect();
        }

        #region IConnection Members

        public string DatabaseType
        {
            get { return ConnectionsTypes.MYSQL; }
        }

        public IDataReader ExecuteReader(String query)
        {
            // Each call replaces the stored command, so only the latest one is disposed on Commit
            // or Dispose.
            m_command = new MySqlCommand(query, m_connection);
            return m_command.ExecuteReader();
        }

        public void ExecuteQuery(String query)
        {
            m_command = new MySqlCommand(query, m_connection);            
            m_command.ExecuteNonQuery();
        }

        public void Connect()
        {
            string server = Core.Config.ConfigObj.DbHost;
            string database = Core.Config.ConfigObj.DbName;
            string uid = Core.Config.ConfigObj.DbUser;
            string password = Core.Config.ConfigObj.DbPass;
            string connectionString;
            // No port is given, so the provider's default port applies.
            connectionString = "SERVER=" + server + ";" + "DATABASE=" +
                                database + ";" + "UID=" + uid + ";" + "PASSWORD=" + password + ";";

            m_connection = new MySqlConnection(connectionString);
            m_connection.Open();
        }

        public void Commit()
        {
            if (m_command != null)
                m_command.Dispose();
            m_connection.Close();
            m_connection.Dispose();
        }

        public void Dispose()
        {
            // The command is null when no query has run on this object.
            if(m_command != null)
                m_command.Dispose();
            m_connection.Close();
            m_connection.Dispose();
        }

        #endregion
    }
}
