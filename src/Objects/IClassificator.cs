using System;

namespace Core.Objects
{
    /// <summary>
    /// Интерфейс для объекта, который хранится в таблице классификаторов
    /// </summary>
    public interface IClassificator
    {
        /// <summary>
        /// Имя
        /// </summary>
        String Name { get; set; }
        /// <summary>
        /// Уникальный код
        /// </summary>
        String UniqueCode { get; set; }
        /// <summary>
        /// Заблокирован ли объект
        /// </summary>
        Boolean Blocked { get; set; }
        /// <summary>
        /// Идентификатор
        /// </summary>
        Int32 Id { get; set; }
    }
}
