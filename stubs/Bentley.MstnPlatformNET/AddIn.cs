// Stand-in for MicroStation CONNECT (a CAD system, not rebuilt here): the base class of a managed
// add-in, the session with its active file and model, the application object it hands out and
// the dockable WPF window (compiled, not run here: no WPF under Mono). The example program
// (stubs/MicroStation) plays MicroStation's part: it creates the add-in, runs it and raises its
// events (Reload, Unload).
using System;
using Bentley.DgnPlatformNET;
using Com = Bentley.Interop.MicroStationDGN;

namespace Bentley.MstnPlatformNET
{
	[AttributeUsage(AttributeTargets.Class)]
	public class AddInAttribute : Attribute
	{
		public string MdlTaskID { get; set; }
	}

	public abstract class AddIn
	{
		protected AddIn(IntPtr mdlDesc) { }

		protected abstract int Run(string[] commandLine);

		public class ReloadEventArgs : EventArgs
		{
			public ReloadEventArgs(string[] commandLine) { CommandLine = commandLine; }
			public string[] CommandLine { get; }
		}

		public class UnloadedEventArgs : EventArgs { }

		public delegate void ReloadEventHandler(AddIn sender, ReloadEventArgs eventArgs);
		public delegate void UnloadedEventHandler(AddIn sender, UnloadedEventArgs eventArgs);

		public event ReloadEventHandler ReloadEvent;
		public event UnloadedEventHandler UnloadedEvent;

		internal void Reload(string[] commandLine) { ReloadEvent?.Invoke(this, new ReloadEventArgs(commandLine)); }
		internal void Unload() { UnloadedEvent?.Invoke(this, new UnloadedEventArgs()); }
	}

	/// <summary>The session of the application this process runs.</summary>
	public class Session
	{
		public static Session Instance { get; } = new Session();

		public DgnFile GetActiveDgnFile() { return new DgnFile(InteropServices.Utilities.ComApp.ActiveDesignFile); }

		public DgnModel GetActiveDgnModel()
		{
			return DgnModel.GetDgnModel((IntPtr)InteropServices.Utilities.ComApp.ActiveModelReference.MdlModelRefP());
		}
	}

	public static class Locks
	{
		/// <summary>Whether new annotations take the model's annotation scale; off here.</summary>
		public static bool AnnotationScaleLockEnabled { get; set; }
	}
}

namespace Bentley.MstnPlatformNET.InteropServices
{
	public static class Utilities
	{
		/// <summary>The application object of this session: the one created last, else a new one.</summary>
		public static Com.Application ComApp => Com.Application.Latest ?? new Com.Application();
	}
}

namespace Bentley.MstnPlatformNET.WPF
{
	/// <summary>A WPF window MicroStation docks; attached to the add-in that shows it.</summary>
	public class DockableWindow : System.Windows.Window
	{
		public void Attach(AddIn addIn, string id, System.Drawing.Size size)
		{
			Width = size.Width;
			Height = size.Height;
		}

		public void Detach()
		{
		}
	}
}
