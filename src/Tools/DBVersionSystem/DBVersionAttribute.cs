using System;

namespace Core.Tools.DBVersionSystem
{
    /// <summary>
    /// Атрибут обновления
    /// </summary>
    public class DBVersionAttribute : Attribute
    {
    }
}
