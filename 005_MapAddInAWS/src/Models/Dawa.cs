using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Map.AddIn.AWS.Models
{
    /// <summary>
    /// The municipality list of the address service: a JSON array of municipalities.
    /// </summary>
    [CollectionDataContract]
    public class kommuner : List<kommune>
    {
    }

    [DataContract]
    public class kommune
    {
        [DataMember]
        public string kode { get; set; }
        [DataMember]
        public string navn { get; set; }
    }

    /// <summary>
    /// An autocomplete reply: a JSON array of suggestions.
    /// </summary>
    [CollectionDataContract]
    public class rows : List<row>
    {
    }

    /// <summary>
    /// A suggestion: its text and, for an address, the access address it names.
    /// </summary>
    [DataContract]
    public class row
    {
        [DataMember]
        public string tekst { get; set; }
        [DataMember]
        public adgangsadresse adgangsadresse { get; set; }
    }

    /// <summary>
    /// An access address: in a suggestion only its id, in its own reply also its point.
    /// </summary>
    [DataContract]
    public class adgangsadresse
    {
        [DataMember]
        public string id { get; set; }
        [DataMember]
        public adgangspunkt adgangspunkt { get; set; }
    }

    [DataContract]
    public class adgangspunkt
    {
        [DataMember]
        public double[] koordinater { get; set; }
    }
}
