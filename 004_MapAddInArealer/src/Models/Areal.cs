/*
 * Pairs a name with a computed area, so flood results can be listed and exported.
 */
namespace Map.AddIn.Arealer.Models
{
    public class Areal
    {

        public Areal(string name, double area)
        {
            this.Area = area;
            this.Name = name;
        }
        public double Area { get; set; }
        public string Name { get; set; }

    }
}
