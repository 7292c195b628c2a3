/*
 * Bridges the add-in contract's events to ordinary .NET events on the host-side model adapter. For
 * each event, one contract-facing handler object forwards calls by reflection to a matching Fire_
 * method. That method raises a private event whose subscribers are the host's handlers. The public
 * event accessors register the contract-facing handler with the contract only while at least one
 * host handler is attached, so the contract sees one subscription per event no matter how many
 * host handlers there are. The handler objects are built in the constructor from the MethodInfo
 * values resolved once by the static constructor.
 */
using System;
using System.AddIn.Pipeline;
using Map.Contracts;
namespace Map.HostSideAdapters
{
 partial class IModelContractToViewHostAdapter
 {
     private static System.Reflection.MethodInfo s_UseAnnotationScaleChangedEventAddFire;
     private static System.Reflection.MethodInfo s_CoordinateSystemChangedEventAddFire;
     private static System.Reflection.MethodInfo s_GeometryAddedEventAddFire;
     private static System.Reflection.MethodInfo s_GeometryModifiedEventAddFire;
     private static System.Reflection.MethodInfo s_GeometryRemovedEventAddFire;
     private static System.Reflection.MethodInfo s_ErrorEventAddFire;
     private static System.Reflection.MethodInfo s_ScanStepEventAddFire;
     private static System.Reflection.MethodInfo s_ScaleEventAddFire;
    /// <summary>
    /// Runs once per type, before any instance constructor, so these fields are filled before the
    /// constructor passes them to the handler adapters. NonPublic | Instance matches the Fire_
    /// methods because they are internal instance methods, and reflection treats internal as
    /// non-public.
    /// </summary>
    static IModelContractToViewHostAdapter()
    {
       s_UseAnnotationScaleChangedEventAddFire = typeof(IModelContractToViewHostAdapter).GetMethod("Fire_UseAnnotationScaleChanged", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
       s_CoordinateSystemChangedEventAddFire = typeof(IModelContractToViewHostAdapter).GetMethod("Fire_CoordinateSystemChanged", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
       s_GeometryAddedEventAddFire = typeof(IModelContractToViewHostAdapter).GetMethod("Fire_GeometryAdded", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
       s_GeometryModifiedEventAddFire = typeof(IModelContractToViewHostAdapter).GetMethod("Fire_GeometryModified", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
       s_GeometryRemovedEventAddFire = typeof(IModelContractToViewHostAdapter).GetMethod("Fire_GeometryRemoved", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
       s_ErrorEventAddFire = typeof(IModelContractToViewHostAdapter).GetMethod("Fire_Error", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
       s_ScanStepEventAddFire = typeof(IModelContractToViewHostAdapter).GetMethod("Fire_ScanStep", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
       // The field and method names differ here: the ScaleChanged event's field is bound to
       // Fire_ScaleChanged.
       s_ScaleEventAddFire = typeof(IModelContractToViewHostAdapter).GetMethod("Fire_ScaleChanged", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
    }
    /// <summary>
    /// Contract-facing subscriber for UseAnnotationScaleChanged. The same instance is passed to
    /// both the add and remove calls on the contract so the contract can match them.
    /// </summary>
    private IModelEventHandlerViewToContractHostAdapter UseAnnotationScaleChanged_Handler;
    
    public event EventHandler<Map.ModelEventArgs> UseAnnotationScaleChanged {
    add
    {
       // The contract is subscribed only for the first host handler. For example, adding two host
       // handlers in turn causes one UseAnnotationScaleChangedEventAdd call, not two.
       if(_UseAnnotationScaleChanged == null)
       {
          _contract.UseAnnotationScaleChangedEventAdd(UseAnnotationScaleChanged_Handler);
       }
       _UseAnnotationScaleChanged += value;
    }
    remove{
       // Removing before the null check matters: the contract is unsubscribed only once the last
       // host handler is gone, so removing one of two handlers leaves the contract subscription in
       // place.
       _UseAnnotationScaleChanged -= value;
       if(_UseAnnotationScaleChanged == null)
       {
          _contract.UseAnnotationScaleChangedEventRemove(UseAnnotationScaleChanged_Handler);
       }
    }
    }
    private ICoordinateSystemChangedEventHandlerViewToContractHostAdapter CoordinateSystemChanged_Handler;
    
    public event EventHandler<Map.CoordinateSystemChangedEventArgs> CoordinateSystemChanged {
    add
    {
       // Same first-subscriber rule as UseAnnotationScaleChanged. Each event below follows this
       // pattern too.
       if(_CoordinateSystemChanged == null)
       {
          _contract.CoordinateSystemChangedEventAdd(CoordinateSystemChanged_Handler);
       }
       _CoordinateSystemChanged += value;
    }
    remove{
       _CoordinateSystemChanged -= value;
       if(_CoordinateSystemChanged == null)
       {
          _contract.CoordinateSystemChangedEventRemove(CoordinateSystemChanged_Handler);
       }
    }
    }
    private IGeometryEventHandlerViewToContractHostAdapter GeometryAdded_Handler;
    
    public event EventHandler<Map.GeometryEventArgs> GeometryAdded {
    add
    {
       if(_GeometryAdded == null)
       {
          _contract.GeometryAddedEventAdd(GeometryAdded_Handler);
       }
       _GeometryAdded += value;
    }
    remove{
       _GeometryAdded -= value;
       if(_GeometryAdded == null)
       {
          _contract.GeometryAddedEventRemove(GeometryAdded_Handler);
       }
    }
    }
    private IGeometryEventHandlerViewToContractHostAdapter GeometryModified_Handler;
    
    public event EventHandler<Map.GeometryEventArgs> GeometryModified {
    add
    {
       if(_GeometryModified == null)
       {
          _contract.GeometryModifiedEventAdd(GeometryModified_Handler);
       }
       _GeometryModified += value;
    }
    remove{
       _GeometryModified -= value;
       if(_GeometryModified == null)
       {
          _contract.GeometryModifiedEventRemove(GeometryModified_Handler);
       }
    }
    }
    private IGeometryEventHandlerViewToContractHostAdapter GeometryRemoved_Handler;
    
    public event EventHandler<Map.GeometryEventArgs> GeometryRemoved {
    add
    {
       if(_GeometryRemoved == null)
       {
          _contract.GeometryRemovedEventAdd(GeometryRemoved_Handler);
       }
       _GeometryRemoved += value;
    }
    remove{
       _GeometryRemoved -= value;
       if(_GeometryRemoved == null)
       {
          _contract.GeometryRemovedEventRemove(GeometryRemoved_Handler);
       }
    }
    }
    private IModelErrorEventHandlerViewToContractHostAdapter Error_Handler;
    
    public event EventHandler<Map.ModelErrorEventArgs> Error {
    add
    {
       if(_Error == null)
       {
          _contract.ErrorEventAdd(Error_Handler);
       }
       _Error += value;
    }
    remove{
       _Error -= value;
       if(_Error == null)
       {
          _contract.ErrorEventRemove(Error_Handler);
       }
    }
    }
    private IScanStepEventHandlerViewToContractHostAdapter ScanStep_Handler;
    
    public event EventHandler<Map.ScanStepEventArgs> ScanStep {
    add
    {
       if(_ScanStep == null)
       {
          _contract.ScanStepEventAdd(ScanStep_Handler);
       }
       _ScanStep += value;
    }
    remove{
       _ScanStep -= value;
       if(_ScanStep == null)
       {
          _contract.ScanStepEventRemove(ScanStep_Handler);
       }
    }
    }
    private IModelEventHandlerViewToContractHostAdapter ScaleChanged_Handler;
    
    public event EventHandler<Map.ModelEventArgs> ScaleChanged {
    add
    {
       if(_ScaleChanged == null)
       {
          // The contract's methods for this event are named ScaleEventAdd and ScaleEventRemove
          // rather than following the event's name.
          _contract.ScaleEventAdd(ScaleChanged_Handler);
       }
       _ScaleChanged += value;
    }
    remove{
       _ScaleChanged -= value;
       if(_ScaleChanged == null)
       {
          _contract.ScaleEventRemove(ScaleChanged_Handler);
       }
    }
    }
    
   /// <summary>
   /// Backing events holding the host's subscribers. Whether each is null is what the public
   /// accessors test to decide when to subscribe to or unsubscribe from the contract.
   /// </summary>
   private event EventHandler<Map.ModelEventArgs> _UseAnnotationScaleChanged;
   private event EventHandler<Map.CoordinateSystemChangedEventArgs> _CoordinateSystemChanged;
   private event EventHandler<Map.GeometryEventArgs> _GeometryAdded;
   private event EventHandler<Map.GeometryEventArgs> _GeometryModified;
   private event EventHandler<Map.GeometryEventArgs> _GeometryRemoved;
   private event EventHandler<Map.ModelErrorEventArgs> _Error;
   private event EventHandler<Map.ScanStepEventArgs> _ScanStep;
   private event EventHandler<Map.ModelEventArgs> _ScaleChanged;
   
   /// <summary>
   /// Called by reflection from the handler adapter when the contract raises the event. This
   /// adapter appears as the sender, and with no subscribers the call does nothing.
   /// </summary>
   internal virtual void Fire_UseAnnotationScaleChanged(Map.ModelEventArgs args)
   {
      if(_UseAnnotationScaleChanged != null)
         _UseAnnotationScaleChanged(this, args);
   }
   internal virtual void Fire_CoordinateSystemChanged(Map.CoordinateSystemChangedEventArgs args)
   {
      if(_CoordinateSystemChanged != null)
         _CoordinateSystemChanged(this, args);
   }
   internal virtual void Fire_GeometryAdded(Map.GeometryEventArgs args)
   {
      if(_GeometryAdded != null)
         _GeometryAdded(this, args);
   }
   internal virtual void Fire_GeometryModified(Map.GeometryEventArgs args)
   {
      if(_GeometryModified != null)
         _GeometryModified(this, args);
   }
   internal virtual void Fire_GeometryRemoved(Map.GeometryEventArgs args)
   {
      if(_GeometryRemoved != null)
         _GeometryRemoved(this, args);
   }
   /// <summary>
   /// The args arrive already converted to the view's ModelErrorEventArgs by the error handler
   /// adapter before this runs.
   /// </summary>
   internal virtual void Fire_Error(Map.ModelErrorEventArgs args)
   {
      if(_Error != null)
         _Error(this, args);
   }
   internal virtual void Fire_ScanStep(Map.ScanStepEventArgs args)
   {
      if(_ScanStep != null)
         _ScanStep(this, args);
   }
   /// <summary>
   /// Raises ScaleChanged and is the method resolved into s_ScaleEventAddFire.
   /// </summary>
   internal virtual void Fire_ScaleChanged(Map.ModelEventArgs args)
   {
      if(_ScaleChanged != null)
         _ScaleChanged(this, args);
   } 
}
}
