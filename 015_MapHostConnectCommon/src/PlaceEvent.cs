/*
 * Places a cell interactively as a MicroStation primitive command. Start turns on dynamics, and
 * Dynamics then moves the cell to follow the cursor and redraws it. DataPoint stops dynamics, adds
 * the cell to the active model, returns to the default command and raises PlaceEvent with the
 * placed cell. Reset and Cleanup return to the default command without adding anything.
 */
using System;
using Bentley.Interop.MicroStationDGN;

namespace Map.Host.Connect.Common
{
    public class PlaceEventArgs:EventArgs
    {
        private CellElement ce;

        public PlaceEventArgs(CellElement ce)
        {
            this.ce = ce;
        }

        public CellElement Cell
        {
            get { return ce; }
        }

    }

    public class Place : IPrimitiveCommandEvents
    {
        public delegate void PlaceEventHandler(object sender, PlaceEventArgs e);

        public event PlaceEventHandler PlaceEvent;

        protected virtual void OnPlaceEvent(PlaceEventArgs e)
        {
            if (PlaceEvent != null)
            {
                PlaceEvent(this, e);
            }
        }


        private CellElement ce;
        private Host host;
        private Boolean annotationScale;


        public Place(CellElement ce, Host host)
        {
            this.ce = ce;
            this.host = host;
        }


        #region IPrimitiveCommandEvents Members

        void IPrimitiveCommandEvents.Cleanup()
        {
            host.App.CommandState.StartDefaultCommand();
        }

        void IPrimitiveCommandEvents.DataPoint(ref Point3d Point, View View)
        {
            host.App.CommandState.StopDynamics();
            // Move takes an offset, so the offset is the point minus the cell's current origin,
            // which leaves the origin on the point; with origin (10, 5) and point (12, 9), the
            // cell moves by (2, 4).
            Point3d pnt = host.App.Point3dFromXY(Point.X - ce.Origin.X, Point.Y - ce.Origin.Y);
            ce.Move(ref pnt);
            host.App.ActiveModelReference.AddElement(ce);
            host.App.CommandState.StartDefaultCommand();
            PlaceEventArgs args = new PlaceEventArgs(ce);
            OnPlaceEvent(args);

         }

        void IPrimitiveCommandEvents.Dynamics(ref Point3d Point, View View, MsdDrawingMode DrawMode)
        {
            host.App.CommandState.EnableAccuSnap();
            Point3d pnt=host.App.Point3dFromXY(Point.X - ce.Origin.X, Point.Y - ce.Origin.Y);
            ce.Move(ref pnt);
            ce.Redraw(DrawMode);
        }

        void IPrimitiveCommandEvents.Keyin(string Keyin)
        {
            
        }

        void IPrimitiveCommandEvents.Reset()
        {
            host.App.CommandState.StartDefaultCommand();
        }

        void IPrimitiveCommandEvents.Start()
        {
            host.App.CommandState.StartDynamics();
        }

        #endregion
    }
}
