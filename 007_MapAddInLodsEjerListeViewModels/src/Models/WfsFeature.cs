using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Map.AddIn.LodsEjerListe.Models
{
    /// <summary>
    /// A feature type of a WFS service shown on the map: GetFeature asks the service for the
    /// features (those matching Filter when UseFilter is set) and adds their areas to the active
    /// model; DeleteElements removes them again.
    /// </summary>
    public class WfsFeature
    {
        private readonly IHost host;
        private readonly string url;
        private readonly List<IGeometry> geometries = new List<IGeometry>();

        public WfsFeature(IHost host, string url, string name)
        {
            this.host = host;
            this.url = url;
            Name = name;
        }

        /// <summary>
        /// The feature type, e.g. "kms:SamletFastEjendom".
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// An OGC filter (XML) on the feature type.
        /// </summary>
        public string Filter { get; set; }

        public bool UseFilter { get; set; }

        /// <summary>
        /// When set, the features found replace those shown before instead of adding to them.
        /// </summary>
        public bool SeparateFilter { get; set; }

        public void GetFeature()
        {
            string request = url + "?service=WFS&version=1.1.0&request=GetFeature&typeName=" + Uri.EscapeDataString(Name);
            if (UseFilter && !string.IsNullOrEmpty(Filter))
            {
                request += "&FILTER=" + Uri.EscapeDataString(Filter);
            }
            string gml;
            using (var client = new WebClient { Encoding = System.Text.Encoding.UTF8 })
            {
                gml = client.DownloadString(request);
            }
            if (SeparateFilter)
            {
                DeleteElements();
            }

            IFeature feature = host.CreateFeature();
            feature.Name = Name;
            foreach (var polygon in XDocument.Parse(gml).Descendants().Where(e => e.Name.LocalName == "Polygon"))
            {
                var area = new Polygon { GeometryFeature = feature };
                foreach (var ring in polygon.Elements())
                {
                    bool outer = ring.Name.LocalName == "exterior" || ring.Name.LocalName == "outerBoundaryIs";
                    area.Shapes.Add(new Shape(Points(ring), outer));
                }
                host.ActiveModel.AddGeometry(area);
                geometries.Add(area);
            }
        }

        public void DeleteElements()
        {
            foreach (var geometry in geometries)
            {
                host.ActiveModel.RemoveGeometry(geometry);
            }
            geometries.Clear();
        }

        /// <summary>
        /// A ring's points from gml:posList, gml:pos or gml:coordinates ("x,y x,y").
        /// </summary>
        private static IEnumerable<IPoint> Points(XElement ring)
        {
            var values = ring.Descendants().Where(e => !e.HasElements)
                .SelectMany(e => e.Value.Split(new[] { ' ', ',', '\n', '\r', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                .Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToList();
            for (int i = 0; i + 1 < values.Count; i += 2)
            {
                yield return new Point(values[i], values[i + 1]);
            }
        }
    }
}
