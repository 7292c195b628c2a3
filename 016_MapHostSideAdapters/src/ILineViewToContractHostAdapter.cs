/*
 * Exposes a host-side Map.ILine as an ILineContract so it can be passed across the add-in
 * boundary. Every property and method forwards to the wrapped view. Values pass through the static
 * host adapter converters in whichever direction is needed: view-to-contract on reads and return
 * values, contract-to-view on writes and arguments. Event subscriptions from the contract side are
 * wrapped into view delegates and remembered in two dictionaries. A later remove call can then
 * detach the exact delegate that was attached.
 */
using System;
using System.Collections.Generic;
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using Map.Contracts;
namespace Map.HostSideAdapters
{
   public class ILineViewToContractHostAdapter : ContractBase, ILineContract
   {
      /// <summary>
      /// The wrapped line, set once in the constructor and the target of every forwarded call.
      /// </summary>
      private Map.ILine _view;
      /// <summary>
      /// Maps each contract-side subscriber to the view delegate created for it. A fresh wrapper's
      /// Handler delegate would not compare equal to the one attached, so it could not be used to
      /// unsubscribe from ThemeChanged.
      /// </summary>
      private Dictionary<IGeometryEventHandler, EventHandler<Map.GeometryEventArgs>> ThemeChanged_handlers;
      
      /// <summary>
      /// Same mapping as for ThemeChanged, kept separately so one subscriber can listen to both
      /// events independently.
      /// </summary>
      private Dictionary<IGeometryEventHandler, EventHandler<Map.GeometryEventArgs>> DataChanged_handlers;
      public ILineViewToContractHostAdapter(Map.ILine view)
      {
          _view = view;
         ThemeChanged_handlers = new Dictionary<IGeometryEventHandler, EventHandler<Map.GeometryEventArgs>>();
         DataChanged_handlers = new Dictionary<IGeometryEventHandler, EventHandler<Map.GeometryEventArgs>>();
         
    }  
    
       

       
       public IListContract<IPointContract> Points
       {
          get 
          {
             // A new adapting list is built on each read. Passing both converters lets items read
             // and written through it be translated between IPoint views and IPointContract
             // contracts.
             return CollectionAdapters.ToIListContract<Map.IPoint, Map.Contracts.IPointContract>(_view.Points, 
(IPointHostAdapter.ViewToContractAdapter),
(IPointHostAdapter.ContractToViewAdapter));
          }
       }
       public IListContract<IGeometryContract> Geometries
       {
          get 
          {
             return CollectionAdapters.ToIListContract<Map.IGeometry, Map.Contracts.IGeometryContract>(_view.Geometries, 
(IGeometryHostAdapter.ViewToContractAdapter),
(IGeometryHostAdapter.ContractToViewAdapter));
          }
          set 
          {
             // The incoming contract list is wrapped as a view list with the converters in the
             // opposite order from the getter, then handed to the view.
             _view.Geometries = CollectionAdapters.ToIList<IGeometryContract, Map.IGeometry>(value, 
(IGeometryHostAdapter.ContractToViewAdapter),
(IGeometryHostAdapter.ViewToContractAdapter));
          }
       }
       public IDataItemContract Data
       {
          get 
          {
             return (IDataItemHostAdapter.ViewToContractAdapter(_view.Data));
          }
          set 
          {
             _view.Data = (IDataItemHostAdapter.ContractToViewAdapter(value));
          }
       }
       public IFeatureContract GeometryFeature
       {
          get 
          {
             return (IFeatureHostAdapter.ViewToContractAdapter(_view.GeometryFeature));
          }
          set 
          {
             _view.GeometryFeature = (IFeatureHostAdapter.ContractToViewAdapter(value));
          }
       }
       public IFeatureContract ThemeFeature
       {
          get 
          {
             return (IFeatureHostAdapter.ViewToContractAdapter(_view.ThemeFeature));
          }
          set 
          {
             _view.ThemeFeature = (IFeatureHostAdapter.ContractToViewAdapter(value));
          }
       }
       public Map.Contracts.GeometryType Type
       {
          get 
          {
             return (GeometryTypeHostAdapter.ViewToContractAdapter(_view.Type));
          }
       }
       public bool IsSelected
       {
          get 
          {
             return _view.IsSelected;
          }
          set 
          {
             _view.IsSelected = value;
          }
       }
       public bool UseTheme
       {
          get 
          {
             return _view.UseTheme;
          }
          set 
          {
             _view.UseTheme = value;
          }
       }
       public IBoxContract BoundingBox
       {
          get 
          {
             return (IBoxHostAdapter.ViewToContractAdapter(_view.BoundingBox));
          }
       }
       public Guid ID
       {
          get 
          {
             return _view.ID;
          }
          set 
          {
             _view.ID = value;
          }
       }
       public bool Visible
       {
          get 
          {
             return _view.Visible;
          }
          set 
          {
             _view.Visible = value;
          }
       }
       public bool HasFeature
       {
          get 
          {
             return _view.HasFeature;
          }
       }
       public ILayerContract Layer
       {
          get 
          {
             return (ILayerHostAdapter.ViewToContractAdapter(_view.Layer));
          }
          set 
          {
             _view.Layer = (ILayerHostAdapter.ContractToViewAdapter(value));
          }
       }
       public bool IsTransient
       {
          get 
          {
             return _view.IsTransient;
          }
          set 
          {
             _view.IsTransient = value;
          }
       }
       public string NativeID
       {
          get 
          {
             return _view.NativeID;
          }
          set 
          {
             _view.NativeID = value;
          }
       }
       
       
       public virtual void ThemeChangedEventAdd(IGeometryEventHandler handler)
       {
          // Wraps the contract handler so it can be called as an ordinary EventHandler, then
          // attaches its Handler method to the view event.
          EventHandler<Map.GeometryEventArgs> handler2 = new IGeometryEventHandlerContractToViewHostAdapter(handler).Handler;
          _view.ThemeChanged += handler2;
          // Indexer assignment rather than Add, so a second add for the same handler keeps the
          // earlier view delegate attached while the dictionary remembers only the newer one.
          ThemeChanged_handlers[handler] = handler2;
       }
       public virtual void ThemeChangedEventRemove(IGeometryEventHandler handler)
       {
          EventHandler<Map.GeometryEventArgs> handler2;
          // An unknown or already removed handler is ignored. Otherwise the entry is dropped and
          // the same delegate instance that was attached is detached from the view.
          if(ThemeChanged_handlers.TryGetValue(handler, out handler2))
          {
             ThemeChanged_handlers.Remove(handler);
             _view.ThemeChanged -= handler2;
          }
       }
       public virtual void DataChangedEventAdd(IGeometryEventHandler handler)
       {
          EventHandler<Map.GeometryEventArgs> handler2 = new IGeometryEventHandlerContractToViewHostAdapter(handler).Handler;
          _view.DataChanged += handler2;
          DataChanged_handlers[handler] = handler2;
       }
       public virtual void DataChangedEventRemove(IGeometryEventHandler handler)
       {
          EventHandler<Map.GeometryEventArgs> handler2;
          if(DataChanged_handlers.TryGetValue(handler, out handler2))
          {
             DataChanged_handlers.Remove(handler);
             _view.DataChanged -= handler2;
          }
       }
       
       public virtual void ClearTheme()
       {
          _view.ClearTheme();
       }
       public virtual void UpdateData()
       {
          _view.UpdateData();
       }
       public virtual string GetGML(Map.Contracts.GMLversion version, double tolerance)
       {
          // The GML version enum is converted to the view's type, while tolerance passes through
          // unchanged.
          var returnValue = _view.GetGML(GMLversionHostAdapter.ContractToViewAdapter(version), tolerance);
          return returnValue;
       }
       public virtual IDataItemContract GetData()
       {
          var returnValue = _view.GetData();
          return (IDataItemHostAdapter.ViewToContractAdapter(returnValue));
       }
       #region source
      /// <summary>
      /// Lets adapter code holding this contract recover the original view instead of wrapping it
      /// again.
      /// </summary>
      internal Map.ILine GetSourceView()
      {
          return _view;
      }
      #endregion
   }
}
