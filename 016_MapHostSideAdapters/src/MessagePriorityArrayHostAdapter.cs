/*
 * Converts whole arrays of message priorities between contract and view forms, one element at a
 * time, through MessagePriorityHostAdapter.
 */
using System.AddIn.Pipeline;
using System.AddIn.Contract;
using Map.Contracts;

namespace Map.HostSideAdapters {
    public class MessagePriorityArrayHostAdapter {
        public static MessagePriority[] ContractToViewAdapter(MessagePriorityContract[] contract) {
            // A null array maps to null, and an empty array maps to a new empty array.
            if (contract == null) {
                return null;
            }
            // The result keeps the same length and order; for example, three contract values give
            // a three-element view array.
            MessagePriority[] view = new MessagePriority[contract.Length];
            for (int i = 0; i < contract.Length; i++) {
                view[i] = MessagePriorityHostAdapter.ContractToViewAdapter(contract[i]);
            }
            return view;
        }

        public static MessagePriorityContract[] ViewToContractAdapter(MessagePriority[] view) {
            if (view == null) {
                return null;
            }
            MessagePriorityContract[] contract = new MessagePriorityContract[view.Length];
            for (int i = 0; i < view.Length; i++) {
                contract[i] = MessagePriorityHostAdapter.ViewToContractAdapter(view[i]);
            }
            return contract;
        }
    }
}
