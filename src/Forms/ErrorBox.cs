using System.Windows.Forms;

namespace Core.Forms
{
    /// <summary>
    /// Constructing one shows the text in an error message box.
    /// </summary>
    public class ErrorBox
    {
        public ErrorBox(string text)
        {
            MessageBox.Show(text, "Klaida", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
