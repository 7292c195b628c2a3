namespace Map.AddIn.AWS.Models
{
    /// <summary>
    /// An address found by the address search, with its point.
    /// </summary>
    public class Adresse
    {
        public string Vejnavn { get; set; }
        public string Husnr { get; set; }
        public string Postnr { get; set; }
        public string Postdistrikt { get; set; }
        public string Kommune { get; set; }
        public string KommuneKode { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
    }
}
