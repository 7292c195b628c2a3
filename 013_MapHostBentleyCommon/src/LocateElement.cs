/*
 * Runs a MicroStation locate command and raises ElementLocated when the user accepts an element
 * that carries user attribute data under a fixed id. If that data is missing, the locate fails, or
 * the user resets, it starts a fresh LocateElement with the same filter and subscribes to it. An
 * element accepted later is then passed back through this instance's ElementLocated. Start must
 * run first to set the criteria and prompts.
 */
using System;
using Bentley.Interop.MicroStationDGN;

namespace Map.Host.Bentley.Common
{
    public class LocateElement : ILocateCommandEvents 
    {
        /// <summary>
        /// Id whose attribute data must exist on an element for Accept to report it.
        /// </summary>
        private const int UserAttributeId = 22352;
        private global::Bentley.Interop.MicroStationDGN.Application _App;
        /// <summary>
        /// Takes no part in choosing elements; it is only copied into the event arguments and into
        /// each restarted locate.
        /// </summary>
        private DataItemType filter;

        public LocateElement(global::Bentley.Interop.MicroStationDGN.Application app, DataItemType filter)
        {
            _App = app;
            this.filter = filter;
        }


        public delegate void ElementLocatedEventHandler(object sender, ElementLocatedEventArgs e);

        public event ElementLocatedEventHandler ElementLocated;

        protected virtual void OnElementLocated(ElementLocatedEventArgs e)
        {
            // With no subscribers the located element is dropped silently.
            if (ElementLocated != null)
                ElementLocated(this, e);
        }

        public class ElementLocatedEventArgs : EventArgs
        {
            public Element Data { get; set; }
            public DataItemType Filter { get; set; }

            public ElementLocatedEventArgs(Element element, DataItemType filter)
            {
                this.Data = element;
                this.Filter = filter;
            }
        }

        #region ILocateCommandEvents Members

        public void Accept(Element element, ref Point3d Point, View View)
        {
            // An empty array means the element is rejected and a new locate begins instead of
            // raising the event.
            DataBlock[] userData=element.GetUserAttributeData(UserAttributeId);
            if (userData.Length > 0)
            {
                ElementLocatedEventArgs args = new ElementLocatedEventArgs(element, filter);
                OnElementLocated(args);
            }
            else
            {
                _App.ShowPrompt("The element has no userdata");
                // Each retry adds a new instance that passes its result back to this one, so after
                // three rejections an accepted element travels back through four instances before
                // reaching the first subscriber.
                LocateElement locateElement = new LocateElement(_App, this.filter);
                locateElement.ElementLocated += new LocateElement.ElementLocatedEventHandler(locateElement_ElementLocated);
                
                _App.CommandState.StartLocate(locateElement);

            }
        }

        void locateElement_ElementLocated(object sender, LocateElement.ElementLocatedEventArgs e)
        {
            ElementLocatedEventArgs args = new ElementLocatedEventArgs(e.Data, filter);
            OnElementLocated(args);
        }

        public void Cleanup()
        {
            
        }

        public void Dynamics(ref Point3d Point, View View, MsdDrawingMode DrawMode)
        {
        }

        public void LocateFailed()
        { 
            LocateElement locateElement = new LocateElement(_App, this.filter);
            locateElement.ElementLocated += new LocateElement.ElementLocatedEventHandler(locateElement_ElementLocated);
            _App.CommandState.StartLocate(locateElement);
        }

        /// <summary>
        /// Accepted is left as it came in, so this callback only prompts and never rejects an
        /// element.
        /// </summary>
        public void LocateFilter(Element Element, ref Point3d Point, ref bool Accepted)
        {
            _App.ShowPrompt("Accept/Reset?");
        }

        public void LocateReset()
        {
            LocateElement locateElement = new LocateElement(_App, this.filter);
            locateElement.ElementLocated += new LocateElement.ElementLocatedEventHandler(locateElement_ElementLocated);
            _App.CommandState.StartLocate(locateElement);
        }

        public void Start()
        {
            
            // The criteria are created and applied before the prompts, so they take effect from
            // the first pick.
            LocateCriteria criteria = _App.CommandState.CreateLocateCriteria(false);
            
            _App.CommandState.SetLocateCriteria(criteria);
            _App.ShowCommand("Geodesk.example");
            _App.ShowPrompt("Select element");
        }

        #endregion
    }
}
