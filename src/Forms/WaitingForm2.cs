using System.Drawing;
using System.Windows.Forms;

namespace Core.Forms
{
    /// <summary>
    /// A small form shown, not modal, from its constructor while work goes on; disposing it closes
    /// it.
    /// </summary>
    public class WaitingForm2 : Form
    {
        public WaitingForm2(string text) : this(text, string.Empty)
        {
        }

        public WaitingForm2(string text, string caption)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 60);
            Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            Show();
            Refresh();
        }
    }
}
