/*
 * UI tests for CoreBaseForm, the column picker, the toolbar buttons and the activation dialog.
 * Each form is opened with ShowDialog, and its Shown handler changes or reads the form and then
 * closes it, so ShowDialog returns and the asserts run after the dialog is gone. A CoreBaseForm
 * with a FormUniqueCode saves its layout to FormsSettings/<code>.ini when it closes. The next form
 * with the same code gets that layout back. The activation test drives modal windows from a
 * WinForms Timer, because ActivateFromFile does not return until they close.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Core.Attributes;
using Core.Tools;
using Core.Tools.Icons;
using Core.Tools.SecuritySystem;
using Core.Tools.SecuritySystem.UI;
using Core.UI.Controls.Buttons;
using Core.UI.FilterSystem.Forms;
using Core.UI.Forms;
using Xunit;

namespace Core.Tests
{
    public class FormTests
    {
        /// <summary>
        /// Layout files are named after the form code, for example LayoutTest.ini for the code
        /// LayoutTest.
        /// </summary>
        private static readonly string SettingsDir = Path.Combine(TestSettings.ProgramDir, "FormsSettings");

        public class LayoutForm : CoreBaseForm
        {
            public readonly DataGridView Grid = new DataGridView { Name = "Grid" };
            public readonly DataGridView TabGrid = new DataGridView { Name = "TabGrid" };

            /// <summary>
            /// Eleven columns, so that widths must come back in column order past the tenth; and a
            /// grid on a tab page.
            /// </summary>
            public LayoutForm(string formUniqueCode)
            {
                FormUniqueCode = formUniqueCode;
                for (int i = 0; i < 11; i++)
                    Grid.Columns.Add("C" + i, "C" + i);
                TabGrid.Columns.Add("T", "T");
                // TabGrid sits inside a TabControl rather than directly in the form's Controls.
                // Saving and restoring must therefore reach nested controls.
                TabControl tabs = new TabControl();
                tabs.TabPages.Add(new TabPage());
                tabs.TabPages[0].Controls.Add(TabGrid);
                Controls.Add(Grid);
                Controls.Add(tabs);
            }

            /// <summary>
            /// OnKeyUp is protected, so this method raises the key release the way a real Escape
            /// key would.
            /// </summary>
            public void PressEscape()
            {
                OnKeyUp(new KeyEventArgs(Keys.Escape));
            }
        }

        public class Person
        {
            [PropertyCaption("Vardas")]
            public string Name { get; set; }

            [PropertyCaption("Adresas")]
            public string Address { get; set; }

            /// <summary>
            /// The false hides Code, so the picker offers only the other two captions.
            /// </summary>
            [PropertyCaption("Kodas", false)]
            public string Code { get; set; }
        }

        /// <summary>
        /// Find searches nested controls too. The first match is used, and no match throws an index
        /// exception.
        /// </summary>
        private static void Click(Control form, string name)
        {
            ((Button)form.Controls.Find(name, true)[0]).PerformClick();
        }

        private static int SavedFiles()
        {
            // Returns 0 while the folder does not yet exist, which happens before any form has
            // saved a layout.
            return Directory.Exists(SettingsDir) ? Directory.GetFiles(SettingsDir).Length : 0;
        }

        [Fact]
        public void BaseFormGivesTheSavedLayoutToTheNextFormWithItsCode()
        {
            string file = Path.Combine(SettingsDir, "LayoutTest.ini");
            // Deleting the file first makes the first form start with no saved layout.
            File.Delete(file);
            // ButtonIcons returns a new Icon on every read. Keeping this one lets Assert.Same
            // prove that the form took the cached instance.
            Icon icon = ButtonIcons.GetAddIcon;
            StaticData.IconsCache.FormIcon = icon;
            LayoutForm first = new LayoutForm("LayoutTest");
            // Clearing the cache right after construction shows that the form reads FormIcon in
            // its constructor, not later.
            StaticData.IconsCache.FormIcon = null;
            // The changes are made once the form is shown, after any layout has been applied.
            // Close then saves them.
            first.Shown += delegate
            {
                first.Location = new Point(120, 130);
                first.Size = new Size(500, 400);
                for (int i = 0; i < 11; i++)
                    first.Grid.Columns[i].Width = 100 + i;
                first.TabGrid.Columns[0].Width = 123;
                first.Close();
            };
            first.ShowDialog();
            bool saved = File.Exists(file);

            LayoutForm second = new LayoutForm("LayoutTest");
            Size size = Size.Empty;
            Point location = Point.Empty;
            int[] widths = null;
            second.Shown += delegate
            {
                size = second.Size;
                location = second.Location;
                widths = second.Grid.Columns.Cast<DataGridViewColumn>().Concat(second.TabGrid.Columns.Cast<DataGridViewColumn>()).Select(c => c.Width).ToArray();
                // Escape must close the form, as the final Visible assert expects.
                second.PressEscape();
            };
            second.ShowDialog();
            File.Delete(file);

            Assert.Same(icon, first.Icon);
            Assert.True(saved);
            Assert.Equal(new Size(500, 400), size);
            Assert.Equal(new Point(120, 130), location);
            // Range(100, 11) gives 100 to 110 for C0 to C10, so column C10 must come back as 110.
            // It is followed by 123 from the tab grid.
            Assert.Equal(Enumerable.Range(100, 11).Concat(new[] { 123 }), widths);
            Assert.False(second.Visible);
        }

        [Fact]
        public void SavedWidthsForFewerColumnsLeaveTheAddedColumnsAsTheyAre()
        {
            // The file is deleted again so the saved widths come only from this test's first form.
            string file = Path.Combine(SettingsDir, "ColumnAddedTest.ini");
            File.Delete(file);
            LayoutForm first = new LayoutForm("ColumnAddedTest");
            first.Shown += delegate
            {
                first.Grid.Columns[0].Width = 150;
                first.TabGrid.Columns[0].Width = 123;
                first.Close();
            };
            first.ShowDialog();

            LayoutForm second = new LayoutForm("ColumnAddedTest");
            // The second form has one more column in each grid than the saved layout covers.
            second.Grid.Columns.Add("Added", "Added");
            second.TabGrid.Columns.Add("Added", "Added");
            int[] widths = null;
            second.Shown += delegate
            {
                // Index 11 is the added column, after C0 to C10.
                widths = new[] { second.Grid.Columns[0].Width, second.Grid.Columns[11].Width, second.TabGrid.Columns[0].Width, second.TabGrid.Columns[1].Width };
                second.Close();
            };
            second.ShowDialog();
            File.Delete(file);

            // The added columns keep the DataGridView default width of 100, while the saved widths
            // of 150 and 123 come back.
            Assert.Equal(new[] { 150, 100, 123, 100 }, widths);
        }

        [Fact]
        public void FormWithoutCodeSavesNothing()
        {
            int before = SavedFiles();
            CoreBaseForm form = new CoreBaseForm();
            form.Shown += delegate { form.Close(); };

            form.ShowDialog();

            // Only the number of files is compared, so a plain CoreBaseForm must not create a new
            // one.
            Assert.Equal(before, SavedFiles());
        }

        [Fact]
        public void ColumnPickerAddsRemovesAndMovesCaptions()
        {
            ColumnViewFormPreparer picker = new ColumnViewFormPreparer(typeof(Person));
            string[] items = null;
            string[] moved = null;
            picker.Shown += delegate
            {
                items = picker.MComboBox.Items.Cast<object>().Select(i => i.ToString()).ToArray();
                // The combo box keeps an added caption, so index 1 still exists after the first
                // add. Both clicks add Adresas and then Vardas as rows.
                picker.MComboBox.SelectedIndex = 0;
                Click(picker, "coreAddButton1");
                picker.MComboBox.SelectedIndex = 1;
                Click(picker, "coreAddButton1");
                // Up on row 1 swaps the rows to Vardas, Adresas. The current cell moves with
                // Vardas, so Down then swaps the rows back and Minus removes Vardas at row 1. Only
                // Adresas remains.
                picker.MGrid.CurrentCell = picker.MGrid.Rows[1].Cells[0];
                Click(picker, "coreUpButton1");
                moved = picker.MGrid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
                Click(picker, "coreDownButton1");
                Click(picker, "coreMinusButton1");
                picker.Close();
            };

            // PrepareForm shows the picker and returns only after the Shown handler has closed it.
            picker.PrepareForm();

            Assert.Equal("Matomi stulpeliai", picker.Text);
            // Adresas comes first here, although Address is declared after Name. Code, whose
            // caption is hidden, is absent.
            Assert.Equal(new[] { "Adresas", "Vardas" }, items);
            Assert.Equal(new[] { "Vardas", "Adresas" }, moved);
            Assert.Equal(new[] { "Adresas" }, picker.MGrid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
        }

        [Fact]
        public void ToolbarButtonsPaintTheirIcons()
        {
            // One of each toolbar button type, painted while the form is shown so that each
            // button's drawing code runs.
            Button[] buttons =
            {
                new CoreAddButton(), new CoreBackButton(), new CoreBlueCustomButton(), new CoreDeleteButton(),
                new CoreDownButton(), new CoreEditButton(), new CoreFindButton(), new CoreMinusButton(),
                new CoreNewButton(), new CoreOkButton(), new CoreRefreshButton(), new CoreSaveButton(), new CoreUpButton(),
            };
            Form form = new Form();
            form.Controls.AddRange(buttons);
            form.Shown += delegate
            {
                foreach (Button button in buttons)
                    button.DrawToBitmap(new Bitmap(button.Width, button.Height), button.ClientRectangle);
                form.Close();
            };

            form.ShowDialog();

            // A new OK icon serves only for its size. Every property loads the same resource, so
            // all the sizes match.
            Assert.All(buttons, b => Assert.Equal(ButtonIcons.GetOkIcon.Size, b.BackgroundImage.Size));
            Assert.Equal(new Size(40, 40), buttons[0].Size);
        }

        [Fact]
        public void ActivationDialogStaysOpenWithoutKeyAndCancelGivesNoActivation()
        {
            // With no serial.txt, ActivateFromFile shows a warning and then the key dialog.
            File.Delete(Path.Combine(TestSettings.ProgramDir, "serial.txt"));
            bool warned = false;
            bool openAfterEmptyKey = false;
            SecurityFormPreparer dialog = null;
            // A WinForms Timer ticks on the UI thread inside the modal loops. It can therefore
            // find and drive the windows that ActivateFromFile opens while that call has not
            // returned.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                // The last visible open form is the window in front. Any visible form other than
                // the key dialog counts as the warning and is closed.
                Form open = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (open is SecurityFormPreparer)
                {
                    // The timer stops first, so a later tick cannot drive the dialog a second
                    // time.
                    timer.Stop();
                    dialog = (SecurityFormPreparer)open;
                    dialog.MOkButton.PerformClick();
                    // OnKeyDown is protected, so reflection invokes it on the key box to simulate
                    // Return. With an empty key, neither Return nor OK may close the dialog.
                    typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(dialog.MKeyTextBox, new object[] { new KeyEventArgs(Keys.Return) });
                    openAfterEmptyKey = dialog.Visible;
                    dialog.MCancelButton.PerformClick();
                }
                else if (open != null)
                {
                    warned = true;
                    open.Close();
                }
            };
            timer.Start();

            bool activated = new SecurityHelper().ActivateFromFile();

            Assert.True(warned);
            Assert.True(openAfterEmptyKey);
            Assert.Null(dialog.KeyActivated);
            Assert.False(activated);
            // Cancelling leaves KeyActivated null and makes ActivateFromFile return false. It also
            // writes no serial.txt.
            Assert.False(File.Exists(Path.Combine(TestSettings.ProgramDir, "serial.txt")));
        }
    }
}
