/*
 * Moves the active view to a point, a range or a geometry's box, and runs the commands that place
 * a point, line or polygon for a feature. The range overload removes the previous marker before
 * redrawing, and the point and box overloads reach the view through it. Placement starts a
 * primitive command that collects data points until reset. Finish then builds the geometry,
 * returns to the default command, adds the geometry to the active model and raises GeometryPlaced.
 */
using System;
using System.Collections.Generic;
using Bentley.Interop.MicroStationDGN;

namespace Map.Host.Connect.Common
{
    public partial class Host
    {
        private Guid marker = Guid.Empty;

        /// <summary>
        /// Centres the active view on the point showing extent in both directions. The marker is a
        /// transient cross at the point, removed at the next zoom.
        /// </summary>
        public void Zoom(IPoint point, double extent, bool showMarker)
        {
            // A square of side extent centred on point: point (100, 50) with extent 20 gives low
            // (90, 40) and high (110, 60).
            this.Zoom(new Point(point.X - extent / 2, point.Y - extent / 2), new Point(point.X + extent / 2, point.Y + extent / 2));
            if (showMarker)
            {
                // Each arm reaches s from the centre, so the cross spans a tenth of the extent: 2
                // for extent 20.
                double s = extent / 20;
                // One line string traces both diagonals: lower-left to upper-right, back to the
                // centre, then upper-left to lower-right.
                Point3d[] cross =
                {
                    app.Point3dFromXY(point.X - s, point.Y - s), app.Point3dFromXY(point.X + s, point.Y + s), app.Point3dFromXY(point.X, point.Y),
                    app.Point3dFromXY(point.X - s, point.Y + s), app.Point3dFromXY(point.X + s, point.Y - s),
                };
                // Stored only after the zoom above removed the previous marker, so the next range
                // zoom removes this one.
                marker = Guid.NewGuid();
                this.AddTransientGeometry(app.CreateLineElement1(null, ref cross), marker);
            }
        }

        /// <summary>
        /// The active view shows the range from low to high.
        /// </summary>
        public void Zoom(IPoint low, IPoint high)
        {
            this.RemoveTransientGeometry(marker);
            View view = this.ActiveView;
            if (view != null)
            {
                view.Origin = app.Point3dFromXY(low.X, low.Y);
                // Extents is the range's width and height, not its high corner.
                view.Extents = app.Point3dFromXY(high.X - low.X, high.Y - low.Y);
                view.Redraw();
            }
        }

        /// <summary>
        /// The active view shows the geometry's bounding box: its BoundingBox when set, otherwise
        /// the range of the element the active model saved for it.
        /// </summary>
        public void Zoom(IGeometry geometry)
        {
            if (geometry.BoundingBox != null)
            {
                this.Zoom(geometry.BoundingBox.Low, geometry.BoundingBox.High);
                return;
            }
            // Without a bounding box, the geometry's id is looked up among the element ids the
            // active model cached. With no model or no entry, the view stays as it is.
            Model model = this.ActiveModel as Model;
            long id;
            if (model != null && model.cacheGeometry.TryGetValue(geometry.ID, out id))
            {
                Range3d range = model.HostModel.GetElementByID(ref id).Range;
                this.Zoom(new Point(range.Low.X, range.Low.Y), new Point(range.High.X, range.High.Y));
            }
        }

        public void PlaceLine(IFeature feature)
        {
            app.CommandState.StartPrimitive(new PlaceGeometry(this, feature, GeometryType.Line), false);
        }

        public void PlacePolygon(IFeature feature)
        {
            app.CommandState.StartPrimitive(new PlaceGeometry(this, feature, GeometryType.Polygon), false);
        }

        public void PlacePoint(IFeature feature)
        {
            app.CommandState.StartPrimitive(new PlaceGeometry(this, feature, GeometryType.Point), false);
        }

        /// <summary>
        /// Takes data points until reset (a point takes one), then adds the geometry with the
        /// feature to the active model and raises GeometryPlaced.
        /// </summary>
        private class PlaceGeometry : IPrimitiveCommandEvents
        {
            private Host host;
            private IFeature feature;
            private GeometryType type;
            /// <summary>
            /// Data points in order of entry; Finish reads them.
            /// </summary>
            private List<IPoint> points = new List<IPoint>();

            public PlaceGeometry(Host host, IFeature feature, GeometryType type)
            {
                this.host = host;
                this.feature = feature;
                this.type = type;
            }

            public void Start()
            {
                host.App.ShowCommand("Place " + type);
                host.App.ShowPrompt("Enter data point");
            }

            public void DataPoint(ref Point3d point, View view)
            {
                points.Add(new Point(point.X, point.Y, point.Z));
                // A point finishes on its first data point; lines and polygons wait for reset.
                if (type == GeometryType.Point)
                {
                    this.Finish();
                }
            }

            public void Reset()
            {
                this.Finish();
            }

            private void Finish()
            {
                Geometry geometry = null;
                // Too few points, such as a one-point line, a two-point polygon or a reset before
                // any data point, leave geometry null, and nothing is added.
                if (type == GeometryType.Point && points.Count == 1)
                {
                    geometry = (Point)points[0];
                }
                else if (type == GeometryType.Line && points.Count > 1)
                {
                    Line line = new Line(host);
                    foreach (IPoint p in points) line.Points.Add(p);
                    geometry = line;
                }
                else if (type == GeometryType.Polygon && points.Count > 2)
                {
                    // The ring is closed on its first point.
                    Shape shape = new Shape(host) { IsOuterBoundary = true };
                    foreach (IPoint p in points) shape.Points.Add(p);
                    // A copy of the first point closes the ring, so three data points make a ring
                    // of four.
                    shape.Points.Add(new Point(points[0].X, points[0].Y, points[0].Z));
                    geometry = new Polygon(host) { Shapes = { shape } };
                }
                // Placement ends here whether or not a geometry was built.
                host.App.CommandState.StartDefaultCommand();
                if (geometry != null)
                {
                    geometry.ID = Guid.NewGuid();
                    // The id and feature are set before AddGeometry, so the model and
                    // GeometryPlaced handlers see both.
                    geometry.GeometryFeature = feature;
                    host.ActiveModel.AddGeometry(geometry);
                    if (host.GeometryPlaced != null)
                    {
                        host.GeometryPlaced(host, new HGeometryEventArgs(geometry));
                    }
                }
            }

            public void Cleanup()
            {
            }

            public void Dynamics(ref Point3d point, View view, MsdDrawingMode drawMode)
            {
            }

            public void Keyin(string keyin)
            {
            }
        }
    }
}
