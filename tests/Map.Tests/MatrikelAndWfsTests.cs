/*
 * Reads the cadastre service's JSON replies into the Matrikel Søgning models: municipalities,
 * ejerlav with its CRS, and parcels with their bbox. It also runs GetInformation.xslt over an
 * element's XML, which must produce an HTML heading and a table with one row per element.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Xsl;
using Map.AddIn.MatrikelSøgning;
using Xunit;

namespace Map.Tests
{
	/// <summary>What the Matrikel Søgning and WFS Information add-ins rest on that runs without
	/// their IAddIn classes and WPF.</summary>
	public class MatrikelAndWfsTests
	{
		static T Read<T>(string json)
		{
			return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(json)));
		}

		[Fact]
		public void CadastreRepliesAreReadIntoTheListsAndTheZoomBox()
		{
			// Members that the model does not declare, such as "extra", are skipped by the
			// serializer. The missing href in the second entry only leaves that field unset.
			var kommuner = Read<Kommuner>("[{\"href\":\"h\",\"kode\":\"0825\",\"navn\":\"Læsø\",\"extra\":1},{\"kode\":\"0101\",\"navn\":\"København\"}]");
			var ejerlav = Read<Ejerlav>("{\"type\":\"FeatureCollection\",\"crs\":{\"type\":\"name\",\"properties\":{\"name\":\"EPSG:25832\"}}," +
				"\"features\":[{\"type\":\"Feature\",\"properties\":{\"kode\":\"60851\",\"navn\":\"Byen\",\"kommune_kode\":\"0825\"},\"bbox\":[1,2,3,4]}]}");
			var matrikel = Read<Matrikel>("{\"type\":\"FeatureCollection\",\"features\":[{\"type\":\"Feature\"," +
				"\"properties\":{\"matnr\":\"12a\",\"ejerlav_kode\":\"60851\"},\"bbox\":[720000,6170000,720050,6170040]}]}");

			// Ordering by Navn puts København before Læsø.
			Assert.Equal(new[] { "København", "Læsø" }, kommuner.OrderBy(k => k.Navn).Select(k => k.Navn));
			Assert.Equal("0825", kommuner[0].Kode);
			Assert.Equal(("60851", "Byen", "EPSG:25832"), (ejerlav.Features[0].Properties.Kode, ejerlav.Features[0].Properties.Navn, ejerlav.Crs.Properties.Name));
			Assert.Equal("12a", matrikel.Features[0].Properties.Matrikelnr);
			Assert.Equal(new[] { 720000.0, 6170000, 720050, 6170040 }, matrikel.Features[0].Bbox);
		}

		[Fact]
		public void LocatedElementInformationIsShownAsATable()
		{
			var xslt = new XslCompiledTransform();
			// The stylesheet is loaded from the test assembly's folder, so GetInformation.xslt
			// must be copied into the test output.
			xslt.Load(Path.Combine(Path.GetDirectoryName(typeof(MatrikelAndWfsTests).Assembly.Location), "GetInformation.xslt"),
				new XsltSettings { EnableScript = true }, new XmlUrlResolver());
			var output = new MemoryStream();

			xslt.Transform(new System.Xml.XPath.XPathDocument(new StringReader(
				"<?xml version=\"1.0\" encoding=\"utf-8\"?><Bygning><Ejer>Ann</Ejer><Adresse><Vej>Havnegade</Vej><Nr>4</Nr></Adresse>" +
				"<Link>https://example.org/b/1</Link></Bygning>")), new XsltArgumentList(), output);

			// TrimStart removes a leading byte-order mark from the UTF-8 output, which
			// XElement.Parse would otherwise reject.
			var html = XElement.Parse(Encoding.UTF8.GetString(output.ToArray()).TrimStart('\uFEFF'));
			Assert.Equal("Bygning", html.Descendants("h3").Single().Value);
			// A leaf element gives a name=value row. The nested Adresse gives a row with its name
			// alone, followed by rows for its children.
			Assert.Equal(new[] { "Ejer=Ann", "Adresse", "Vej=Havnegade", "Nr=4", "Link=https://example.org/b/1" },
				html.Descendants("tr").Select(r => string.Join("=", r.Elements().Select(c => c.Value))));
			// The Link text also becomes the href of an anchor.
			Assert.Equal("https://example.org/b/1", html.Descendants("a").Single().Attribute("href").Value);
		}
	}
}
