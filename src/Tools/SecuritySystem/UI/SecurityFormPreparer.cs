/*
 * Adds behaviour to the designer-built key form. PrepareForm wires the buttons and the Enter key,
 * then shows the form modally. OK sends the typed key to SecurityHelper.TryActivate, and the
 * result is exposed through KeyActivated for ActivateFromFile to read after closing.
 */
using System.Windows.Forms;
using Core.Forms;

namespace Core.Tools.SecuritySystem.UI
{
    public class SecurityFormPreparer : SecurityForm, IFormPreparer
    {
        #region Fields

        /// <summary>
        /// Three states: true means accepted, false means rejected, and null means closed without a
        /// verdict, such as by Cancel or by Escape handled in CoreBaseForm.
        /// </summary>
        private bool? m_activated;

        #endregion

        #region Properties

        public bool? KeyActivated
        {
            get { return m_activated; }
            set { m_activated = value; }
        }

        #endregion

        #region Constructors

        public SecurityFormPreparer()
        {
             Text = "Aktivacija";
            KeyPreview = true;
        }

        #endregion

        #region IFormPreparer Members

        public Form Form
        {
            get { return this; }
        }

        public void PrepareForm()
        {
            SetEvents();

            MKeyTextBox.Focus();
            ShowDialog();

            Activate();
        }

        private void OkPressed()
        {
            // An empty key is ignored and the form stays open.
            if (string.IsNullOrEmpty(MKeyTextBox.Text)) return;
            m_activated = new SecurityHelper().TryActivate(MKeyTextBox.Text);
            Close();
        }

        public void SetEvents()
        {
            MCancelButton.Click += delegate
            {
                m_activated = null;
                Close();
            };

            MOkButton.Click += delegate
            {
                OkPressed();
            };

            MKeyTextBox.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Return) OkPressed();
            };
        }

        #endregion
    }
}
