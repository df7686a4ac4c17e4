using System;

namespace Core.Tools.DBVersionSystem
{
    /// <summary>
    /// Описание обновления
    /// </summary>
    public class DBHistoryAttribute : Attribute
    {
    }
}
