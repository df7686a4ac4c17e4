/*
 * Runs the visible-columns dialog for one business type given to the constructor: PrepareForm
 * wires the four buttons, fills the combo box with that type's visible captions, then shows the
 * form modally. Add copies the combo's text into a new grid row, minus deletes the current row,
 * and up and down shift it by one place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Core.Attributes;
using Core.Forms;

namespace Core.UI.FilterSystem.Forms
{
    /// <summary>
    /// Matomų stulpelių parinkimo formos preparerio klasė
    /// </summary>
    public class ColumnViewFormPreparer : ColumnViewForm, IFormPreparer
    {
        #region KLASĖS KINTAMIEJI

        /// <summary>
        /// ANTDETALIOJI FORMAI PASIRUOŠIMO KLASĖ, OBJEKTO TIPAS
        /// </summary>
        private Type m_bussinesObjectType = null;

        #endregion

        #region KLASĖS PROPERČIAI
        /// <summary>
        /// FORMOS
        /// </summary>
        public System.Windows.Forms.Form Form { get { return this; } }
        #endregion

        #region KLASĖS KONSTRUKTORIUS

        /// <summary>
        /// Formos pasiruošimo metodų konstruktorius
        /// </summary>
        public ColumnViewFormPreparer(Type bussinesObjectType)
        {
            m_bussinesObjectType = bussinesObjectType;
        }

        #endregion

        #region KLASĖS METODAI
        
        /// <summary>
        /// Formos pasiruošimo metodas
        /// </summary>
        public void PrepareForm()
        {
            this.SetEvents();
            this.LoadObjectCaptions();
            // Handlers and items must be in place before ShowDialog, which blocks until the dialog
            // closes; calling PrepareForm again would attach the handlers twice and add the items
            // again.
            this.ShowDialog();
        }

        /// <summary>
        /// Užkrauti grido stulpelius
        /// </summary>
        private void LoadObjectCaptions()
        {
            PropertyInfo[] properties = m_bussinesObjectType.GetProperties();
            List<PropertyCaption> captions = new List<PropertyCaption>();
            foreach (PropertyInfo CurrentProperty in properties)
            {
                // Properties without a PropertyCaption are skipped; with several, only the first
                // is used.
                object[] attrs = CurrentProperty.GetCustomAttributes(typeof(PropertyCaption), true);
                if (attrs.Length == 0)
                    continue;

                PropertyCaption attribute = (PropertyCaption)attrs[0];
                captions.Add(attribute);
            }
            // Sorted before the Visible filter, so the combo lists captions alphabetically.
            captions = captions.OrderBy(M => M.Caption).ToList<PropertyCaption>();

            foreach (PropertyCaption caption in captions)
            {
                if (!caption.Visible)
                    continue;
                MComboBox.Items.Add(caption);
            }
        }

        /// <summary>
        /// Nustatyti formos valdiklius
        /// </summary>
        public void SetEvents()
        {   
            // No duplicate check, so adding the same caption twice gives two identical rows.
            coreAddButton1.Click += delegate { if (MComboBox.SelectedItem != null) MGrid.Rows.Add(MComboBox.Text); };
            coreMinusButton1.Click += delegate { if (MGrid.CurrentRow != null) MGrid.Rows.Remove(MGrid.CurrentRow); };
            coreUpButton1.Click += delegate { this.MoveCurrentRow(-1); };
            coreDownButton1.Click += delegate { this.MoveCurrentRow(1); };
        }

        /// <summary>
        /// Perkelti pažymėtą grido eilutę per nurodytą žingsnį
        /// </summary>
        private void MoveCurrentRow(int step)
        {
            System.Windows.Forms.DataGridViewRow row = MGrid.CurrentRow;
            // Stops at the edges: with three rows, index 2 plus step 1 gives 3, which is not below
            // Count, so nothing moves.
            if (row == null || row.Index + step < 0 || row.Index + step >= MGrid.Rows.Count)
                return;
            int index = row.Index + step;
            // The target index is taken before removal; for rows A,B,C with B current and step 1,
            // removal leaves A,C and insertion at 2 gives A,C,B.
            MGrid.Rows.Remove(row);
            MGrid.Rows.Insert(index, row);
            // Keeps the moved row current so repeated clicks keep moving it.
            MGrid.CurrentCell = row.Cells[0];
        }

        #endregion
    }
}
