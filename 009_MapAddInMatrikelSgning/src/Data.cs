/*
 * Data contracts that DataContractJsonSerializer fills from the JSON replies handled in UI.
 * Kommuner is a top-level array of municipalities. Ejerlav and Matrikel are feature-collection
 * replies, each with a crs block and a features array. The DataMember names are the JSON keys:
 * renaming a C# property is harmless, but changing a Name breaks the mapping. A key absent from a
 * reply leaves its property null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Map.AddIn.MatrikelSøgning
{
    /// <summary>
    /// CollectionDataContract lets the serializer read a bare JSON array straight into this list.
    /// </summary>
    [CollectionDataContract]
    public class Kommuner : List<Kommune>
    {
        public Kommuner()
            : base() { }
    }

    [DataContract]
    public class Kommune
    {
        [DataMember(Name="href")]
        public string Href { get; set; }
        [DataMember(Name = "kode")]
        public string Kode { get; set; }
        [DataMember(Name = "navn")]
        public string Navn { get; set; }
    }

    [DataContract]
    public class Matrikel
    {
        [DataMember(Name = "type")]
        public string Type { get; set; }
        [DataMember(Name = "crs")]
        public Crs Crs { get; set; }
        [DataMember(Name = "features")]
        public MatrikelFeature[] Features { get; set; }
    }

    [DataContract]
    public class Ejerlav
    {
        [DataMember(Name = "type")]
        public string Type { get; set; }
        [DataMember(Name = "crs")]
        public Crs Crs { get; set; }
        [DataMember(Name = "features")]
        public Feature[] Features { get; set; }
    }


    [DataContract]
    public class Crs
    {
        [DataMember(Name="type")]
        public string Type { get; set; }
        [DataMember(Name = "properties")]
        public CrsProperties Properties { get; set; }
    }

    [DataContract]
    public class CrsProperties
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }
    }

    [DataContract]
    public class FeatureProperties
    {
        [DataMember(Name="kode")]
        public string Kode { get; set; }
        [DataMember(Name = "navn")]
        public string Navn { get; set; }
        [DataMember(Name = "kommune_kode")]
        public string KommuneKode { get; set; }
        [DataMember(Name = "kommune_navn")]
        public string KommuneNavn { get; set; }
        [DataMember(Name = "kommune_href")]
        public string KommuneHref { get; set; }
    }

    [DataContract]
    public class MatrikelFeatureProperties
    {
        [DataMember(Name="matnr")]
        public string Matrikelnr { get; set; }
        /// <summary>
        /// The centroid arrives as text, so any numeric use would need parsing first.
        /// </summary>
        [DataMember(Name = "centroid_x")]
        public string Centroid_x { get; set; }
        [DataMember(Name = "centroid_y")]
        public string Centroid_y { get; set; }
        [DataMember(Name = "ejerlav_kode")]
        public string Ejerlav_kode { get; set; }
        [DataMember(Name = "ejerlav_navn")]
        public string Ejerlav_navn { get; set; }
        [DataMember(Name = "ejerlav_href")]
        public string Ejerlav_href { get; set; }
    }

    [DataContract]
    public class Feature
    {
        [DataMember(Name="type")]
        public string Type { get; set; }
        [DataMember(Name = "properties")]
        public FeatureProperties Properties { get; set; }
        /// <summary>
        /// Parsed as numbers but not read in the shown code; the parcel variant below is the one UI
        /// reads.
        /// </summary>
        [DataMember(Name = "bbox")]
        public double[] Bbox { get; set; }
    }

    [DataContract]
    public class MatrikelFeature
    {
        [DataMember(Name = "type")]
        public string Type { get; set; }
        [DataMember(Name = "properties")]
        public MatrikelFeatureProperties Properties { get; set; }
        /// <summary>
        /// UI reads indices 0 and 1 as one corner and 2 and 3 as the opposite corner, so a box with
        /// fewer than four values throws an IndexOutOfRangeException there.
        /// </summary>
        [DataMember(Name = "bbox")]
        public double[] Bbox { get; set; }
    }
}
