/*
 * Carries one geometry, set once in the constructor, and returns it unchanged from the overridden
 * Geometry property.
 */
namespace Map.AddIn.Arealer.Models
{
    public class AGeoemtryEventArgs : GeometryEventArgs
    {
        private IGeometry geometry;
        public AGeoemtryEventArgs(IGeometry geometry)
        {
            this.geometry = geometry;
        }
        public override IGeometry Geometry
        {
            get { return geometry; }
        }
    }
}
