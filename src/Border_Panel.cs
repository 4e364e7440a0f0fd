using System.Drawing;
using System.Windows.Forms;

namespace GarroZa
{
    /// <summary>
    /// A panel that paints itself: it fills its back colour, then draws a one-pixel yellow border
    /// around the edge.
    /// </summary>
    class Border_Panel : Panel
    {
        public Border_Panel()
        {
            this.SetStyle(ControlStyles.UserPaint |
               ControlStyles.ResizeRedraw |
               ControlStyles.AllPaintingInWmPaint |
               ControlStyles.DoubleBuffer, true);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            using (SolidBrush b = new SolidBrush(this.BackColor))
            {
                e.Graphics.FillRectangle(b, this.ClientRectangle);
            }
            Pen p = new Pen(Color.Yellow);
            // The -1 keeps the right and bottom edges inside the client area, because a one-pixel
            // pen draws Width+1 pixels.
            e.Graphics.DrawRectangle(p, 0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
            p.Dispose();
        }
    }
}
