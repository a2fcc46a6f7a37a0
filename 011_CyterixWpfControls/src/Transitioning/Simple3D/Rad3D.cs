/*
 * Computes a projective matrix that maps a rectangle of the given size onto an arbitrary
 * quadrilateral. With row vectors, vp first scales the rectangle to the unit square, mb adds the
 * perspective warp, and ma places the result on the corners pul, pur and pll.
 */
namespace Cyterix.Wpf.Controls.Transitioning.Simple3D
{
  using System;
  using System.Windows;
  using System.Windows.Media.Media3D;

  class Rad3D
  {
    internal static Matrix3D CalculateNewTransform(Size size, Point pul, Point pur, Point pll, Point plr)
    {
      var vp = new Matrix3D();
      vp.M11 = 1 / size.Width;
      vp.M22 = 1 / size.Height;
      var ma = new Matrix3D();
      ma.OffsetX = pul.X;
      ma.OffsetY = pul.Y;
      // Maps unit corners (1,0) to pur and (0,1) to pll.
      ma.M11 = (pur.X - ma.OffsetX) / 1;
      ma.M12 = (pur.Y - ma.OffsetY) / 1;
      ma.M21 = (pll.X - ma.OffsetX) / 1;
      ma.M22 = (pll.Y - ma.OffsetY) / 1;
      var mb = new Matrix3D();

      double det = (ma.M11 * ma.M22 - ma.M12 * ma.M21);
      // md1 and md2 are plr expressed in ma's frame; collinear pul, pur, pll give det 0 and
      // non-finite results.
      double md1 = (ma.M22 * plr.X - ma.M21 * plr.Y + ma.M21 * ma.OffsetY - ma.M22 * ma.OffsetX) / det;
      double md2 = (ma.M11 * plr.Y - ma.M12 * plr.X + ma.M12 * ma.OffsetX - ma.M11 * ma.OffsetY) / det;

      // Makes (1,1) land at (md1,md2); a parallelogram gives md1 = md2 = 1, so mb stays affine.
      mb.M11 = md1 / (md1 + md2 - 1);
      mb.M22 = md2 / (md1 + md2 - 1);
      mb.M14 = mb.M11 - 1;
      mb.M24 = mb.M22 - 1;

      return vp * mb * ma;
    }

    private static double Min(Double a, Double b, Double c, Double d)
    {
      return Math.Min(Math.Min(a, b), Math.Min(c, d));
    }

    private static double Max(Double a, Double b, Double c, Double d)
    {
      return Math.Max(Math.Max(a, b), Math.Max(c, d));
    }

    private static Point Translate(Point p, int x, int y)
    {
      return new Point(p.X + x, p.Y + y);
    }
  }
}
