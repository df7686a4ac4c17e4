/*
 * Button that shows only a centred minus icon; each paint clears its caption and forces a 40 by 40
 * pixel size.
 */
using System.Windows.Forms;
using System.Drawing;
using Core.Tools.Icons;

namespace Core.UI.Controls.Buttons
{
    /// <summary>
    /// Mygtuko klasė
    /// </summary>
    public class CoreMinusButton : Button
    {
        #region KLASĖS KONSTRUKTORIUS

        /// <summary>
        /// Mygtuko klasės konstruktorius
        /// </summary>
        public CoreMinusButton()
        {
            this.BackgroundImage = ButtonIcons.GetMinusIcon.ToBitmap();
            // Center draws the image at its own size in the middle instead of tiling it.
            this.BackgroundImageLayout = ImageLayout.Center;
        }

        #endregion

        #region KLASĖS METODAI

        /// <summary>
        /// Nupiešti mygtuką
        /// </summary>
        /// <param name="pe">įvykis aplinkai</param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            // Runs after base painting on every paint, so a caption or size set elsewhere is
            // replaced.
            this.Text = string.Empty;
            this.Size = new Size(new Point(40, 40));
        }

        #endregion
    }
}
