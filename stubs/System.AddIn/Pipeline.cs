// Stand-in for the .NET Framework's System.AddIn (not in Mono): the pipeline attributes, the
// contract base class, lifetime handles and list adapters, all in process.
using System;
using System.AddIn.Contract;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace System.AddIn
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddInAttribute : Attribute
	{
		public AddInAttribute(string name) { Name = name; }
		public string Name { get; }
		public string Version { get; set; }
	}
}

namespace System.AddIn.Pipeline
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
	public sealed class AddInBaseAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddInAdapterAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class HostAdapterAttribute : Attribute { }

	/// <summary>Answers QueryContract for every contract interface the object implements, by its
	/// assembly-qualified name, and counts lifetime tokens.</summary>
	public class ContractBase : MarshalByRefObject, IContract
	{
		readonly HashSet<int> _tokens = new HashSet<int>();
		int _next;

		public virtual IContract QueryContract(string contractIdentifier)
		{
			return GetType().GetInterfaces().Any(i => typeof(IContract).IsAssignableFrom(i) && i.AssemblyQualifiedName == contractIdentifier) ? this : null;
		}
		public int AcquireLifetimeToken()
		{
			lock (_tokens) { _tokens.Add(++_next); return _next; }
		}
		/// <summary>
		/// Revoking only removes the token here. In the .NET Framework's ContractBase, revoking the
		/// last token also runs the final-revoke step (OnFinalRevoke), which this stub does not
		/// have.
		/// </summary>
		public void RevokeLifetimeToken(int token)
		{
			lock (_tokens)
			{
				if (!_tokens.Remove(token)) throw new InvalidOperationException("Unknown lifetime token");
			}
		}
	}

	/// <summary>Holds a lifetime token on a contract until disposed.</summary>
	public class ContractHandle : IDisposable
	{
		int _token;
		public ContractHandle(IContract contract)
		{
			if (contract == null) throw new ArgumentNullException(nameof(contract));
			Contract = contract;
			_token = contract.AcquireLifetimeToken();
		}
		public IContract Contract { get; private set; }
		public void Dispose()
		{
			if (Contract == null) return;
			Contract.RevokeLifetimeToken(_token);
			Contract = null;
		}
	}

	public static class CollectionAdapters
	{
		public static IList<TView> ToIList<TContract, TView>(IListContract<TContract> collection,
			Converter<TContract, TView> contractViewAdapter, Converter<TView, TContract> viewContractAdapter)
		{
			if (collection == null) return null;
			return new ContractList<TContract, TView>(collection, contractViewAdapter, viewContractAdapter);
		}

		public static IListContract<TContract> ToIListContract<TView, TContract>(IList<TView> collection,
			Converter<TView, TContract> viewContractAdapter, Converter<TContract, TView> contractViewAdapter)
		{
			if (collection == null) return null;
			return new ListContract<TView, TContract>(collection, viewContractAdapter, contractViewAdapter);
		}
	}

	/// <summary>A view list handed across as a contract; items are converted on access.</summary>
	class ListContract<TView, TContract> : ContractBase, IListContract<TContract>
	{
		internal readonly IList<TView> List;
		readonly Converter<TView, TContract> _toContract;
		readonly Converter<TContract, TView> _toView;

		internal ListContract(IList<TView> list, Converter<TView, TContract> toContract, Converter<TContract, TView> toView)
		{
			List = list; _toContract = toContract; _toView = toView;
		}
		public void Add(TContract item) { List.Add(_toView(item)); }
		public void Clear() { List.Clear(); }
		public bool Contains(TContract item) { return List.Contains(_toView(item)); }
		public int IndexOf(TContract item) { return List.IndexOf(_toView(item)); }
		public void Insert(int index, TContract item) { List.Insert(index, _toView(item)); }
		public bool Remove(TContract item) { return List.Remove(_toView(item)); }
		public void RemoveAt(int index) { List.RemoveAt(index); }
		public int GetCount() { return List.Count; }
		public bool GetIsReadOnly() { return List.IsReadOnly; }
		public TContract GetItem(int index) { return _toContract(List[index]); }
		public void SetItem(int index, TContract value) { List[index] = _toView(value); }
		public IEnumeratorContract<TContract> GetEnumeratorContract() { return new EnumeratorContract<TContract>(this); }
	}

	class EnumeratorContract<T> : ContractBase, IEnumeratorContract<T>
	{
		readonly IListContract<T> _list;
		int _index = -1;
		internal EnumeratorContract(IListContract<T> list) { _list = list; }
		public T GetCurrent() { return _list.GetItem(_index); }
		public bool MoveNext() { return ++_index < _list.GetCount(); }
		public void Reset() { _index = -1; }
		public void Dispose() { }
	}

	/// <summary>A list contract seen as a view list; items are converted on access.</summary>
	class ContractList<TContract, TView> : IList<TView>
	{
		internal readonly IListContract<TContract> Contract;
		readonly Converter<TContract, TView> _toView;
		readonly Converter<TView, TContract> _toContract;

		internal ContractList(IListContract<TContract> contract, Converter<TContract, TView> toView, Converter<TView, TContract> toContract)
		{
			Contract = contract; _toView = toView; _toContract = toContract;
		}
		public TView this[int index] { get { return _toView(Contract.GetItem(index)); } set { Contract.SetItem(index, _toContract(value)); } }
		public int Count { get { return Contract.GetCount(); } }
		public bool IsReadOnly { get { return Contract.GetIsReadOnly(); } }
		public void Add(TView item) { Contract.Add(_toContract(item)); }
		public void Clear() { Contract.Clear(); }
		public bool Contains(TView item) { return Contract.Contains(_toContract(item)); }
		public void CopyTo(TView[] array, int arrayIndex) { foreach (var item in this) array[arrayIndex++] = item; }
		public int IndexOf(TView item) { return Contract.IndexOf(_toContract(item)); }
		public void Insert(int index, TView item) { Contract.Insert(index, _toContract(item)); }
		public bool Remove(TView item) { return Contract.Remove(_toContract(item)); }
		public void RemoveAt(int index) { Contract.RemoveAt(index); }
		public IEnumerator<TView> GetEnumerator()
		{
			var e = Contract.GetEnumeratorContract();
			while (e.MoveNext()) yield return _toView(e.GetCurrent());
			e.Dispose();
		}
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
