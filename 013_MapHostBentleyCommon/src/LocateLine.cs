/*
 * Locate command that accepts only line elements and raises LineLocated with the accepted element
 * as a LineElement. After a failed locate or a reset it starts a new LocateLine whose event is
 * forwarded to this instance, so the original subscribers keep receiving results across restarts.
 */
using Bentley.Interop.MicroStationDGN;
using System;

namespace Map.Host.Bentley.Common
{
	public class LocateLine : ILocateCommandEvents
	{
		private Application _App;
		public event LineLocatedEventHandler LineLocated;

		public LocateLine(Application app)
		{
			this._App = app;
		}
		protected virtual void OnLineLocated(LineLocatedEventArgs e)
		{
			if (LineLocated != null) LineLocated(this, e);
		}

		public void Accept(Element element, ref Point3d Point, View View)
		{
			var args = new LineLocatedEventArgs(element);
			OnLineLocated(args);
		}

		/// <summary>
		/// Receives the event of a restarted locate and raises it again from this instance.
		/// </summary>
		private void locateLine_LineLocated(object sender, LocateLine.LineLocatedEventArgs e)
		{
			var args = new LineLocatedEventArgs(e.Data);
			OnLineLocated(args);
		}

		public void Cleanup()
		{
		}

		public void Dynamics(ref Point3d Point, View View, MsdDrawingMode DrawMode)
		{
		}

		public void LocateFailed()
		{
			LocateLine locate = new LocateLine(_App);
			locate.LineLocated += new LineLocatedEventHandler(locateLine_LineLocated);
			_App.CommandState.StartLocate(locate);
		}

		/// <summary>
		/// Non-line elements are rejected, so only lines can be accepted.
		/// </summary>
		public void LocateFilter(Element Element, ref Point3d Point, ref bool Accepted)
		{
			Accepted = false;
			if (Element.IsLineElement())
			{
				Accepted = true;
				_App.ShowPrompt("Accept/Reset?");
			}

		}

		public void LocateReset()
		{
			LocateLine locate = new LocateLine(_App);
			locate.LineLocated += new LineLocatedEventHandler(locateLine_LineLocated);
			_App.CommandState.StartLocate(locate);
		}

		public void Start()
		{
			// Default locate criteria are built and applied before the command name and the prompt
			// are shown.
			LocateCriteria criteria = _App.CommandState.CreateLocateCriteria(false);
			_App.CommandState.SetLocateCriteria(criteria);
			_App.ShowCommand("Toolsmith.example");
			_App.ShowPrompt("Select line");
		}

		public class LineLocatedEventArgs : EventArgs
		{
			public LineElement Data { get; set; }

			public LineLocatedEventArgs(Element element)
			{
				this.Data = element.AsLineElement();
			}
		}

		public delegate void LineLocatedEventHandler(object sender, LineLocatedEventArgs e);
	}
}
