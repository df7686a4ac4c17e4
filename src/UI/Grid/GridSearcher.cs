using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Core.UI.Grid
{
    /// <summary>
    /// Класс для фильтрации строк в таблице
    /// </summary>
    public class GridSearcher
    {
        public GridSearcher()
        {

        }

        /// <summary>
        /// Ищет в таблице совпадения по переданной строке
        /// </summary>
        /// <param name="keyword">
        /// Строка для поиска
        /// </param>
        /// <param name="grid">
        /// Таблица
        /// </param>        
        public void Search(string keyword, DataGridView grid)
        {
            // Case-insensitive substring match over all cells; a row is hidden when no cell
            // contains the keyword, and an empty keyword shows every row.
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            bool hiden;

            //Для каждой строки таблицы
            foreach (DataGridViewRow row in grid.Rows)
            {
                hiden = true;
                //Для каждой ячейки в строке
                foreach (DataGridViewCell cell in row.Cells)
                {
                    //Если значение в ячейке содержит ключевую фразу
                    if (cell.Value != null && cell.Value.ToString().ToLower().IndexOf(keyword.ToLower()) != -1)
                        hiden = false;
                }
                if (hiden)
                    row.Visible = false;
                else
                    row.Visible = true;

                // Checked after matching, so a null or empty keyword makes every row visible
                // again.
                if (String.IsNullOrEmpty(keyword))
                    row.Visible = true;
            }
        }
    }
}
