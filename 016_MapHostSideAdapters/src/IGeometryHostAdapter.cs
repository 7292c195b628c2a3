/*
 * Converts geometries between contract and view form, choosing the most specific adapter for the
 * geometry's kind. Going from contract to view, it asks the contract by QueryContract for each
 * derived contract in turn and passes the first match to that kind's adapter. Going from view to
 * contract, it does the same with type tests. Only when no kind matches does it fall back to
 * unwrapping a plain geometry adapter or wrapping with the generic one. Null maps to null in both
 * directions.
 */
using System;
using System.Runtime.Remoting;
using System.Windows;
using System.Windows.Controls;
using System.AddIn.Pipeline;
using System.AddIn.Contract;
using Map.Contracts;

namespace Map.HostSideAdapters
{
    public class IGeometryHostAdapter
    {
		internal static IGeometry ContractToViewAdapter(IGeometryContract contract)
		{
			if (contract == null) { return null; }
			// The code treats a null result as "this kind is not supported". The string must match
			// the contract type's assembly-qualified name exactly; otherwise the kind is never
			// found and the geometry drops to the generic adapter.
			IContract queryContract = ((IContract)(contract)).QueryContract( "Map.Contracts.IMultiPolygonContract, Map.Contracts, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null" );
			if (queryContract != null) { return IMultiPolygonHostAdapter.ContractToViewAdapter((IMultiPolygonContract)queryContract); }
			// Multi-polygon is tried before polygon and multi-line before line, so a contract that
			// answers to several names goes to the first one in this order.
			queryContract = ((IContract)(contract)).QueryContract( "Map.Contracts.IPolygonContract, Map.Contracts, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null" );
			if (queryContract != null) { return IPolygonHostAdapter.ContractToViewAdapter((IPolygonContract)queryContract); }
			queryContract = ((IContract)(contract)).QueryContract( "Map.Contracts.IShapeContract, Map.Contracts, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null" );
			if (queryContract != null) { return IShapeHostAdapter.ContractToViewAdapter((IShapeContract)queryContract); }
			queryContract = ((IContract)(contract)).QueryContract( "Map.Contracts.IMultiLineContract, Map.Contracts, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null" );
			if (queryContract != null) { return IMultiLineHostAdapter.ContractToViewAdapter((IMultiLineContract)queryContract); }
			queryContract = ((IContract)(contract)).QueryContract( "Map.Contracts.ILineContract, Map.Contracts, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null" );
			if (queryContract != null) { return ILineHostAdapter.ContractToViewAdapter((ILineContract)queryContract); }
			queryContract = ((IContract)(contract)).QueryContract( "Map.Contracts.ICurveContract, Map.Contracts, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null" );
			if (queryContract != null) { return ICurveHostAdapter.ContractToViewAdapter((ICurveContract)queryContract); }
			queryContract = ((IContract)(contract)).QueryContract( "Map.Contracts.IPointContract, Map.Contracts, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null" );
			if (queryContract != null) { return IPointHostAdapter.ContractToViewAdapter((IPointContract)queryContract); }
			queryContract = ((IContract)(contract)).QueryContract( "Map.Contracts.IAnnotationContract, Map.Contracts, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null" );
			if (queryContract != null) { return IAnnotationHostAdapter.ContractToViewAdapter((IAnnotationContract)queryContract); }
			// This point is reached only for a geometry of no listed kind. A local
			// IGeometryViewToContractHostAdapter is unwrapped to its source view, while a proxy
			// from another AppDomain is wrapped anew.
			if (!RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(IGeometryViewToContractHostAdapter)))
			{
				return ((IGeometryViewToContractHostAdapter)contract).GetSourceView();
			}
			return new IGeometryContractToViewHostAdapter(contract);
		}

		

		internal static IGeometryContract ViewToContractAdapter(IGeometry view)
		{
			if (view == null) { return null; }
			// The type tests run in the same order as the queries above, so a view that implements
			// both IMultiPolygon and IPolygon is sent to the multi-polygon adapter.
			if (view is Map.IMultiPolygon) { return IMultiPolygonHostAdapter.ViewToContractAdapter((IMultiPolygon)view); }
			if (view is Map.IPolygon) { return IPolygonHostAdapter.ViewToContractAdapter((IPolygon)view); }
			if (view is Map.IShape) { return IShapeHostAdapter.ViewToContractAdapter((IShape)view); }
			if (view is Map.IMultiLine) { return IMultiLineHostAdapter.ViewToContractAdapter((IMultiLine)view); }
			if (view is Map.ILine) { return ILineHostAdapter.ViewToContractAdapter((ILine)view); }
			if (view is Map.ICurve) { return ICurveHostAdapter.ViewToContractAdapter((ICurve)view); }
			if (view is Map.IPoint) { return IPointHostAdapter.ViewToContractAdapter((IPoint)view); }
			if (view is Map.IAnnotation) { return IAnnotationHostAdapter.ViewToContractAdapter((IAnnotation)view); }
			if (view.GetType().Equals(typeof(IGeometryContractToViewHostAdapter)))
			{
				return ((IGeometryContractToViewHostAdapter)view).GetSourceContract();
			}
			return new IGeometryViewToContractHostAdapter(view);
		}
    }

}
