/*
 * Reads every row of PRODUCTS into Product objects and shows them in a ProductsForm.
 * ConfigLoader.Load runs first, as the tests load settings before they ask ConnectionCollector for
 * a connection. The rows are read in ID order, and the reader and connection are closed before the
 * form opens. The form gets the finished list, and CoreGridController builds the grid's columns
 * from Product's PropertyCaption attributes. The find button filters that grid's rows, and the
 * columns button opens the column picker for Product.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Core;
using Core.Attributes;
using Core.DB;
using Core.DB.Connections;
using Core.Objects;
using Core.UI.Controls.Buttons;
using Core.UI.FilterSystem.Forms;
using Core.UI.Forms;
using Core.UI.Grid;

namespace Example
{
    /// <summary>
    /// A row of the PRODUCTS table of example.db.
    /// </summary>
    public class Product : ICoreObject
    {
        /// <summary>
        /// The number places the column. These four numbers are all different, so no tie decides
        /// the column order.
        /// </summary>
        [PropertyCaption("Nr.", 1)]
        public int Id { get; set; }

        [PropertyCaption("Pavadinimas", 2)]
        public string Name { get; set; }

        [PropertyCaption("Kaina", 3)]
        public double Price { get; set; }

        [PropertyCaption("Yra sandėlyje", 4)]
        public bool InStock { get; set; }
    }

    /// <summary>
    /// The products in a grid, a search box with its find button and the column picker.
    /// </summary>
    public class ProductsForm : CoreBaseForm
    {
        #region Fields

        /// <summary>
        /// The grid fills whatever space the toolbar leaves. The find button's handler uses both
        /// fields, so they are fields and not locals.
        /// </summary>
        private readonly DataGridView m_grid = new DataGridView { Name = "MGrid", Dock = DockStyle.Fill };
        private readonly TextBox m_searchBox = new TextBox { Location = new Point(8, 12), Width = 200 };

        #endregion

        public ProductsForm(List<Product> products)
        {
            // The form tests show that this code names the ini file that holds the saved size,
            // location and column widths. Every ProductsForm therefore shares one layout.
            FormUniqueCode = typeof(ProductsForm).FullName;
            Text = "Prekės";
            Size = new Size(560, 340);

            CoreFindButton findButton = new CoreFindButton { Location = new Point(214, 3) };
            // A new searcher runs on each click. The grid tests show that matching ignores case
            // and that empty text shows every row again.
            findButton.Click += delegate { new GridSearcher().Search(m_searchBox.Text, m_grid); };
            Button columnsButton = new Button { Text = "Stulpeliai", Location = new Point(262, 10), Width = 90 };
            // The form tests show that PrepareForm displays the picker and returns only after it
            // closes.
            columnsButton.Click += delegate { new ColumnViewFormPreparer(typeof(Product)).PrepareForm(); };

            Panel toolbar = new Panel { Dock = DockStyle.Top, Height = 46 };
            toolbar.Controls.AddRange(new Control[] { m_searchBox, findButton, columnsButton });
            // WinForms docks the control added last first. The toolbar therefore takes the top 46
            // pixels before the grid fills the rest. If the two Add calls are swapped, the grid
            // sits under the toolbar.
            Controls.Add(m_grid);
            Controls.Add(toolbar);

            // Builds one column per caption and one row per product. The grid tests show that all
            // cells are read-only and that every other row is tinted.
            CoreGridController<Product>.AddToGrid(m_grid, products);
        }
    }

    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            ConfigLoader.Load();

            List<Product> products = new List<Product>();
            // The reader's columns come in SELECT order, which the indexes 0 to 3 below rely on.
            using (IConnection connection = new ConnectionCollector().GetConnection())
            using (IDataReader reader = connection.ExecuteReader("SELECT ID, NAME, PRICE, IN_STOCK FROM PRODUCTS ORDER BY ID"))
            {
                // Convert copes with a provider that returns another numeric type, such as a
                // 64-bit integer for ID. A NULL NAME becomes an empty string, while a NULL in any
                // other column throws.
                while (reader.Read())
                    products.Add(new Product
                    {
                        Id = Convert.ToInt32(reader[0]),
                        Name = Convert.ToString(reader[1]),
                        Price = Convert.ToDouble(reader[2]),
                        InStock = Convert.ToBoolean(reader[3]),
                    });
            }

            // Blocks until the form closes, and then Main returns.
            Application.Run(new ProductsForm(products));
        }
    }
}
