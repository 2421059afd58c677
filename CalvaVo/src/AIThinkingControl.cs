/*
 * Draws eight dots on a ring whose brightest dot moves one place on each 100 ms timer tick. The
 * constructor picks the dot colour from the assistant mode and hooks the tick to advance step and
 * repaint. ToggleAnimation starts or stops the timer and shows or hides the control together.
 * OnPaint draws the dots from the current step, and Dispose releases the timer.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CalvaVo
{
    // The spinning ring a prompt shows while the AI analysis runs.
    internal class AIThinkingControl : UserControl
    {
        private const int DotCount = 8;
        private readonly Timer animationTimer = new Timer { Interval = 100 };
        private readonly Color dotColor;
        private int step;

        internal AIThinkingControl(int size, Color backColor, int assistant)
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            Size = new Size(size, size);
            BackColor = backColor;
            // Manual = 0, Automatic = 1 (CurrentData.Assistant)
            dotColor = assistant == 1 ? Colors.AnalyzingColor : Colors.BlueTextColor;
            animationTimer.Tick += (s, e) => { step = (step + 1) % DotCount; Invalidate(); };
        }

        internal void ToggleAnimation(bool run)
        {
            animationTimer.Enabled = run;
            Visible = run;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // The dot diameter is a fifth of the width, and the radius keeps every dot inside the
            // control: at Width 40 the dot is 8 and the radius 16, so dot 0 sits at x 32 and ends
            // at 40.
            float dot = Width / 5f, radius = (Width - dot) / 2f;
            for (int i = 0; i < DotCount; i++)
            {
                double angle = 2 * Math.PI * i / DotCount;
                // Adding DotCount keeps the % operand non-negative, so the distance runs 0 to 7
                // and alpha runs 255 to 59. With step 2, dot 2 gets 255, dot 3 gets 227 and dot 1
                // gets 59.
                int alpha = 255 - ((i - step + DotCount) % DotCount) * 28;
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(alpha, dotColor)))
                    e.Graphics.FillEllipse(brush, radius + (float)(radius * Math.Cos(angle)), radius + (float)(radius * Math.Sin(angle)), dot, dot);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                animationTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
