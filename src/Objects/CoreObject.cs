using System;

namespace Core.Objects
{
    /// <summary>
    /// Использовать ICoreObject
    /// </summary>
    [Obsolete("Use ICoreObject")]
    public interface CoreObject
    {
        /// <summary>
        /// Таблица
        /// </summary>
        String Table { get; }
        /// <summary>
        /// Название полей в таблице
        /// </summary>
        String[] Columns { get; }
        /// <summary>
        /// Проверка на равенство
        /// </summary>
        /// <param name="obj">
        /// Объект
        /// </param>
        /// <returns>
        /// Сходство
        /// </returns>
        Boolean Equal(Object obj);
    }
}
