using System.Windows.Forms;

namespace Core.Forms
{
    /// <summary>
    /// Constructing one shows the text in a warning message box.
    /// </summary>
    public class WarningBox
    {
        public WarningBox(string text)
        {
            MessageBox.Show(text, "Įspėjimas", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
