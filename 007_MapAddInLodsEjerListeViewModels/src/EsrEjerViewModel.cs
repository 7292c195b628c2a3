/*
 * Holds one owner of a property, copied as text from a row of the owner query that
 * EsrEjendomViewModel runs.
 */
using System;
using Map.AddIn.LodsEjerListe.Models;
using System.Data;

namespace Map.AddIn.LodsEjerListe.ViewModels {
    public class EsrEjerViewModel : ViewModelBase {
        public String Status { get; set; }
        public String Navn { get; set; }
        public String Co { get; set; }
        public String Adresse { get; set; }
        public String UdvidetAdresse { get; set; }
        public String Postnr { get; set; }
        public String Ejerforhold { get; set; }

        public String EjerlejlighedsNummer { get; set; }

        public EsrEjendomViewModel Parent { get; set; }
        public EsrEjerViewModel(EsrEjendomViewModel parent, DataRow dr, bool ejerlejlighed) {
            this.Parent = parent;
            this.Status = dr["EJER_STATUS_KODE_T"].ToString();
            this.Navn = dr["EJER_NAVN"].ToString();
            this.Co = dr["EJER_CONAVN"].ToString();
            this.Adresse = dr["EJER_ADR"].ToString();
            this.UdvidetAdresse = dr["EJER_UDV_ADR"].ToString();
            this.Postnr = dr["EJER_POSTADR"].ToString();
            this.Ejerforhold = dr["EJERFORHOLD_KODE_T"].ToString();
            // Only the condominium query selects EjerlejNr, so the column is read only when the
            // same flag is set. Otherwise EjerlejlighedsNummer stays null.
            if (ejerlejlighed) {
                this.EjerlejlighedsNummer = dr["EjerlejNr"].ToString();
            }
        }
    }
}
