/*
 * Runs an interactive MicroStation locate command that reports a picked element only when it
 * carries user attribute data under a fixed id. The host calls Start, then LocateFilter for
 * candidates, then Accept, LocateFailed or LocateReset. When the pick lacks that data, the locate
 * fails or the user resets, a fresh instance is started with its event wired back, so its result
 * is re-raised to this instance's subscribers with this instance's filter attached.
 */
using Bentley.Interop.MicroStationDGN;
using System;

namespace Map.Host.Connect.Common
{
	public class LocateElement : ILocateCommandEvents
	{
		private const int UserAttributeId = 22352;
		private Application _App;
		private DataItemType filter;
		public event ElementLocatedEventHandler ElementLocated;

		public LocateElement(Application app, DataItemType filter)
		{
			this._App = app;
			this.filter = filter;
		}
		protected virtual void OnElementLocated(ElementLocatedEventArgs e)
		{
			if (ElementLocated != null) ElementLocated(this, e);
		}

		public void Accept(Element element, ref Point3d Point, View View)
		{
			// Any non-empty attribute data array counts as a match, whatever its content.
			if (element.GetUserAttributeData(UserAttributeId).Length != 0)
			{
				var args = new ElementLocatedEventArgs(element, this.filter);
				OnElementLocated(args);
			}
			else
			{
				_App.ShowPrompt("The element has no userdata");
				// The new instance takes over the locate session; its events pass through
				// locateElement_ElementLocated, so subscribers of this instance still receive the
				// result.
				LocateElement element1 = new LocateElement(_App, this.filter);
				element1.ElementLocated += new ElementLocatedEventHandler(locateElement_ElementLocated);
				_App.CommandState.StartLocate(element1);
			}
		}

		private void locateElement_ElementLocated(object sender, LocateElement.ElementLocatedEventArgs e)
		{
			var args = new ElementLocatedEventArgs(e.Data, this.filter);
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
			LocateElement element = new LocateElement(_App, this.filter);
			element.ElementLocated += new ElementLocatedEventHandler(locateElement_ElementLocated);
			_App.CommandState.StartLocate(element);
		}

		/// <summary>
		/// Accepted is left as the host passed it, so this filter only prompts and rejects nothing.
		/// </summary>
		public void LocateFilter(Element Element, ref Point3d Point, ref bool Accepted)
		{
			_App.ShowPrompt("Accept/Reset?");
		}

		public void LocateReset()
		{
			LocateElement element = new LocateElement(_App, this.filter);
			element.ElementLocated += new ElementLocatedEventHandler(locateElement_ElementLocated);
			_App.CommandState.StartLocate(element);
		}

		public void Start()
		{
			LocateCriteria criteria = _App.CommandState.CreateLocateCriteria(false);
			_App.CommandState.SetLocateCriteria(criteria);
			_App.ShowCommand("Toolsmith.example");
			_App.ShowPrompt("Select element");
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

		public delegate void ElementLocatedEventHandler(object sender, ElementLocatedEventArgs e);
	}
}
