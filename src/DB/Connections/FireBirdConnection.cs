/*
 * Wraps a Firebird connection that keeps one transaction open from construction to disposal: the
 * constructor connects and begins it, every command runs inside it, Commit ends it and begins the
 * next, and Dispose commits the last one before closing. Work is therefore saved only by Commit or
 * Dispose.
 */
using System;
using FirebirdSql.Data.FirebirdClient;
using System.Data;
using Core.Config;
using Core.Tools;

namespace Core.DB.Connections
{
    public class FireBirdConnection : IConnection, IDisposable
    {
        #region Attribiutes
        private FbConnection m_connection = null;
        private FbTransaction m_transaction = null;
        private FbCommand m_command = null;
        private string m_connectionString = null;
        #endregion


        public FireBirdConnection()
        {
            Connect();
        }

        #region IConnection Members

        public string DatabaseType
        {
            get { return ConnectionsTypes.FIREBIRD; }
        }

        public IDataReader ExecuteReader(String query)
        {
            // Each call replaces the stored command; the reader sees changes made earlier in the
            // same transaction even before they are committed.
            m_command = new FbCommand(query, m_connection, m_transaction);
            return m_command.ExecuteReader();
        }

        public void ExecuteQuery(String query)
        {
            m_command = new FbCommand(query, m_connection, m_transaction);
            m_command.ExecuteNonQuery();
        }

        public void Connect()
        {
            // Port 3050 and dialect 3 are fixed; the charset comes from DbUniqueCode.
            m_connectionString = String.Format("User={0}; Password={1}; Database={2}; DataSource={3}; Port=3050; Dialect=3; Charset={4}; ",
                ConfigObj.DbUser, ConfigObj.DbPass, ConfigObj.DbName, ConfigObj.DbHost, ConfigObj.DbUniqueCode);            
            m_connection = new FbConnection(m_connectionString);
            m_connection.Open();
            m_transaction = m_connection.BeginTransaction();
        }

        public void Commit()
        {
            // A new transaction starts after the commit, so later commands and Dispose use it.
            m_transaction.Commit();
            m_transaction = m_connection.BeginTransaction();
        }

        public void Dispose()
        {
            // Commit always leaves a transaction open, so there is one here to commit.
            m_transaction.Commit();
            m_connection.Close();
            m_connection.Dispose();
        }

        #endregion
    }
}
