/*
 * Paints a panel's background as a linear gradient between two colors, set through write-only
 * properties, over the base background on every repaint. When Transparent is on, the start color
 * is forced opaque and the end color fully transparent before the brush is built.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TeldeVik.Utilities;

namespace TeldeVik.UI
{
    /// <summary>
    /// Implement a gradient in a panel
    /// </summary>
    public class GradientPanel : Panel
    {
        #region Variables

        Color m_start;
        Color m_end;
        LinearGradientMode m_mode;
        bool m_trans = false;

        #endregion

        #region Properties
        public Color StartColor
        {
            set { m_start = value; }
        }

        public Color EndColor
        {
            set { m_end = value; }
        }

        public LinearGradientMode GradientMode
        {
            set { m_mode = value; }
        }

        public bool Transparent
        {
            set { m_trans = value; }
        }
        #endregion

        /// <summary>
        /// Paint the gradient color
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The base background is painted first, so a gradient fading to alpha 0 blends into
            // the panel's BackColor.
            base.OnPaintBackground(e);

            if (m_trans)
            {
                // The adjusted colors are written back into the fields, so they stay in effect
                // until StartColor or EndColor is set again.
                m_start = Color.FromArgb(255, m_start);
                m_end = Color.FromArgb(0, m_end);
            }

            using (LinearGradientBrush b = new LinearGradientBrush(ClientRectangle, m_start, m_end, m_mode))
            {
                e.Graphics.FillRectangle(b, ClientRectangle);
            }
        }
    }
}
