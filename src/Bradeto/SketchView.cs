using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Bradeto
{
    /// <summary>
    /// The sketch of a section, as the native curves view drew it: the contours of
    /// BradetoDbBase.GetSketch scaled to fit the window by GetSketchMaxRect, y upwards.
    /// </summary>
    class SketchView : Form
    {
        internal List<List<BradetoPoint>> Contours = new List<List<BradetoPoint>>();
        // Why the document gave no sketch, shown in its place
        internal String Message;
        double m_X0 = -0.5, m_Y0 = -0.5, m_X1 = 0.5, m_Y1 = 0.5;

        public SketchView()
        {
            Text = "Sketch";
            ClientSize = new Size(320, 320);
            ResizeRedraw = true;
            BackColor = Color.White;
        }

        /// <summary>
        /// Shows the sketch of the section Prof of Doc; none for no section, the message of one that
        /// cannot be drawn.
        /// </summary>
        public unsafe void SetSketch(BradetoDbBase Doc, object Prof)
        {
            Message = null;
            try
            {
                Contours = Prof != null ? Doc.GetSketch(Prof) : new List<List<BradetoPoint>>();
            }
            catch (InvalidOperationException Ex)
            {
                Contours = new List<List<BradetoPoint>>();
                Message = Ex.Message;
            }
            double x0 = -0.5, y0 = -0.5, x1 = 0.5, y1 = 0.5;
            if (Prof != null)
                Doc.GetSketchMaxRect(&x0, &y0, &x1, &y1);
            m_X0 = x0; m_Y0 = y0; m_X1 = x1; m_Y1 = y1;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            const int Margin = 10;
            double k = Math.Min((ClientSize.Width - 2 * Margin) / Math.Max(m_X1 - m_X0, 1e-9),
                (ClientSize.Height - 2 * Margin) / Math.Max(m_Y1 - m_Y0, 1e-9));
            double cx = ClientSize.Width / 2.0, cy = ClientSize.Height / 2.0;
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            if (Message != null)
                e.Graphics.DrawString(Message, Font, Brushes.Black, new RectangleF(Margin, Margin, ClientSize.Width - 2 * Margin, ClientSize.Height - 2 * Margin));
            foreach (List<BradetoPoint> Path in Contours)
            {
                if (Path.Count < 2)
                    continue;
                PointF[] Pts = Path.ConvertAll(delegate (BradetoPoint P)
                {
                    return new PointF((float)(cx + (P.x - (m_X0 + m_X1) / 2) * k), (float)(cy - (P.y - (m_Y0 + m_Y1) / 2) * k));
                }).ToArray();
                e.Graphics.DrawPolygon(Pens.Black, Pts);
            }
        }
    }
}
