using System.Windows.Forms;
using Core.UI.Forms;

namespace Core.UI.FilterSystem.Forms
{
    /// <summary>
    /// Matomų stulpelių parinkimo formos klasė
    /// </summary>
    public partial class ColumnViewForm : CoreBaseForm
    {
        #region KLASĖS KONSTRUKTORIUS

        /// <summary>
        /// Matomų stulpelių parinkimo formos klasės konstruktorius
        /// </summary>
        public ColumnViewForm()
        {
            InitializeComponent();
            // Uses typeof, not GetType(), so subclasses such as ColumnViewFormPreparer share this
            // same unique code.
            FormUniqueCode = typeof(ColumnViewForm).FullName;
        }

        #endregion
    }
}
