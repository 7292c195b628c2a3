/*
 * Covers two parts of LodsEjerListe. The first is the SQL template dataset: a round trip through
 * XML, lookup by Id, removal, and the next Id handed out. The second is a WFS feature query
 * against a local HttpListener that answers one GetFeature request with a GML FeatureCollection of
 * two polygons. That test checks the query string the request carried, the shape and the holed
 * cell drawn on a level named after the feature type, and the removal of both elements.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Bentley.Interop.MicroStationDGN;
using Map.AddIn.LodsEjerListe.Models;
using Map.AddInSideAdapters;
using Map.HostSideAdapters;
using Xunit;
using V8iHost = Map.Host.Bentley.Common.Host;

namespace Map.Tests
{
	/// <summary>What the LodsEjerListe add-in rests on that runs without its IAddIn class and WPF.</summary>
	public class LodsEjerListeTests
	{
		[Fact]
		public void TemplatesAreSavedFoundByIdAndDeleted()
		{
			var file = Path.GetTempFileName();
			var templates = new DataSetTemplates();
			templates.Template.AddTemplateRow("Ejere", "select * from ESREjerView");
			templates.Template.AddTemplateRow("Ejendomme", "select SFE_EJENDOMSNR from Ejendom");
			templates.WriteXml(file);

			var read = new DataSetTemplates();
			read.ReadXml(file);
			// Ids are given in the order the rows were added, 1 and then 2, so Id 2 is the
			// "Ejendomme" template.
			var second = read.Template.FindById(2);
			Assert.Equal(("Ejendomme", "select SFE_EJENDOMSNR from Ejendom"), (second.Name, second.SQL));
			read.Template.RemoveTemplateRow(read.Template.FindById(1));
			read.WriteXml(file);

			var after = new DataSetTemplates();
			after.ReadXml(file);
			File.Delete(file);
			Assert.Null(after.Template.FindById(1));
			// After Id 1 is removed and the file is read again, the next row gets 3 and not 1: the
			// numbering continues past the highest Id that was read back (2).
			Assert.Equal(3, after.Template.AddTemplateRow("Ny", "select 1").Id);
		}

		[Fact]
		public void QueryHitsAreFetchedFromTheWfsAndRemovedAgain()
		{
			// Binding to port 0 lets the system choose a free port. The probe then stops, so that
			// HttpListener can take the same port.
			var port = FreePort();
			var listener = new HttpListener();
			listener.Prefixes.Add("http://localhost:" + port + "/wfs/");
			listener.Start();
			string asked = null;
			var serve = Task.Run(() =>
			{
				var context = listener.GetContext();
				asked = context.Request.Url.Query;
				// The first member is a GML 3 posList polygon with no hole. The second uses GML 2
				// outerBoundaryIs and innerBoundaryIs with one inner ring, so both coordinate
				// forms are read.
				var body = Encoding.UTF8.GetBytes(
					"<wfs:FeatureCollection xmlns:wfs='http://www.opengis.net/wfs' xmlns:gml='http://www.opengis.net/gml'>" +
					"<gml:featureMember><Ejendom><gml:Polygon><gml:exterior><gml:LinearRing><gml:posList>0 0 10 0 10 10 0 0</gml:posList></gml:LinearRing></gml:exterior></gml:Polygon></Ejendom></gml:featureMember>" +
					"<gml:featureMember><Ejendom><gml:Polygon><gml:outerBoundaryIs><gml:LinearRing><gml:coordinates>20,0 30,0 30,10 20,0</gml:coordinates></gml:LinearRing></gml:outerBoundaryIs>" +
					"<gml:innerBoundaryIs><gml:LinearRing><gml:coordinates>26,1 28,1 28,3 26,1</gml:coordinates></gml:LinearRing></gml:innerBoundaryIs></gml:Polygon></Ejendom></gml:featureMember>" +
					"</wfs:FeatureCollection>");
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			});
			var app = new Application();
			// This is the same chain as PipelineTests.AddInSide: host view, then host-side
			// adapter, then contract, then add-in-side adapter.
			IHost addInHost = new IHostContractToViewAddInAdapter(new IHostViewToContractHostAdapter(new V8iHost(app)));
			var wfs = new WfsFeature(addInHost, "http://localhost:" + port + "/wfs/", "kms:SamletFastEjendom")
			{
				Filter = "<Filter><PropertyIsEqualTo><Literal>42</Literal></PropertyIsEqualTo></Filter>",
				UseFilter = true,
				SeparateFilter = true,
			};

			wfs.GetFeature();
			// Waiting for the server task ensures that asked has been set before it is checked;
			// the task answers exactly one request.
			serve.Wait();
			listener.Stop();

			// Both the type name and the filter travel URL-encoded in the query string.
			Assert.Contains("typeName=kms%3ASamletFastEjendom", asked);
			Assert.Contains("FILTER=%3CFilter%3E", asked);
			var shown = app.ActiveModelReference.Scan(null).BuildArrayFromContents();
			Assert.Equal(2, shown.Length);
			Assert.Equal("kms:SamletFastEjendom", Assert.IsType<ShapeElement>(shown[0]).Level.Name);
			// The polygon with an inner ring becomes a cell, and its last sub-shape is marked as a
			// hole.
			Assert.True(Assert.IsType<CellElement>(shown[1]).GetSubElements().BuildArrayFromContents().Cast<ShapeElement>().Last().IsHole);

			wfs.DeleteElements();
			Assert.Empty(app.ActiveModelReference.Scan(null).BuildArrayFromContents());
		}

		static int FreePort()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}
	}
}
