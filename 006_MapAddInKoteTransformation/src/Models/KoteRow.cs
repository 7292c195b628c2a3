namespace Map.AddIn.KoteTransformation.Models
{
    /// <summary>
    /// One height point in the list: its geometry, ID, position, and height before and after.
    /// </summary>
    public class KoteRow
    {
        public IGeometry Geometry { get; set; }
        public string ID { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double InputKote { get; set; }
        public double OutputKote { get; set; }
        public double Offset { get; set; }
    }
}
