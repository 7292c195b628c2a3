using System;

namespace Map.Host.Bentley.Common
{
    /// <summary>
    /// The standard transformation of a coordinate system to itself, one for each system the host
    /// has read: points keep their coordinates. A transformation between two height systems is an
    /// outside service that the host does not have, so the forms with heights accept only one
    /// height system on both sides.
    /// </summary>
    public class Transformation : ITransformation
    {
        private ICoordinateSystem coordinateSystem;

        public Transformation(ICoordinateSystem coordinateSystem)
        {
            this.coordinateSystem = coordinateSystem;
        }

        /// <summary>
        /// No transformation provider exists, so the host's own transformations have none.
        /// </summary>
        public ITransformationProvider Provider
        {
            get
            {
                return null;
            }
        }

        public ICoordinateSystem MapCoordinateSystem
        {
            get
            {
                return coordinateSystem;
            }
        }

        public ICoordinateSystem FeatureCoordinateSystem
        {
            get
            {
                return coordinateSystem;
            }
        }

        public void MapToFeature(ref IPoint point)
        {
        }

        public void FeatureToMap(ref IPoint point)
        {
        }

        public void MapToFeature(ref IPoint point, string mapHeight, string featureHeight)
        {
            SameHeight(mapHeight, featureHeight);
        }

        public void FeatureToMap(ref IPoint point, string mapHeight, string featureHeight)
        {
            SameHeight(mapHeight, featureHeight);
        }

        private static void SameHeight(string mapHeight, string featureHeight)
        {
            if (mapHeight != featureHeight)
            {
                throw new NotSupportedException("No transformation between the height systems " + mapHeight + " and " + featureHeight);
            }
        }
    }
}
