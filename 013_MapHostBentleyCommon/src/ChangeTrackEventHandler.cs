using Bentley.Interop.MicroStationDGN;
using System;

namespace Map.Host.Bentley.Common
{
    /// <summary>
    /// Passes drawing change-tracking callbacks on to .NET events. Each call does nothing when no
    /// handler is attached.
    /// </summary>
    public class ChangeTrackEventHandler : IChangeTrackEvents
    {

        public event Action<ElementChangedEventArgs> ElementChangedEvent;
        public event Action<BeginUndoRedoEventArgs> BeginUndoRedoEvent;
        public event Action<bool> FinishUndoRedoEvent;
        public event Action MarkEvent;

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

        public class BeginUndoRedoEventArgs
        {
            public MsdChangeTrackAction Action
            {
                get;
                set;
            }
            public Element AfterUndoRedo
            {
                get;
                set;
            }
            public Element BeforeUndoRedo
            {
                get;
                set;
            }
            public bool IsUndo
            {
                get;
                set;
            }
        }

        public void BeginUndoRedo(Element AfterUndoRedo, Element BeforeUndoRedo, MsdChangeTrackAction Action, bool IsUndo)
        {
            if (BeginUndoRedoEvent != null)
            {
                BeginUndoRedoEvent(new BeginUndoRedoEventArgs { Action = Action, AfterUndoRedo = AfterUndoRedo, BeforeUndoRedo = BeforeUndoRedo, IsUndo = IsUndo });
            }
        }

        /// <summary>
        /// CantBeUndone is copied into the args by value. A handler that sets it there does not
        /// change the ref argument.
        /// </summary>
        public void ElementChanged(Element AfterChange, Element BeforeChange, MsdChangeTrackAction Action, ref bool CantBeUndone)
        {
            if (ElementChangedEvent != null)
            {
                // Handlers run synchronously on the thread that delivered the callback.
                ElementChangedEvent(new ElementChangedEventArgs { Action = Action, AfterChange = AfterChange, BeforeChange = BeforeChange, CantBeUndone = CantBeUndone });
            }
        }

        public void FinishUndoRedo(bool IsUndo)
        {
            if (FinishUndoRedoEvent != null)
            {
                // Raised when an undo or redo finishes; IsUndo tells which one it was.
                FinishUndoRedoEvent(IsUndo);
            }
        }

        public void Mark()
        {
            if (MarkEvent != null)
            {
                MarkEvent();
            }
        }
    }
}
