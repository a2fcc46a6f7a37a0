/*
 * Mutable reference type holding one 3D position; the constructor takes the coordinates in X, Y, Z
 * order.
 */
namespace Cyterix.Wpf.Controls.Transitioning.Simple3D
{
  class Point3D
  {
    public Point3D(double positionX, double positionY, double positionZ)
    {
      XPosition = positionX;
      YPosition = positionY;
      ZPosition = positionZ;
    }

    public double XPosition { get; set; }
    public double YPosition { get; set; }
    public double ZPosition { get; set; }
  }
}
