/*
 * Button with a blue image drawn at its top-left corner and a right-aligned caption; its height is
 * 160 when built but goes to 40 on every paint, keeping the width.
 */
using System.Windows.Forms;
using System.Drawing;
using Core.Tools.Icons;

namespace Core.UI.Controls.Buttons
{
    /// <summary>
    /// Mygtuko klasė
    /// </summary>
    public class CoreBlueCustomButton : Button
    {
        /// <summary>
        /// Mygtuko klasės konstruktorius
        /// </summary>
        public CoreBlueCustomButton()
        {
            this.BackgroundImage = ButtonIcons.GetBlueCustomIcon.ToBitmap();
            this.BackgroundImageLayout = ImageLayout.None;
            // This height lasts only until the first paint, where OnPaint sets it to 40.
            this.Size = new Size(this.Size.Width, 160);
        }

        /// <summary>
        /// Nupiešti mygtuką
        /// </summary>
        /// <param name="pe">įvykis aplinkai</param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            // Caption goes to the right while the None-layout image sits at the left edge.
            this.TextAlign = ContentAlignment.MiddleRight;
            this.Size = new Size(this.Size.Width, 40);
        }
    }
}
