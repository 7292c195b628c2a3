/*
 * Implements MicroStation's change-tracking callback interface. Each ElementChanged call is
 * repackaged as one ElementChangedEventArgs holding the action, the element before and after the
 * change, and the undo flag, and that object is passed to the ElementChangedEvent subscribers.
 */
using Bentley.Interop.MicroStationDGN;
using System;

namespace Map.Host.Bentley.Common
{
    public class ChangeTrackEventHandler : IChangeTrackEvents
    {

        public event Action<ElementChangedEventArgs> ElementChangedEvent;

        public class ElementChangedEventArgs
        {
            public MsdChangeTrackAction Action
            {
                get;
                set;
            }
            public Element AfterChange
            {
                get;
                set;
            }
            public Element BeforeChange
            {
                get;
                set;
            }
            public bool CantBeUndone
            {
                get;
                set;
            }
        }

        public void ElementChanged(Element AfterChange, Element BeforeChange, MsdChangeTrackAction Action, ref bool CantBeUndone)
        {
            // With no subscribers the callback does nothing; the check avoids invoking a null
            // delegate.
            if (ElementChangedEvent != null)
            {
                ElementChangedEvent(new ElementChangedEventArgs { Action = Action, AfterChange = AfterChange, BeforeChange = BeforeChange, CantBeUndone = CantBeUndone });
            }
        }
    }
}
