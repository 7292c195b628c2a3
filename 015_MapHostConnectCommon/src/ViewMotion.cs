using Bentley.Interop.MicroStationDGN;
using System;

namespace Map.Host.Connect.Common
{
	/// <summary>
	/// Registered with the application's view-motion events; raises ExtentChanged with the view
	/// after it has been panned or zoomed.
	/// </summary>
	public class ViewMotion : IViewMotionEvents
	{
		public event Action<View> ExtentChanged;

		public ViewMotion(Application app)
		{
		}

		public void AfterMotion(View view)
		{
			if (ExtentChanged != null)
			{
				ExtentChanged(view);
			}
		}
	}
}
