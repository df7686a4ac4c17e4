namespace Core.DB.Connections
{
    /// <summary>
    /// Содержит список всех возможных соединений
    /// </summary>
    public static class ConnectionsTypes
    {
        /// <summary>
        /// FireBird
        /// </summary>
        public const string FIREBIRD = "FireBird";
        /// <summary>
        /// SQLite
        /// </summary>
        public const string SQLITE = "SQLite";
        /// <summary>
        /// MySQL
        /// </summary>
        public const string MYSQL = "MySQL";
    }
}
