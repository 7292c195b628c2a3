/*
 * Exposes a RefreshedEventArgs view object through the refreshed-event contract. The host is
 * converted to contract form on every read.
 */
using System.AddIn.Pipeline;

using Map;
using Map.Contracts;

namespace Map.AddInSideAdapters
{
    public class RefreshedEventArgsViewToContractAddInAdapter : ContractBase, Map.Contracts.IRefreshedEventArgs
    {
        private Map.RefreshedEventArgs _view;

        public RefreshedEventArgsViewToContractAddInAdapter(Map.RefreshedEventArgs view)
        {
            _view = view;
        }


        public Map.Contracts.IHostContract Host
        {
            get
            {
                return Map.AddInSideAdapters.IHostAddInAdapter.ViewToContractAdapter(_view.Host);
            }
        }

        /// <summary>
        /// RefreshedEventArgsAddInAdapter calls this when unwrapping.
        /// </summary>
        internal Map.RefreshedEventArgs GetSourceView()
        {
            return _view;
        }
    }
}
