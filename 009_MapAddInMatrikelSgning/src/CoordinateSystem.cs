/*
 * Holds a coordinate system's name, EPSG identifier and description as plain get/set values, all
 * given in the constructor.
 */
namespace Map.AddIn.MatrikelSøgning
{
    public class CoordinateSystem : ICoordinateSystem
    {
        private string name;
        private string epsg;
        private string description;

        public CoordinateSystem(string name,string epsg,string description)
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
                name = value;
            }
        }

        /// <summary>
        /// AddIn.SetTransformation compares EPSG values as exact strings, so "EPSG:25832" and
        /// "epsg:25832" would count as different systems.
        /// </summary>
        public string EPSG
        {
            get
            {
                return epsg;
            }
            set
            {
                epsg = value;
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
                description = value;
            }
        }
    }
}
