// Stand-in for the .NET Framework's System.AddIn.Contract (not in Mono): the contract interfaces
// the pipeline uses, for running here.
using System;

namespace System.AddIn.Contract
{
	public interface IContract
	{
		IContract QueryContract(string contractIdentifier);
		int AcquireLifetimeToken();
		void RevokeLifetimeToken(int token);
	}

	public interface IEnumeratorContract<T> : IContract
	{
		T GetCurrent();
		bool MoveNext();
		void Reset();
		void Dispose();
	}

	public interface IListContract<T> : IContract
	{
		void Add(T item);
		void Clear();
		bool Contains(T item);
		int IndexOf(T item);
		void Insert(int index, T item);
		bool Remove(T item);
		void RemoveAt(int index);
		int GetCount();
		bool GetIsReadOnly();
		T GetItem(int index);
		void SetItem(int index, T value);
		IEnumeratorContract<T> GetEnumeratorContract();
	}

	public interface INativeHandleContract : IContract
	{
	}
}

namespace System.AddIn.Pipeline
{
	[AttributeUsage(AttributeTargets.Interface)]
	public sealed class AddInContractAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class QualificationDataAttribute : Attribute
	{
		/// <summary>Nothing here reads qualification data: add-ins run in the host's AppDomain.</summary>
		public QualificationDataAttribute(string name, string value) { }
	}
}
