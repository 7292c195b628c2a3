// Stand-in for MicroStation (a CAD system, not rebuilt here): its docking window manager. A docked
// panel is the control shown in a window of its own; closing it asks the panel's listeners first.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Bentley.Windowing
{
	public enum DockLocation { None }

	public class ContentCloseEventArgs : EventArgs
	{
		public bool Cancel { get; set; }
	}

	public class WindowContent
	{
		internal WindowContent(Control content, string name, string title, DockLocation location)
		{
			Content = content;
			Name = name;
			Title = title;
			Location = location;
		}

		public Control Content { get; }
		public string Name { get; }
		public string Title { get; }
		public DockLocation Location { get; }
		public bool CanDockHorizontally { get; set; } = true;
		public bool IsClosed { get; private set; }
		public event EventHandler<ContentCloseEventArgs> ContentCloseQuery;

		public void Close()
		{
			if (IsClosed) return;
			var e = new ContentCloseEventArgs();
			ContentCloseQuery?.Invoke(this, e);
			if (e.Cancel) return;
			IsClosed = true;
			WindowManager.Panels.Remove(this);
			(Content as Form)?.Close();
		}
	}

	public class WindowManager
	{
		static readonly WindowManager forMicroStation = new WindowManager();
		/// <summary>The panels that are docked and not closed.</summary>
		public static readonly List<WindowContent> Panels = new List<WindowContent>();

		public static WindowManager GetForMicroStation() { return forMicroStation; }

		public WindowContent DockPanel(Control content, string name, string title, DockLocation location)
		{
			var panel = new WindowContent(content, name, title, location);
			Panels.Add(panel);
			if (content is Form form) form.Show();
			return panel;
		}
	}
}
