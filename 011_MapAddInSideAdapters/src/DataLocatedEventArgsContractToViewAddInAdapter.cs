/*
 * Wraps a data-located event arguments contract as the DataLocatedEventArgs view. The contract is
 * kept together with a ContractHandle created in the constructor, and the Data getter converts the
 * contract's data item on every read. GetSourceContract returns the wrapped contract so the static
 * adapter can unwrap this object rather than rewrap it.
 */
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// DataLocatedEventArgs (DataLocatedEventArgs)
//   Map.Contracts.IDataLocatedEventArgs (IDataLocatedEventArgs)
namespace Map.AddInSideAdapters
{
    public class DataLocatedEventArgsContractToViewAddInAdapter : DataLocatedEventArgs
    {
        private Map.Contracts.IDataLocatedEventArgs _contract;
        private ContractHandle _handle;


        public DataLocatedEventArgsContractToViewAddInAdapter(Map.Contracts.IDataLocatedEventArgs contract)
        {
            _contract = contract;
            _handle = new ContractHandle(contract);
        }




        public override IDataItem Data
        {
            get
            {
                return IDataItemAddInAdapter.ContractToViewAdapter(_contract.Data);
            }
        }




        internal Map.Contracts.IDataLocatedEventArgs GetSourceContract()
        {
            return _contract;
        }
    }
}
