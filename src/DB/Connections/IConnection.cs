using System;
using System.Data;

namespace Core.DB.Connections
{
    /// <summary>
    /// Интерфейс для подключений к БД
    /// </summary>
    public interface IConnection : IDisposable
    {
        /// <summary>
        /// Возвращает тип БД
        /// </summary>
        String DatabaseType
        {
            // Expected to match one of the ConnectionsTypes constants.
            get;
        }
        /// <summary>
        /// Выполнить запрос на получение данных
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        IDataReader ExecuteReader(string query);
        /// <summary>
        /// Выполнить запрос
        /// </summary>
        /// <param name="query"></param>
        void ExecuteQuery(string query);
        /// <summary>
        /// Подключиться
        /// </summary>
        void Connect();
        /// <summary>
        /// Применить все запросы
        /// </summary>
        void Commit();
    }
}
