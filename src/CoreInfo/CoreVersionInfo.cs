using System;

namespace Core.CoreInfo
{
    /// <summary>
    /// Содержит информацию о версии ядра
    /// </summary>
    public static class CoreVersionInfo
    {
        /// <summary>
        /// Версия ядра
        /// </summary>
        public const String Version = "2.2";

        /// <summary>
        /// Дата компиляции ядра
        /// </summary>
        public const String CompileDate = "2012.09.16";
    }
}
