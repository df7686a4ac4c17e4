using System;

namespace Core.Tools.GlobalHotKeys
{
    /// <summary>
    /// Задает модификаторы для глобального перехвата сочетаний
    /// </summary>
    [Flags]
    public enum ModifierKeys : uint
    {
        /// <summary>
        /// Flags, so keys can be combined with bitwise or: Control | Shift gives 0x0006.
        /// </summary>
        Alt = 0x0001,
        Control = 0x0002,
        Shift = 0x0004,
        Win = 0x0008
    }
}
