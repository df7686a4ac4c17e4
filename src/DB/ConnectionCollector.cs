/*
 * Chooses and opens a database connection whose class matches ConfigObj.DbType; an unknown type
 * returns null and an unset type throws NullReferenceException.
 */
using System;
using Core.DB.Connections;

namespace Core.DB
{
    public class ConnectionCollector
    {
        public ConnectionCollector()
        {
        }

        public IConnection GetConnection()
        {
            // Each constructor connects at once, so the returned object is already open.
            if(Core.Config.ConfigObj.DbType.Equals(ConnectionsTypes.FIREBIRD))
                return new FireBirdConnection();
            else if (Core.Config.ConfigObj.DbType.Equals(ConnectionsTypes.SQLITE))
                return new SQLiteConnection();
            else if (Core.Config.ConfigObj.DbType.Equals(ConnectionsTypes.MYSQL))
                return new MySQLConnection();
            else return null;
        }

    }
}
