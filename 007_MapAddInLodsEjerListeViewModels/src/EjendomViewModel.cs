using System.Collections.ObjectModel;
using System.Data;

namespace Map.AddIn.LodsEjerListe.ViewModels
{
    /// <summary>
    /// A property: its register records (one per row of the property query), each with its
    /// owners, and its parcels.
    /// </summary>
    public class EjendomViewModel : ViewModelBase
    {
        public EjendomViewModel(UIViewModel parent, DataTable ejendomme, bool ejerlejlighed)
        {
            Parent = parent;
            EsrEjendomme = new ObservableCollection<EsrEjendomViewModel>();
            Matrikler = new ObservableCollection<MatrikelViewModel>();
            foreach (DataRow row in ejendomme.Rows)
            {
                EsrEjendomme.Add(new EsrEjendomViewModel(this, row, ejerlejlighed));
            }
        }

        public UIViewModel Parent { get; }
        public ObservableCollection<EsrEjendomViewModel> EsrEjendomme { get; }
        public ObservableCollection<MatrikelViewModel> Matrikler { get; }
    }
}
