namespace Map.Host.Connect.Common
{
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using NetTopologySuite.Operation.Union;
   using BufferEndCapStyle = NetTopologySuite.Operation.Buffer.EndCapStyle;
   using Element = global::Bentley.Interop.MicroStationDGN.Element;
   using Level = global::Bentley.Interop.MicroStationDGN.Level;

   public partial class Model
   {
      /// <summary>
      /// Adds the element made for a geometry to the model, records the pair in cacheGeometry and
      /// cacheElement, writes the geometry's data and annotations, and raises GeometryAdded. A null
      /// element (a geometry without a feature) is not saved.
      /// </summary>
      public void SaveElement(IGeometry geometry, Element element, Feature feature)
      {
         if (element == null)
         {
            return;
         }
         // AddPoint adds a cell that uses annotation scale itself.
         if (element.ModelReference == null)
         {
            this.HostModel.AddElement(element);
         }
         this.cacheGeometry[geometry.ID] = element.ID;
         this.cacheElement[element.ID] = geometry.ID;
         this.SetData(element, geometry, feature);
         this.CreateAnnotations(geometry, element);
         this.OnGeometryAdded(new HGeometryEventArgs(geometry));
      }

      /// <summary>
      /// Buffers each selected geometry (single) or, together, the geometries in the fence, and
      /// places the buffers on the active level.
      /// </summary>
      public void CreateBuffer(double distance, EndCapStyle endCapStyle, bool single)
      {
         try
         {
            this.Buffer(distance, endCapStyle, single, this.App.ActiveSettings.Level);
         }
         catch (Exception ex)
         {
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
         }
      }

      /// <summary>
      /// Places the buffers as CreateBuffer does, on resultLevel, and then selects the elements on
      /// selectLevel that stand in the geometry operation to a buffer.
      /// </summary>
      public void CreateBufferAndSelect(double distance, EndCapStyle endCapStyle, bool single, string selectLevel, string resultLevel, GeometryOperation geometryOperation)
      {
         try
         {
            var buffers = this.Buffer(distance, endCapStyle, single, this.parentHost.GetLevel(resultLevel));
            UnselectAllGeometries();
            foreach (var buffer in buffers)
            {
               this.SelectByElement(selectLevel, geometryOperation, buffer);
            }
         }
         catch (Exception ex)
         {
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
         }
      }

      private List<NetTopologySuite.Geometries.Polygon> Buffer(double distance, EndCapStyle endCapStyle, bool single, Level level)
      {
         var style = (BufferEndCapStyle)Enum.Parse(typeof(BufferEndCapStyle), endCapStyle.ToString());
         var fence = this.App.ActiveDesignFile.Fence;
         Element[] sources = single ? this.HostModel.GetSelectedElements().BuildArrayFromContents()
            : fence.IsDefined ? fence.GetContents(false, false).BuildArrayFromContents() : new Element[0];

         var buffers = new List<NetTopologySuite.Geometries.Geometry>();
         foreach (var element in sources)
         {
            NetTopologySuite.Geometries.Geometry geometry = null;
            if (element.IsLineElement())
            {
               geometry = LineStringFromLineElement(element);
            }
            else if (element.IsShapeElement())
            {
               geometry = PolygonFromShapeElement(element);
            }
            else if (element.IsComplexShapeElement())
            {
               geometry = PolygonFromComplexShapeElement(element);
            }
            else if (element.IsCellElement())
            {
               geometry = PolygonFromCellElement(element);
            }
            if (geometry != null)
            {
               buffers.Add(geometry.Buffer(distance, style));
            }
         }
         if (!single && buffers.Count > 0)
         {
            var union = UnaryUnionOp.Union(buffers);
            buffers = Enumerable.Range(0, union.NumGeometries).Select(union.GetGeometryN).ToList();
         }

         var polygons = buffers.OfType<NetTopologySuite.Geometries.Polygon>().ToList();
         foreach (var polygon in polygons)
         {
            var element = NewPolygon(polygon, level);
            if (element != null)
            {
               this.HostModel.AddElement(element);
            }
         }
         return polygons;
      }
   }
}
