/*
 * Maps PatternModeEnum values by a plain cast, so a value keeps its underlying number between the
 * two enums.
 */
namespace Map.HostSideAdapters {
	public class PatternModeEnumHostAdapter {

		internal static PatternModeEnum ContractToViewAdapter(Map.Contracts.PatternModeEnum contract) {

			return (PatternModeEnum) contract;
		}

		internal static Map.Contracts.PatternModeEnum ViewToContractAdapter(PatternModeEnum view) {

			return (global::Map.Contracts.PatternModeEnum) view ;
		}

	}
}
