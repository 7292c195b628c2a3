/*
 * Presents an add-in's Map.ICoordinateSystem as an ICoordinateSystemContract; Name, EPSG and
 * Description are plain strings, so they pass straight through to the view in both directions with
 * no conversion.
 */
using System.AddIn.Pipeline;

namespace Map.AddInSideAdapters
{
    [AddInAdapterAttribute]
    public class ICoordinateSystemViewToContractAddInAdapter : ContractBase, Map.Contracts.ICoordinateSystemContract
    {
        /// <summary>
        /// The wrapped view is never replaced after construction.
        /// </summary>
        Map.ICoordinateSystem _view;

        public ICoordinateSystemViewToContractAddInAdapter(Map.ICoordinateSystem view)
        {
            _view = view;
        }

        #region ICoordinateSystemContract Members

        public string Name
        {
            get
            {
                return _view.Name;
            }
            set
            {
                _view.Name = value;
            }
        }

        public string EPSG
        {
            get
            {
                return _view.EPSG;
            }
            set
            {
                _view.EPSG = value;
            }
        }

        public string Description
        {
            get
            {
                return _view.Description;
            }
            set
            {
                _view.Description = value;
            }
        }

        #endregion

        /// <summary>
        /// ICoordinateSystemAddInAdapter.ContractToViewAdapter uses this to return the original
        /// view instead of stacking a second adapter on this one.
        /// </summary>
        internal Map.ICoordinateSystem GetSourceView()
        {
            return _view;
        }
    }
}
