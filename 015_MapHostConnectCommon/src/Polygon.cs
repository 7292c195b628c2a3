/*
 * A polygon geometry made of shapes, one of which can be the outer boundary. Setting ThemeFeature
 * recolors the outer boundary's host shape element, taking stroke and fill colors from the theme
 * feature when one is set and from the geometry feature otherwise. It then writes the element back
 * to the model.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Map.Host.Connect.Common
{
    public class Polygon : Geometry, IPolygon
    {
        IList<IShape> shapes = new List<IShape>();

        public Polygon(Host host)
            : base(host)
        {

        }


        #region IPolygon Members
        public System.Collections.Generic.IList<IShape> Shapes
        {
            get { return shapes; }
            // The setter replaces the whole list, so references to the old list no longer see
            // changes.
            set { shapes = value; }
        }
        #endregion

        public override GeometryType Type
        {
            get
            {
                return GeometryType.Polygon;
            }
        }

        #region IPolygon Members

        public double Area
        {
            get;
            set;
        }

        #endregion

        #region IGeometry Members

        public void ClearTheme()
        {
            this.ThemeFeature = null;
        }

        public IFeature ThemeFeature
        {
            get
            {
                // Returns the inherited temaFeature field, which the base setter below is given
                // the new value through.
                return temaFeature;
            }
            set
            {
                base.ThemeFeature = value;
                //update spec of outer- polygon
                Shape osh=null;
                // Only the first outer boundary is used, and each entry is cast to Shape.
                foreach (Shape sh in shapes)
                {
                    if (sh.IsOuterBoundary)
                    {
                        osh = sh;
                        break;
                    }
                }
                // A polygon with no outer boundary keeps its colors, and UseTheme is not changed.
                if (osh != null)
                {
                    global::Bentley.Interop.MicroStationDGN.ShapeElement sh = osh.HostElement.AsShapeElement();
                    if (temaFeature == null)
                    {
                        this.UseTheme = false;
                        sh.Color = host.GetColorFromString(this.geometryFeature.StrokeColor);
                        sh.FillColor = host.GetColorFromString(this.geometryFeature.FillColor);
                    }
                    else
                    {
                        this.UseTheme = true;
                        sh.Color = host.GetColorFromString(this.temaFeature.StrokeColor);
                        sh.FillColor = host.GetColorFromString(this.temaFeature.FillColor);
                    }
                    // Without Rewrite, the new colors would stay on the in-memory element only.
                    sh.Rewrite();
                }
            }
        }

        #endregion
    }
}
