/*
 * Wraps a SQLite database file named by ConfigObj.DbHost, opened by the constructor. Writes share
 * one command and one transaction, both created on the first ExecuteQuery after Connect or after a
 * Commit; reads create a new command each time on the same connection. Commit ends the transaction
 * and clears both fields, and Dispose commits before closing, so pending writes are saved unless
 * the commit fails.
 */
using System;
using System.Data.SQLite;
using System.Data;
using Core.Config;
using Core.Tools;
using System.Windows.Forms;

namespace Core.DB.Connections
{
    public class SQLiteConnection : IConnection, IDisposable
    {
        #region Attribiutes
        /// <summary>
        /// Fully qualified because this class has the same name as the provider's connection class.
        /// </summary>
        private System.Data.SQLite.SQLiteConnection m_sqlCon = null;
        private SQLiteCommand m_sqlCommand = null;
        private SQLiteTransaction m_transaction = null;
        #endregion


        public SQLiteConnection()
        {
            Connect();
        }

        #region IConnection Members

        public string DatabaseType
        {
            get { return ConnectionsTypes.SQLITE; }
        }

        public IDataReader ExecuteReader(String query)
        {
            System.Data.SQLite.SQLiteCommand sqlCommand = m_sqlCon.CreateCommand();
            sqlCommand.CommandText = query;
            return sqlCommand.ExecuteReader();
        }

        public void ExecuteQuery(String query)
        {
            // Created lazily, so a Commit with no writes before it finds nothing to commit.
            if(m_sqlCommand == null)
                m_sqlCommand = m_sqlCon.CreateCommand();
            if(m_transaction == null)
                m_transaction = m_sqlCon.BeginTransaction();
            m_sqlCommand.CommandText = query;
            m_sqlCommand.ExecuteNonQuery();
        }

        public void Connect()
        {
            string fileName = Core.Config.ConfigObj.DbHost;
            try
            {
                // First tries the name as given, resolved from the current directory; on any
                // failure a name without a colon is retried under the executable directory, for
                // example "data.db" becomes the executable directory plus "/data.db", and a second
                // failure propagates.
                m_sqlCon = new System.Data.SQLite.SQLiteConnection(
                    string.Format("Data Source={0};Version=3;New=False;Compress=True;",fileName));
                m_sqlCon.Open();
            }catch(Exception ex)
            {
                if (fileName.IndexOf(":") == -1)
                    fileName = new PathCutHelper().GetExecutablePath() + "/" + fileName;
                m_sqlCon = new System.Data.SQLite.SQLiteConnection(
                    string.Format("Data Source={0};Version=3;New=False;Compress=True;", fileName));
                m_sqlCon.Open();
            }
            
        }

        /// <summary>
        /// A commit with no open transaction is ignored silently; a failed commit throws and keeps
        /// the transaction open. The fields are cleared only after a successful commit.
        /// </summary>
        public void Commit()
        {
            try
            {
                // With no open transaction this line throws NullReferenceException, which the
                // catch ignores because m_transaction is null.
                m_transaction.Commit();
                m_sqlCommand.Dispose();
                m_transaction.Dispose();
                m_sqlCommand = null;
                m_transaction = null;
            }
            catch
            {
                if (m_transaction != null)
                    throw;
            }
        }

        public void Dispose()
        {
            // Commits pending writes before closing; the connection closes even when the commit
            // fails, and the failure is thrown.
            try
            {
                Commit();
            }
            finally
            {
                // Non-null only when the commit failed, since a successful commit already disposed
                // and cleared it.
                if (m_sqlCommand != null)
                    m_sqlCommand.Dispose();
                m_sqlCon.Close();
                m_sqlCon.Dispose();
            }
        }

        #endregion
    }
}
