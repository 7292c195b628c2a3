/*
 * Converts whole arrays of message priorities element by element, in either direction. Each call
 * allocates a new array, so the result never shares storage with its input.
 */
namespace Map.AddInSideAdapters
{
    public class MessagePriorityArrayAddInAdapter
    {
        public static Map.MessagePriority[] ContractToViewAdapter(Map.Contracts.MessagePriorityContract[] contract)
        {
            // A null array maps to null rather than to an empty array. An empty array maps to a
            // new empty array of length 0.
            if (contract == null)
            {
                return null;
            }

            Map.MessagePriority[] newArray = new Map.MessagePriority[contract.Length];
            for (int i = 0; i < contract.Length; i+=1)
            {
                // Each element is cast numerically. For example, an input of length 3 yields a new
                // array of length 3 whose elements appear in the same order.
                newArray[i] = MessagePriorityAddInAdapter.ContractToViewAdapter(contract[i]);
            }
            return newArray;
        }

        public static Map.Contracts.MessagePriorityContract[] ViewToContractAdapter(Map.MessagePriority[] view)
        {
            if (view == null)
            {
                return null;
            }

            Map.Contracts.MessagePriorityContract[] newArray = new Map.Contracts.MessagePriorityContract[view.Length];
            for (int i = 0; i < view.Length; i+=1)
            {
                newArray[i] = MessagePriorityAddInAdapter.ViewToContractAdapter(view[i]);
            }
            return newArray;
        }
    }
}
