/*
 * Part of Model that draws multi-part geometries as host elements, removes geometries from the
 * model and highlights them. AddMultiLine and AddMultiPolygon split a geometry into its parts,
 * copy the parent's Data onto each part, and pass each part to AddLine or AddPolygon and then to
 * SaveElement. RemoveGeometry and Highlight find a part's element through cacheGeometry, which
 * maps a geometry ID to the ID of its host element. Failures in the add and remove methods are
 * logged through parentHost.WriteMessage, and the add methods also raise Error.
 */
namespace Map.Host.Connect.Common
{
   using System;
   using Bentley = global::Bentley;

   public partial class Model
   {

      public void AddMultiLine(IGeometry geometry, Feature f)
      {
         try
         {
            // The as cast gives null for a geometry that is not an IMultiLine, so reading Lines
            // then throws and the catch below reports it.
            var ml = geometry as IMultiLine;
            foreach (ILine line in ml.Lines)
            {
               // Each part carries the multi-line's Data before its element is created and saved.
               line.Data = geometry.Data;
               Bentley.Interop.MicroStationDGN.Element e = AddLine(line, f);
               SaveElement(line, e, f);
            }
         }
         catch (Exception ex)
         {
            // An exception ends the loop, so parts that were already added stay in the model.
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
            if (Error != null)
            {
               Error(this, new HModelErrorEventArgs(geometry, ex.Message, MessagePriority.Low));
            }
         }
      }


      /// <summary>
      /// Creates an Microstation element from a geometry multipolygon
      /// </summary>
      /// <param name="geometry"></param>
      /// <param name="feature"></param>
      public virtual void AddMultiPolygon(IGeometry geometry, Feature feature)
      {
         try
         {
            // With no feature, nothing is added and no error is raised.
            if (feature != null)
            {
               var mp = geometry as IMultiPolygon;

               foreach (IPolygon polygon in mp.Polygons)
               {
                  polygon.Data = geometry.Data;
                  Bentley.Interop.MicroStationDGN.Element e = AddPolygon(polygon, feature);

                  SaveElement(polygon, e, feature);
               }

            }
         }
         catch (Exception ex)
         {
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
            if (Error != null)
            {
               Error(this, new HModelErrorEventArgs(geometry, ex.Message, MessagePriority.Low));
            }
         }
      }


      /// <summary>
      /// Finds and removes a specific geometry in the model based on the unique Guid
      /// </summary>
      /// <param name="geometry"></param>
      public virtual void RemoveGeometry(IGeometry geometry)
      {
         try
         {
            if (geometry.IsTransient)
            {
               // Transient geometry is removed by the host by ID and never looked up in the
               // element caches.
               parentHost.RemoveTransientGeometry(geometry.ID);
            }
            else if (geometry.Type == GeometryType.MultiLine)
            {
               foreach (ILine line in (geometry as IMultiLine).Lines)
               {
                  // Each part is removed under its own ID; the multi-line's own ID is not looked
                  // up in the cache.
                  this.RemoveGeometry(line);
               }
            }
            else if (geometry.Type == GeometryType.MultiPolygon)
            {
               foreach (IPolygon polygon in (geometry as IMultiPolygon).Polygons)
               {
                  this.RemoveGeometry(polygon);
               }
            }
            else
            {
               // Child geometries are removed before the geometry itself.
               foreach (IGeometry geom in geometry.Geometries)
               {
                  this.RemoveGeometry(geom);
               }

               // A point with no GeometryFeature is skipped; every other geometry that has a cache
               // entry is removed.
               if (geometry.GeometryFeature != null || geometry.Type != GeometryType.Point)
               {
                  if (this.cacheGeometry.ContainsKey(geometry.ID))
                  {
                     Bentley.Interop.MicroStationDGN.ModelReference model = this.HostModel;

                     Bentley.Interop.MicroStationDGN.Element element;

                     long id = this.cacheGeometry[geometry.ID];

                     element = model.GetElementByID(ref id);

                     // Both maps are cleared before the element leaves the model: cacheGeometry by
                     // geometry ID, and cacheElement by element ID.
                     this.cacheGeometry.Remove(geometry.ID);
                     this.cacheElement.Remove(element.ID);

                     HostModel.RemoveElement(element);

                     // GeometryRemoved is raised only when a cached element was actually removed.
                     if (this.GeometryRemoved != null)
                     {
                        this.GeometryRemoved(this, new HGeometryEventArgs(geometry));
                     }
                  }
               }
            }
         }
         catch (Exception ex)
         {
            // Unlike the add methods, a failure here is only logged and Error is not raised.
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
         }
      }


      /// <summary>
      /// Highlights the element corresponding to the geometry
      /// </summary>
      /// <param name="geometry"></param>
      public void Highlight(IGeometry geometry)
      {
         // Old highlights are cleared first, and each element highlighted below is then recorded
         // in lastHighLight.
         ClearHighLight();

         Bentley.Interop.MicroStationDGN.Element element;

         if (geometry.Type == GeometryType.MultiPolygon)
         {
            foreach (IPolygon polygon in (geometry as IMultiPolygon).Polygons)
            {
               // The indexer throws KeyNotFoundException for a part that has no cached element,
               // and nothing in this method catches it.
               long id = this.cacheGeometry[polygon.ID];
               element = this.HostModel.GetElementByID(ref id);
               element.IsHighlighted = true;
               lastHighLight.Add(element);
            }
         }
         else if (geometry.Type == GeometryType.MultiLine)
         {
            foreach (ILine line in (geometry as IMultiLine).Lines)
            {
               long id = this.cacheGeometry[line.ID];
               Bentley.Interop.MicroStationDGN.Element element2 = this.HostModel.GetElementByID(ref id);
               element2.IsHighlighted = true;
               lastHighLight.Add(element2);
            }
         }
         else
         {
            long id = this.cacheGeometry[geometry.ID];
            Bentley.Interop.MicroStationDGN.Element element2 = HostModel.GetElementByID(ref id);
            element2.IsHighlighted = true;
            lastHighLight.Add(element2);

         }
      }
   }
}
