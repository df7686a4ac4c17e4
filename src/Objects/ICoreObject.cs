namespace Core.Objects
{
    /// <summary>
    /// Интерфейс для обозначения объектов классов
    /// </summary>
    public interface ICoreObject
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        int Id { get; set; }
    }
}
