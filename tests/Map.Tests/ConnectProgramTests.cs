using System;
using System.Linq;
using System.Reflection;
using Bentley.Interop.MicroStationDGN;
using Map.Host.Connect.Common.ViewModels;
using MicroStation;
using Xunit;

namespace Map.Tests
{
	/// <summary>The CONNECT program (014) as MicroStation starts it: the example loads it with a
	/// silent command line naming an add-in, then hands it key-ins. Without SILENT, Run would open
	/// its WPF panel, which cannot load here.</summary>
	public class ConnectProgramTests : IClassFixture<ConnectProgramTests.Started>
	{
		public class Started
		{
			public readonly Application App = new Application();
			public readonly Session Session = Session.Load(typeof(Map.Host.Connect.AddIn).Assembly.Location, "SILENT", "No", "Such");
			public AddInsViewModel Manager => (AddInsViewModel)typeof(Map.Host.Connect.AddIn).GetProperty("MyAddInsViewModel", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		}

		readonly Started started;
		public ConnectProgramTests(Started started) { this.started = started; }

		[Fact]
		public void ManagerListsThePipelinesAddInsByName()
		{
			Assert.Equal(new[] { "AWS", "Arealer", "Kote Transformation", "LodsEjerListe", "Map Manager", "Matrikel Søgning", "WFS Information" },
				started.Manager.Addins.Select(a => a.Name).OrderBy(n => n, StringComparer.Ordinal));
			Assert.All(started.Manager.Addins, a => Assert.False(a.Checked));
		}

		[Fact]
		public void SilentStartLoadsTheNamedAddIn()
		{
			Assert.Contains(started.App.MessageCenter.Messages, m => m.Text == "Cannot find No Such" && m.Priority == MsdMessageCenterPriority.Warning);
		}

		[Fact]
		public void RefreshKeyinReachesTheHost()
		{
			int refreshed = 0;
			started.Manager.host.Refreshed += (s, e) => refreshed++;

			started.Session.Keyin("ADDINS REFRESH");

			Assert.Equal(1, refreshed);
		}
	}
}
