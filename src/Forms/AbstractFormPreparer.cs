using System;
using System.Windows.Forms;

namespace Core.Forms
{
    /// <summary>
    /// Использовать IFormPreparer
    /// </summary>
    [Obsolete("Use IFormPreparer")]
    public interface AbstractFormPreparer
    {
        /// <summary>
        /// Подготавливает форму
        /// </summary>
        void PrepareForm();
        /// <summary>
        /// Устанавливает события
        /// </summary>
        void SetEvents();
    }

    /// <summary>
    /// Подготовщик формы
    /// </summary>
    public interface IFormPreparer
    {
        /// <summary>
        /// Подготавливает форму
        /// </summary>
        void PrepareForm();
        /// <summary>
        /// Устанавливает события
        /// </summary>
        void SetEvents();

        /// <summary>
        /// The form that PrepareForm and SetEvents set up.
        /// </summary>
        Form Form { get; }
    }
}
