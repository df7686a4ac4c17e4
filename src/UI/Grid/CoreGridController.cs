/*
 * Fills a WinForms DataGridView with a list of T objects, one read-only column per captioned
 * property of T. AddToGrid runs CreateColumns, AddValues and ChangeColumnsWidth in that order, and
 * the order matters: CreateColumns calls GetPropertyCaptions, which fills the static per-type
 * caches of captions, property infos and property types that the later steps read. Captions come
 * either from PropertyCaption attributes on T's properties or from a list given to the
 * three-argument AddToGrid, which replaces attribute scanning. Column widths are measured from
 * header and cell text, then stored per type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using System.Drawing;
using Core.Attributes;
using Core.Objects;

namespace Core.UI.Grid
{
    public static class CoreGridController<T> where T : ICoreObject
    {
        #region Private
        /// <summary>
        /// Sorted caption list per type; removing an entry makes the next GetPropertyCaptions call
        /// rebuild every cache for that type.
        /// </summary>
        private static Dictionary<Type, List<PropertyCaption>> m_cachedPropertyCaptions = new Dictionary<Type, List<PropertyCaption>>();
        /// <summary>
        /// Captions passed in by the caller replace attribute scanning for T.
        /// </summary>
        private static Dictionary<Type, List<PropertyCaption>> m_paramPropertyCaptions = new Dictionary<Type, List<PropertyCaption>>();
        /// <summary>
        /// Parallel to the cached caption list, so index i gives the property shown in column i;
        /// the entry is null where a caption names no property.
        /// </summary>
        private static Dictionary<Type, List<PropertyInfo>> m_cachedPropertyInfos = new Dictionary<Type, List<PropertyInfo>>();
        /// <summary>
        /// Maps every public property name of T to its type, whether or not it is captioned;
        /// CreateColumns uses it to pick the column kind.
        /// </summary>
        private static Dictionary<Type, Dictionary<String, Type>> m_cachedPropertyTypes = new Dictionary<Type, Dictionary<String, Type>>();
        /// <summary>
        /// One width per column in column order, as last set by ChangeColumnsWidth.
        /// </summary>
        private static Dictionary<Type, List<int>> m_gridsColumnWidths = new Dictionary<Type, List<int>>();
        /// <summary>
        /// While false, ChangeColumnsWidth drops stored widths and keeps freshly measured ones;
        /// when true, stored widths replace the measured ones if the column count still matches.
        /// </summary>
        private static bool m_saveUserColumnWidth = false;

        /// <summary>
        /// Measures text off-screen through a Graphics made from a 1x1 bitmap, with both disposed
        /// after use; the width is in pixels.
        /// </summary>
        private static SizeF MeasureString(string s, Font font)
        {
            SizeF result;
            using (Bitmap measureBitmap = new Bitmap(1, 1))
            using (Graphics measureGraphics = Graphics.FromImage(measureBitmap))
            {
                result = measureGraphics.MeasureString(s, font);
            }
            return result;
        }
        private static void CreateColumns(DataGridView grid)
        {
            // Old rows and columns are removed, so each call rebuilds the grid layout from
            // scratch.
            grid.Rows.Clear();
            grid.Columns.Clear();
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.AllowDrop = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToAddRows = false;

            // Must run before the type lookup below, because it is what fills
            // m_cachedPropertyTypes for T.
            List<PropertyCaption> propertyCaptions = GetPropertyCaptions();

            Dictionary<string, Type> cachedProperties = null;
            m_cachedPropertyTypes.TryGetValue(typeof(T), out cachedProperties);
            int count = 0;
            foreach (PropertyCaption p in propertyCaptions)
            {
                Type type = null;
                // A caption whose PropertyName is not a property of T leaves type null, which
                // gives a text column with empty cells.
                cachedProperties.TryGetValue(p.PropertyName, out type);
                DataGridViewColumn column = new DataGridViewTextBoxColumn();
                // Only an exact Boolean gets a check box; a nullable bool is a different type and
                // stays a text column.
                if (type == typeof(Boolean))
                    column = new DataGridViewCheckBoxColumn();
                column.HeaderText = p.Caption;
                column.ReadOnly = true;
                column.MinimumWidth = 70;
                column.Width = 100;
                column.Visible = p.Visible;

                // The last column fills the remaining width; with three captions, the one at count
                // 2 gets Fill.
                if (count == propertyCaptions.Count - 1)
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                grid.Columns.Add(column);

                count++;
            }
        }
        /// <summary>
        /// Builds the list on the first call for T, and again after captions were passed to
        /// AddToGrid; other calls return the cached list.
        /// </summary>
        private static List<PropertyCaption> GetPropertyCaptions()
        {
            // GetProperties without flags returns public instance and static properties.
            PropertyInfo[] properties = typeof(T).GetProperties();

            List<PropertyCaption> propertiesCaption;
            m_cachedPropertyCaptions.TryGetValue(typeof(T), out propertiesCaption);

            Boolean isParam = false;
            // Only a missing cache entry triggers a rebuild; otherwise the cached list is returned
            // unchanged.
            if (propertiesCaption == null)
            {
                // Captions passed in skip the attribute scan, but the name-to-type map below is
                // still built from every property.
                if (!m_paramPropertyCaptions.TryGetValue(typeof(T), out propertiesCaption))
                    propertiesCaption = new List<PropertyCaption>();
                else
                    isParam = true;

                Dictionary<String, Type> propertyNamesTypes = new Dictionary<String, Type>();

                foreach (PropertyInfo info in properties)
                {
                    if (!isParam)
                    {
                        object[] arrayCaption = info.GetCustomAttributes(true);
                        foreach (object attribute in arrayCaption)
                        {
                            if (attribute is PropertyCaption)
                            {
                                PropertyCaption propertyCaption = attribute as PropertyCaption;
                                // Sets PropertyName on the attribute instance itself, which links
                                // the caption to the property it sits on.
                                propertyCaption.PropertyName = info.Name;
                                propertiesCaption.Add(propertyCaption);
                            }
                        }
                    }

                    propertyNamesTypes.Add(info.Name, info.PropertyType);
                }

                // Sorts by SortValue, then by Caption for ties: (1,"Name"), (1,"Code"), (0,"Id")
                // become Id, Code, Name.
                propertiesCaption = propertiesCaption.OrderBy(M => M.SortValue).ThenBy(N => N.Caption).ToList();

                List<PropertyInfo> propertyInfos = new List<PropertyInfo>();
                // Property infos are built in caption order, so the value in each cell lines up
                // with its column header; a caption that names no property of T gets null.
                foreach (PropertyCaption p in propertiesCaption)
                {
                    // Records the count before the search so that a caption matching no property
                    // can be detected: if nothing was added, a null entry keeps the indexes
                    // aligned.
                    int found = propertyInfos.Count;
                    foreach (PropertyInfo info in properties)
                    {
                        if (info.Name.Equals(p.PropertyName))
                            propertyInfos.Add(info);
                    }
                    if (propertyInfos.Count == found)
                        propertyInfos.Add(null);
                }

                // Dictionary.Add throws on an existing key, so the old entries are removed first.
                m_cachedPropertyInfos.Remove(typeof(T));
                m_cachedPropertyCaptions.Remove(typeof(T));
                m_cachedPropertyTypes.Remove(typeof(T));

                m_cachedPropertyInfos.Add(typeof(T), propertyInfos);
                m_cachedPropertyCaptions.Add(typeof(T), propertiesCaption);
                m_cachedPropertyTypes.Add(typeof(T), propertyNamesTypes);
            }
            return propertiesCaption;
        }
        #endregion
        #region Public

        /// <summary>
        /// Заполняет таблицу по переданным объектов
        /// </summary>
        /// <param name="grid">
        /// Таблица
        /// </param>
        /// <param name="objects">
        /// Объекты
        /// </param>
        public static void AddToGrid(DataGridView grid, List<T> objects)
        {
            // A null grid or list leaves the grid untouched.
            if (grid == null || objects == null)
                return;
            // Columns must exist and the caches must be filled before values are added, and widths
            // are measured from the added values.
            CoreGridController<T>.CreateColumns(grid);
            CoreGridController<T>.AddValues(grid, objects);
            CoreGridController<T>.ChangeColumnsWidth(grid);
        }

        /// <summary>
        /// Заполняет таблицу по переданным объектов и переданным captions
        /// </summary>
        /// <param name="grid">
        /// Таблица
        /// </param>
        /// <param name="objects">
        /// Объекты
        /// </param>
        /// <param name="propertyCaptions">
        /// Captions
        /// </param>
        public static void AddToGrid(DataGridView grid, List<T> objects, List<PropertyCaption> propertyCaptions)
        {
            // The passed captions stay registered for T, so later builds for T also use them until
            // they are replaced here; removing the cached list forces the rebuild.
            m_paramPropertyCaptions.Remove(typeof(T));
            m_paramPropertyCaptions.Add(typeof(T), propertyCaptions);
            m_cachedPropertyCaptions.Remove(typeof(T));

            AddToGrid(grid, objects);
        }

        /// <summary>
        /// Relies on the property list cached for T by an earlier CreateColumns call; each row gets
        /// one value per cached property, in column order.
        /// </summary>
        public static void AddValues(DataGridView grid, List<T> values)
        {
            // Remembers the current row so that the selection can be restored after the rows are
            // rebuilt.
            int current = 0;
            if (grid.CurrentCell != null)
                current = grid.CurrentCell.RowIndex;

            grid.Rows.Clear();

            List<PropertyInfo> properties = null;
            m_cachedPropertyInfos.TryGetValue(typeof(T), out properties);
            int columnsCount = 0;
            int rowsCount = 0;
            bool isWhite = false;
            
            foreach(T value in values)
            {
                List<object> list = new List<object>();
                foreach (PropertyInfo p in properties)
                {
                    // A null property info gives an empty cell for a caption without a matching
                    // property.
                    list.Add(p != null ? p.GetValue(value, null) : null);
                }
                object[] objects = list.ToArray();
                // Stays 0 when values is empty, which leaves lastVisible at -1, so no current cell
                // is set.
                columnsCount = objects.Length;
                grid.Rows.Add(objects);

                // Shades every second row: rows 1, 3, 5 (zero-based) get Azure, and the even rows
                // keep the default color.
                if (!isWhite)
                {
                    isWhite = true;
                }
                else
                {
                    grid.Rows[rowsCount].DefaultCellStyle.BackColor = Color.Azure;
                    isWhite = false;
                }
                rowsCount++;
            }
            // The current cell goes to the last visible column: a hidden cell cannot be current.
            int lastVisible = columnsCount - 1;
            while (lastVisible >= 0 && !grid.Columns[lastVisible].Visible)
                lastVisible--;
            // The selection is restored only if the old row index still exists: old row 5 with 3
            // rows now leaves the current cell as the grid set it.
            if (grid.Rows.Count > current && lastVisible >= 0)
                grid.CurrentCell = grid.Rows[current].Cells[lastVisible];
        }

        /// <summary>
        /// Sizes each column to its widest text, the header included.
        /// </summary>
        private static void ChangeColumnsWidth(DataGridView grid)
        {
            int columnCount = grid.Columns.Count;
            if (!m_saveUserColumnWidth)
                m_gridsColumnWidths.Remove(typeof(T));
            List<int> widths = null;
            m_gridsColumnWidths.TryGetValue(typeof(T), out widths);
            for (int i = 0; i < columnCount; i++)
            {
                int maxNumber = 0;

                SizeF headerSize = MeasureString(grid.Columns[i].HeaderText, grid.Font);
                maxNumber = (int)headerSize.Width;
                foreach (DataGridViewRow row in grid.Rows)
                {
                    object value = row.Cells[i].Value;
                    string cellValue = value != null ? value.ToString() : String.Empty;
                    SizeF size = MeasureString(cellValue, grid.Font);
                    if (maxNumber < (int)size.Width)
                        maxNumber = (int)size.Width;
                }

                // A width under MinimumWidth gives MinimumWidth (Mono throws instead of taking it).
                if (maxNumber <= 400)
                    grid.Columns[i].Width = Math.Max(maxNumber, grid.Columns[i].MinimumWidth);
                else grid.Columns[i].Width = 400;

                // Stored widths override the measured ones only when saving is on and there is
                // exactly one stored width per column.
                if (m_saveUserColumnWidth && widths != null && widths.Count == columnCount)
                    grid.Columns[i].Width = widths[i];
                else
                {
                    // Otherwise the measured width is recorded so that it can be stored for T
                    // below.
                    if (widths == null)
                        widths = new List<int>();
                    widths.Add(grid.Columns[i].Width);
                }
            }
            // Replaces the stored widths for T, since Add would throw on an existing key.
            m_gridsColumnWidths.Remove(typeof(T));
            m_gridsColumnWidths.Add(typeof(T), widths);
        }
        #endregion
    }
}
