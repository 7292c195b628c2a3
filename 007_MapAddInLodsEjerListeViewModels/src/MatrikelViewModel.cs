/*
 * Wraps one cadastral parcel: its number, ejerlav code and geometry, linked to the
 * EjendomViewModel that owns it. Setting the number or the code raises a change notice. The
 * geometry and the parent are fixed when the object is constructed.
 */
using System;
using Map.AddIn.LodsEjerListe.Models;

namespace Map.AddIn.LodsEjerListe.ViewModels
{
    public class MatrikelViewModel : ViewModelBase
    {
        private EjendomViewModel parent;
        private String ejerlav;
        private String ejerlavskode;
        private String matrikelNummer;
        private IGeometry geometry;

        /// <summary>
        /// The constructor writes the fields directly, so no change notices are raised for the
        /// starting values.
        /// </summary>
        public MatrikelViewModel(String matrikelNummer, String ejerlavskode, IGeometry geometry, EjendomViewModel parent)
        {
            this.parent = parent;
            this.matrikelNummer = matrikelNummer;
            this.ejerlavskode = ejerlavskode;
            this.geometry = geometry;
        }
        public IGeometry Geometry
        {
            get { return geometry; }
        }

        public String MatrikelNummer
        {
            get { return matrikelNummer; }
            set
            {
                this.matrikelNummer = value;
                OnPropertyChanged("MatrikelNummer");
            }
        }

        public String Ejerlavskode
        {
            get { return ejerlavskode; }
            set
            {
                this.ejerlavskode = value;
                OnPropertyChanged("Ejerlavskode");
            }
        }

        /// <summary>
        /// Read-only: the owning property entry can only be given through the constructor.
        /// </summary>
        public EjendomViewModel Parent
        {
            get
            {
                return this.parent;
            }
        }
    }

}
