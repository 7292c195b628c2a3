// Stand-in for MicroStation (a CAD system, not rebuilt here): the base class of a managed add-in
// that MicroStation loads, the COM application it hands out, and the WinForms adapter for panels.
// The example program (stubs/MicroStation) plays MicroStation's part: it creates the add-in,
// runs it and raises its events (Reload, Unload).
using System;
using System.Windows.Forms;

namespace Bentley.MicroStation
{
	[AttributeUsage(AttributeTargets.Class)]
	public class AddInAttribute : Attribute
	{
		public string MdlTaskID { get; set; }
		public string KeyinTree { get; set; }
	}

	public abstract class AddIn
	{
		protected AddIn(IntPtr mdlDesc) { }

		protected abstract int Run(string[] commandLine);

		public class NewDesignFileEventArgs : EventArgs { }
		public class ModelChangedEventArgs : EventArgs { }
		public class ReloadEventArgs : EventArgs
		{
			public ReloadEventArgs(string[] commandLine) { CommandLine = commandLine; }
			public string[] CommandLine { get; }
		}
		public class UnloadedEventArgs : EventArgs { }

		public delegate void NewDesignFileEventHandler(AddIn sender, NewDesignFileEventArgs eventArgs);
		public delegate void ModelChangedEventHandler(AddIn sender, ModelChangedEventArgs eventArgs);
		public delegate void ReloadEventHandler(AddIn sender, ReloadEventArgs eventArgs);
		public delegate void UnloadedEventHandler(AddIn sender, UnloadedEventArgs eventArgs);

		public event NewDesignFileEventHandler NewDesignFileEvent;
		public event ModelChangedEventHandler ModelChangedEvent;
		public event ReloadEventHandler ReloadEvent;
		public event UnloadedEventHandler UnloadedEvent;

		internal void Reload(string[] commandLine) { ReloadEvent?.Invoke(this, new ReloadEventArgs(commandLine)); }
		internal void Unload() { UnloadedEvent?.Invoke(this, new UnloadedEventArgs()); }
	}
}

namespace Bentley.MicroStation.InteropServices
{
	public static class Utilities
	{
		/// <summary>The one application object of this MicroStation session.</summary>
		public static Bentley.Interop.MicroStationDGN.Application ComApp { get; } = new Bentley.Interop.MicroStationDGN.Application();
	}
}

namespace Bentley.MicroStation.WinForms
{
	/// <summary>A form that MicroStation owns as one of its own windows.</summary>
	public class Adapter : Form
	{
		public bool AutoOpen { get; set; }
		public bool NETDockable { get; set; }

		public void AttachAsTopLevelForm(AddIn addIn, bool fixedToolSettings)
		{
		}
	}
}
