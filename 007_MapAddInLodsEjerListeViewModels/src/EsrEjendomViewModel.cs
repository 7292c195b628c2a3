/*
 * Builds one property entry from a DataRow, and its constructor loads that property's owners. It
 * picks LIFA or SQL Server as the service, based on the grandparent's UseLIFA flag, and queries it
 * synchronously. Each returned owner row becomes an EsrEjerViewModel in EsrEjere. The
 * ejerlejlighed flag chooses which owner query runs, and the same flag is passed on to every owner
 * so it reads the matching columns.
 */
using System;
using System.Linq;
using Map.AddIn.LodsEjerListe.Models;
using System.Data;
using System.Collections.ObjectModel;

namespace Map.AddIn.LodsEjerListe.ViewModels {
    public class EsrEjendomViewModel : ViewModelBase {
        private InterfaceOIS serviceOIS;

        public String Vej { get; set; }
        public string HusNr { get; set; }
        public String Etage { get; set; }
        public String Side { get; set; }
        public String Beliggenhed { get; set; }
        public String Kommune { get; set; }
        public String KommuneNr { get; set; }
        public String EjendomsNummer { get; set; }

        public EjendomViewModel Parent { get; set; }

        public ObservableCollection<EsrEjerViewModel> EsrEjere { get; set; }

        public EsrEjendomViewModel(EjendomViewModel parent, DataRow dr, bool ejerlejlighed) {
            this.EsrEjere = new ObservableCollection<EsrEjerViewModel>();
            this.Parent = parent;
            if (parent.Parent.UseLIFA) {
                serviceOIS = new LIFA(parent.Parent.UserName, parent.Parent.Password);
            } else {
                // Commas in the connection string become semicolons before it is used, so
                // "Server=x,Database=y" is passed on as "Server=x;Database=y".
                serviceOIS = new SQLServer(parent.Parent.ConnectionString.Replace(',', ';'));
            }
            this.Kommune = dr["KOMMUNE"].ToString();
            this.KommuneNr = dr["KOMMUNE_NR"].ToString();
            this.EjendomsNummer = dr["EJD_NR"].ToString();
            this.Beliggenhed = dr["EJD_BELIGGENHED"].ToString();
            this.Etage = dr["ETAGE"].ToString();
            this.HusNr = dr["HusNr"].ToString();
            this.Side = dr["SIDE_DOERNR"].ToString();
            this.Vej = dr["VEJ"].ToString();
            OnPropertyChanged("Kommune");

            // If either number fails to parse as a long, for example an empty KOMMUNE_NR, the
            // constructor returns with the address fields set and EsrEjere left empty. Only the
            // parsed numbers are placed in the SQL text.
            long kommuneNr, ejendomsNummer;
            if (!long.TryParse(KommuneNr, out kommuneNr) || !long.TryParse(EjendomsNummer, out ejendomsNummer)) {
                return;
            }

            string sql = "select EJER_STATUS_KODE_T, EJER_NAVN, EJER_CONAVN, EJER_ADR, EJER_UDV_ADR, EJER_POSTADR, EJERFORHOLD_KODE_T from ESREjerView where KOMMUNE_NR=" + kommuneNr + " and EJD_NR=" + ejendomsNummer;
            // For a condominium unit, the owners are joined to the ownership view on municipality
            // and property number. Only rows with ObjStatus 1 and no Ophoert_ts are kept, and the
            // unit number EjerlejNr is added as an extra column.
            if (ejerlejlighed) {
                sql = "select A.EJER_STATUS_KODE_T, A.EJER_NAVN, A.EJER_CONAVN, A.EJER_ADR, A.EJER_UDV_ADR, A.EJER_POSTADR, A.EJERFORHOLD_KODE_T, B.EjerlejNr from ESREjerView A left outer join NyBBR_EjerskabView B on (A.KOMMUNE_NR = B.KOMMUNE_NR AND A.EJD_NR=B.EJD_NR) where B.ObjStatus=1 and B.Ophoert_ts is null and A.KOMMUNE_NR=" + kommuneNr + " and A.EJD_NR=" + ejendomsNummer;
            }
            // The query is synchronous, so building each property entry waits until its owners
            // have been read.
            DataTable ejerne = serviceOIS.Query(sql);
            foreach (DataRow dre in ejerne.Rows) {
                EsrEjerViewModel ee = new EsrEjerViewModel(this, dre, ejerlejlighed);
                this.EsrEjere.Add(ee);
            }
        }

        private Object esrState = Guid.NewGuid();
    }
}
