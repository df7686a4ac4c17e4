namespace Core.Tools.DBVersionSystem
{
    /// <summary>
    /// Информация об обновлении
    /// </summary>
    public interface IDBVersionInformation
    {
        /// <summary>
        /// Атрибут обновления
        /// </summary>
        DBVersionAttribute VersionAttribute { get; }
        /// <summary>
        /// Тело обновления
        /// </summary>
        IDBVersionBody VersionBody { get; }
        /// <summary>
        /// Описание обновления
        /// </summary>
        DBHistoryAttribute HistoryAttribute { get; }
    }
}
