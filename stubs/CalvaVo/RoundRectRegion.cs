// Stand-in for the host's region call (Windows: gdi32's CreateRoundRectRgn), which Mono's libgdiplus lacks.
// It builds the same rounded rectangle with System.Drawing and hands back the region's handle for Region.FromHrgn.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CalvaVo
{
    internal static partial class NativeMethods
    {
        internal static IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEllipse)
        {
            using (GraphicsPath path = new GraphicsPath())
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                path.AddArc(nLeftRect, nTopRect, nWidthEllipse, nHeightEllipse, 180, 90);
                path.AddArc(nRightRect - nWidthEllipse, nTopRect, nWidthEllipse, nHeightEllipse, 270, 90);
                path.AddArc(nRightRect - nWidthEllipse, nBottomRect - nHeightEllipse, nWidthEllipse, nHeightEllipse, 0, 90);
                path.AddArc(nLeftRect, nBottomRect - nHeightEllipse, nWidthEllipse, nHeightEllipse, 90, 90);
                path.CloseFigure();
                using (Region region = new Region(path))
                    return region.GetHrgn(graphics);
            }
        }
    }
}
