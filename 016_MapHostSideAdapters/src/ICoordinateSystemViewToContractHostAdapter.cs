/*
 * Exposes a host-side Map.ICoordinateSystem as an ICoordinateSystemContract whose Name, EPSG and
 * Description read and write through to the view.
 */
using System.AddIn.Pipeline;
using Map.Contracts;
using VCL = System.AddIn.Pipeline.CollectionAdapters;

namespace Map.HostSideAdapters
{
    public class ICoordinateSystemViewToContractHostAdapter : ContractBase, ICoordinateSystemContract
    {
        private Map.ICoordinateSystem _view;
 
        public  ICoordinateSystemViewToContractHostAdapter(Map.ICoordinateSystem view) { _view = view;  }


        public string Name { get { return _view.Name; } set { _view.Name=value; } }

        public string EPSG { get { return _view.EPSG; } set { _view.EPSG=value; } }

        public string Description { get { return _view.Description; } set { _view.Description=value; } }

        /// <summary>
        /// Lets ICoordinateSystemHostAdapter return the original view when this adapter is passed
        /// back to the host.
        /// </summary>
        internal Map.ICoordinateSystem GetSourceView()
        {
            return _view;
        }
    }
}
