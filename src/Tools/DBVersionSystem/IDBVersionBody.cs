namespace Core.Tools.DBVersionSystem
{
    /// <summary>
    /// Тело обновления
    /// </summary>
    public interface IDBVersionBody
    {
        /// <summary>
        /// Выполняет обновление
        /// </summary>
        void Execute();
    }
}
