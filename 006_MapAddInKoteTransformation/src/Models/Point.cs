namespace Map.AddIn.KoteTransformation.Models
{
    /// <summary>
    /// A point made by the add-in; a transformation writes its height through Z.
    /// </summary>
    public class Point : Geometry, IPoint
    {
        public Point(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public override GeometryType Type
        {
            get { return GeometryType.Point; }
        }
    }
}
