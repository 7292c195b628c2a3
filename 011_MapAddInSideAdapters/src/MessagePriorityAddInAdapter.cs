/*
 * Converts message priorities between the contract enum and the view enum by numeric cast. A value
 * that neither enum defines is passed through as the same number.
 */
namespace Map.AddInSideAdapters
{
    public class MessagePriorityAddInAdapter
    {
        internal static Map.MessagePriority ContractToViewAdapter(Map.Contracts.MessagePriorityContract contract)
        {
            return (Map.MessagePriority) contract;
        }

        internal static Map.Contracts.MessagePriorityContract ViewToContractAdapter(Map.MessagePriority view)
        {
            return (Map.Contracts.MessagePriorityContract) view;
        }
    }
}
