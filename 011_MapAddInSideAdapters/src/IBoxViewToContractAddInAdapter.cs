/*
 * Presents an add-in's Map.IBox as an IBoxContract; each of the four read-only corner properties
 * converts the view's point through IPointAddInAdapter when it is read.
 */
using System.AddIn.Pipeline;

namespace Map.AddInSideAdapters
{
    [AddInAdapterAttribute]
    public class IBoxViewToContractAddInAdapter : ContractBase, Map.Contracts.IBoxContract
    {
        /// <summary>
        /// IBoxAddInAdapter never passes null here, because it returns null for a null view before
        /// constructing this adapter.
        /// </summary>
        Map.IBox _view;

        public IBoxViewToContractAddInAdapter(Map.IBox view)
        {
            _view = view;
        }

        #region IBoxContract Members

        public Map.Contracts.IPointContract Low
        {
            get { return IPointAddInAdapter.ViewToContractAdapter(_view.Low); }
        }

        public Map.Contracts.IPointContract High
        {
            get { return IPointAddInAdapter.ViewToContractAdapter(_view.High); }
        }

        public Map.Contracts.IPointContract PixelHigh
        {
            get { return IPointAddInAdapter.ViewToContractAdapter(_view.PixelHigh); }
        }

        public Map.Contracts.IPointContract PixelLow
        {
            get { return IPointAddInAdapter.ViewToContractAdapter(_view.PixelLow); }
        }

        #endregion

        /// <summary>
        /// IBoxAddInAdapter.ContractToViewAdapter uses this to return the original box instead of
        /// wrapping this adapter.
        /// </summary>
        internal Map.IBox GetSourceView()
        {
            return _view;
        }
    }
}
