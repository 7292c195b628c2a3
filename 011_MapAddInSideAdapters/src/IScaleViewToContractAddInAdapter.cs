using System.AddIn.Pipeline;
using System.AddIn.Contract;
using Map.Contracts;

namespace Map.AddInSideAdapters {
    /// <summary>
    /// Wraps a host IScale so it can cross to an add-in as an IScaleContract; every property reads
    /// and writes straight through to the wrapped view.
    /// </summary>
    public class IScaleViewToContractAddInAdapter : ContractBase, IScaleContract {

        private IScale _view;
        /// <summary>
        /// Initializes a new instance of the <see cref="IScaleViewToContractAddInAdapter"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        public IScaleViewToContractAddInAdapter(IScale view) {
            _view = view;
        }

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
        
        public double Value
        {
            get
            {
                return _view.Value;
            }
            set
            {
                _view.Value = value;
            }
        }

        // this method is used by the host-side adapter that uses this view-to-contract adapter
        internal IScale GetSourceView() {
            return _view;
        }

    }
}
