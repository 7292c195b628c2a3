namespace Map.AddIn.LodsEjerListe.ViewModels
{
    /// <summary>
    /// A property, the parent of its register records and parcels: its UIViewModel holds the
    /// register settings they query with.
    /// </summary>
    public class EjendomViewModel
    {
        public UIViewModel Parent { get; set; }
    }
}
