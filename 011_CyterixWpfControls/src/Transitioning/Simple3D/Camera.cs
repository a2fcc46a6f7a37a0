/*
 * Holds a view transformation, field of view and scale, and projects 3D points by transforming
 * them with the matrix before handing them to ThreeDTools.Project with Scale and Fov.
 */
namespace Cyterix.Wpf.Controls.Transitioning.Simple3D
{
  #region using directives
  using System.Windows;
  using System.Windows.Media.Media3D;
  #endregion

  abstract class Camera
  {
    public Camera(Matrix3D transformation, double fov)
    {
      Transformation = transformation;
      Fov = fov;
      // Scale starts at 1 so projection is unscaled until a caller changes it.
      Scale = 1;
    }

    public Matrix3D Transformation { get; set; }
    public double Fov { get; set; }
    public double Scale { get; set; }

    public Point Project(Point3D point)
    {
      return ThreeDTools.Project(ThreeDTools.Transform(point, Transformation), Scale, Fov);
    }

    public Point[] Project(Point3D[] points)
    {
      return ThreeDTools.Project(ThreeDTools.Transform(points, Transformation), Scale, Fov);
    }
  }
}
