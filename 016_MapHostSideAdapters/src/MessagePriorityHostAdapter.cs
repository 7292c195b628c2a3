/*
 * Maps a single message priority between the contract and view types by a direct cast each way,
 * with no lookup or validation.
 */
using System.AddIn.Pipeline;
using System.AddIn.Contract;
using Map.Contracts;

namespace Map.HostSideAdapters {
    public class MessagePriorityHostAdapter {

        internal static MessagePriority ContractToViewAdapter(MessagePriorityContract contract) {
            return (MessagePriority)contract;
        }

        internal static MessagePriorityContract ViewToContractAdapter(MessagePriority view) {
            return (MessagePriorityContract)view;
        }
    }
}
