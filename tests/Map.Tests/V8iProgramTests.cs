/*
 * Checks the MicroStation host add-in after it is loaded once with a silent command line naming
 * "No Such" and then driven by key-ins. One Started fixture is shared by every test in the class.
 * The session, message center and add-in manager therefore carry state from test to test.
 */
using System;
using System.Linq;
using System.Reflection;
using Bentley.Interop.MicroStationDGN;
using Bentley.Windowing;
using Map.Host.Bentley.Common.ViewModels;
using Map.Host.MicroStation;
using MicroStation;
using Xunit;

namespace Map.Tests
{
	/// <summary>The V8i program (001) as MicroStation starts it: the example loads it with a silent
	/// command line naming an add-in, then hands it key-ins.</summary>
	public class V8iProgramTests : IClassFixture<V8iProgramTests.Started>
	{
		public class Started
		{
			public readonly Session Session = Session.Load(typeof(AddInMain).Assembly.Location, "SILENT", "No", "Such");
			public readonly Application App = global::Bentley.MicroStation.InteropServices.Utilities.ComApp;
			/// <summary>
			/// Read through reflection on each access, because the manager sits in a non-public
			/// static property of AddInMain.
			/// </summary>
			public AddInsViewModel Manager => (AddInsViewModel)typeof(AddInMain).GetProperty("MyAddInsViewModel", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		}

		readonly Started started;
		public V8iProgramTests(Started started) { this.started = started; }

		[Fact]
		public void ManagerListsThePipelinesAddInsByName()
		{
			// Ordinal order puts "AWS" before "Arealer", because 'W' sorts below 'r'.
			Assert.Equal(new[] { "AWS", "Arealer", "Kote Transformation", "LodsEjerListe", "Map Manager", "Matrikel Søgning", "WFS Information" },
				started.Manager.Addins.Select(a => a.Name).OrderBy(n => n, StringComparer.Ordinal));
			Assert.All(started.Manager.Addins, a => Assert.False(a.Checked));
		}

		[Fact]
		public void SilentStartShowsNoPanelAndLoadsTheNamedAddIn()
		{
			Assert.Empty(WindowManager.Panels);
			Assert.Contains(started.App.MessageCenter.Messages, m => m.Text == "Cannot find No Such" && m.Priority == MsdMessageCenterPriority.msdMessageCenterPriorityError);
		}

		[Fact]
		public void MdlLoadReloadsWithTheNewCommandLine()
		{
			// Messages pile up across tests that share the fixture, so only those after this count
			// are checked.
			int before = started.App.MessageCenter.Messages.Count;

			started.Session.Keyin("MDL LOAD Map.Host.MicroStation.dll SILENT No Such");

			Assert.Equal("Cannot find No Such", Assert.Single(started.App.MessageCenter.Messages.Skip(before)).Text);
		}

		[Fact]
		public void RefreshKeyinReachesTheHost()
		{
			int refreshed = 0;
			// The count expects exactly one Refreshed event from the key-in.
			started.Manager.host.Refreshed += (s, e) => refreshed++;

			started.Session.Keyin("ADDINS REFRESH");

			Assert.Equal(1, refreshed);
		}
	}
}
