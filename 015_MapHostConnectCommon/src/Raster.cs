using System.IO;

namespace Map.Host.Connect.Common
{
    /// <summary>
    /// A raster image file; HostRaster is the attached MicroStation raster once the raster has
    /// been added to a model.
    /// </summary>
    public class Raster : IRaster
    {
        public Raster()
        {
        }

        public Raster(string file, string description)
        {
            File = file;
            Description = description;
        }

        public global::Bentley.Interop.MicroStationDGN.Raster HostRaster { get; set; }

        public string File { get; set; }
        public string Description { get; set; }
        public bool IsReadOnly { get; set; }
        public double Height { get; set; }
        public double Width { get; set; }
        public IPoint Origin { get; set; }
        public double Rotation { get; set; }
        public double Affinity { get; set; }

        /// <summary>
        /// Copies the raster file to the new name, which the raster then points at.
        /// </summary>
        public void SaveAs(string name)
        {
            System.IO.File.Copy(File, name, true);
            File = name;
        }
    }
}
