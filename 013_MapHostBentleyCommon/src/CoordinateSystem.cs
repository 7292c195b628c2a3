/*
 * Mutable holder for a coordinate system's name, EPSG code and description. The constructor sets
 * all three and each setter replaces one, with no checking or conversion, so the EPSG code stays a
 * string.
 */
namespace Map.Host.Bentley.Common
{
    public class CoordinateSystem : ICoordinateSystem
    {
        private string name, epsg, description;

        public CoordinateSystem(string name, string epsg, string description)
        {
            this.name = name;
            this.epsg = epsg;
            this.description = description;
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                this.name = value;
            }
        }

        public string EPSG
        {
            get
            {
                return epsg;
            }
            set
            {
                this.epsg = value;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                this.description = value;
            }
        }
    }
}
