/*
 * Tests CoreGridController.AddToGrid and AddValues, and GridSearcher.Search. Each test works on a
 * DataGridView inside a form that is shown without being modal, and closes that form when it ends.
 * The test types use PropertyCaption attributes, whose order numbers decide the columns; Id
 * carries no caption, so it never becomes a column. Products builds a new list for each call, so a
 * test can change rows without affecting the others.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Core.Attributes;
using Core.Objects;
using Core.UI.Grid;
using Xunit;

namespace Core.Tests
{
    public class GridTests
    {
        /// <summary>
        /// Two captions share order 1 and two share order 2. The expected headers fix how those
        /// ties come out.
        /// </summary>
        public class Product : ICoreObject
        {
            public int Id { get; set; }

            [PropertyCaption("Name", 1)]
            public string Name { get; set; }

            [PropertyCaption("Price", 2)]
            public decimal Price { get; set; }

            [PropertyCaption("Active", 2)]
            public bool Active { get; set; }

            /// <summary>
            /// The third argument, false, makes the Code column hidden.
            /// </summary>
            [PropertyCaption("Code", 1, false)]
            public string Code { get; set; }
        }

        /// <summary>
        /// Its own type, because the captions a caller passes stay with T.
        /// </summary>
        public class Customer : ICoreObject
        {
            public int Id { get; set; }

            [PropertyCaption("Name")]
            public string Name { get; set; }

            [PropertyCaption("City")]
            public string City { get; set; }
        }

        /// <summary>
        /// Its last caption in sort order is hidden.
        /// </summary>
        public class Order : ICoreObject
        {
            public int Id { get; set; }

            [PropertyCaption("Number", 1)]
            public string Number { get; set; }

            [PropertyCaption("Customer", 2)]
            public string Customer { get; set; }

            [PropertyCaption("Note", 3, false)]
            public string Note { get; set; }
        }

        private static List<Product> Products()
        {
            // Rows 0 and 2 are active and row 1 is not, so the tinting and searching asserts can
            // tell the rows apart.
            return new List<Product>
            {
                new Product { Name = "Apple", Price = 1.5m, Active = true, Code = "A1" },
                new Product { Name = "Pear", Price = 2m, Active = false, Code = "P2" },
                new Product { Name = "Plum", Price = 3m, Active = true, Code = "P3" },
            };
        }

        /// <summary>
        /// Showing the form creates the grid's handle, which the tests need before they set or read
        /// CurrentCell.
        /// </summary>
        private static DataGridView ShownGrid()
        {
            Form form = new Form();
            DataGridView grid = new DataGridView { Dock = DockStyle.Fill };
            form.Controls.Add(grid);
            form.Show();
            return grid;
        }

        private static string[] Headers(DataGridView grid)
        {
            return grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray();
        }

        [Fact]
        public void AddToGridFillsColumnsAndRowsFromCaptions()
        {
            DataGridView grid = ShownGrid();

            CoreGridController<Product>.AddToGrid(grid, Products());

            // Code comes before Name, and Active comes before Price. Id, which has no caption,
            // does not appear.
            Assert.Equal(new[] { "Code", "Name", "Active", "Price" }, Headers(grid));
            Assert.False(grid.Columns[0].Visible);
            // The bool property Active gets a checkbox column.
            Assert.IsType<DataGridViewCheckBoxColumn>(grid.Columns[2]);
            Assert.All(grid.Columns.Cast<DataGridViewColumn>(), c => Assert.True(c.ReadOnly));
            Assert.Equal(3, grid.Rows.Count);
            // The cells hold the typed values false and 2m, not their text.
            Assert.Equal(new object[] { "P2", "Pear", false, 2m }, grid.Rows[1].Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray());
            // Only the row at odd index 1 is tinted Azure.
            Assert.NotEqual(Color.Azure, grid.Rows[0].DefaultCellStyle.BackColor);
            Assert.Equal(Color.Azure, grid.Rows[1].DefaultCellStyle.BackColor);
            Assert.NotEqual(Color.Azure, grid.Rows[2].DefaultCellStyle.BackColor);
            grid.FindForm().Close();
        }

        [Fact]
        public void ColumnWidthFollowsTheLongestTextUpTo400()
        {
            DataGridView grid = ShownGrid();
            List<Product> products = Products();
            products[2].Name = new string('W', 300);

            // With Take(2), only Apple and Pear are measured. The 300-character name is left out
            // until the second call, which rebuilds the same grid.
            CoreGridController<Product>.AddToGrid(grid, products.Take(2).ToList());
            int shortWidth = grid.Columns[1].Width;
            CoreGridController<Product>.AddToGrid(grid, products);

            // The short names give a Name column width of at least 70 and below the cap.
            Assert.InRange(shortWidth, 70, 399);
            // 300 W's would be far wider than the cap, so the width stops at 400.
            Assert.Equal(400, grid.Columns[1].Width);
            grid.FindForm().Close();
        }

        [Fact]
        public void AddValuesKeepsTheSelectedRow()
        {
            DataGridView grid = ShownGrid();
            CoreGridController<Product>.AddToGrid(grid, Products());
            grid.CurrentCell = grid.Rows[2].Cells[1];

            List<Product> products = Products();
            products[2].Name = "Quince";
            // The three new objects replace the values of the rows that already exist. The changed
            // name shows, and the current cell stays on row 2.
            CoreGridController<Product>.AddValues(grid, products);

            Assert.Equal(2, grid.CurrentCell.RowIndex);
            Assert.Equal("Quince", grid.Rows[2].Cells[1].Value);
            grid.FindForm().Close();
        }

        [Fact]
        public void HiddenLastColumnDoesNotTakeTheCurrentCell()
        {
            DataGridView grid = ShownGrid();

            CoreGridController<Order>.AddToGrid(grid, new List<Order> { new Order { Number = "1", Customer = "Ann", Note = "a" } });

            // Number is at index 0, Customer at 1 and the hidden Note at 2. The current cell is
            // expected on Customer, the last visible column.
            Assert.Equal(1, grid.CurrentCell.ColumnIndex);
            grid.FindForm().Close();
        }

        [Fact]
        public void GivenCaptionsReplaceTheAttributes()
        {
            DataGridView grid = ShownGrid();
            List<Customer> customers = new List<Customer> { new Customer { Name = "Ann", City = "Vilnius" } };
            CoreGridController<Customer>.AddToGrid(grid, customers);

            // The second call rebuilds the grid's columns from the given list alone, in the order
            // of its numbers.
            CoreGridController<Customer>.AddToGrid(grid, customers, new List<PropertyCaption>
            {
                new PropertyCaption("Miestas", 1) { PropertyName = "City" },
                new PropertyCaption("Telefonas", 2) { PropertyName = "Phone" },
                new PropertyCaption("Vardas", 3) { PropertyName = "Name" },
            });

            Assert.Equal(new[] { "Miestas", "Telefonas", "Vardas" }, Headers(grid));
            // Customer has no Phone property, so that cell stays null.
            Assert.Equal(new object[] { "Vilnius", null, "Ann" }, grid.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray());
            grid.FindForm().Close();
        }

        [Fact]
        public void SearchHidesRowsWithoutTheKeywordAndEmptyShowsAll()
        {
            DataGridView grid = ShownGrid();
            CoreGridController<Product>.AddToGrid(grid, Products());

            // "pL" matches Apple and Plum regardless of case, but not Pear.
            new GridSearcher().Search("pL", grid);
            Assert.Equal(new[] { true, false, true }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Visible).ToArray());

            new GridSearcher().Search(string.Empty, grid);
            Assert.All(grid.Rows.Cast<DataGridViewRow>(), r => Assert.True(r.Visible));
            grid.FindForm().Close();
        }
    }
}
