/*
 * Checks that DataContractJsonSerializer reads the address service's JSON replies into the AWS
 * models: street and address suggestions, an access address with its coordinate pair, and
 * municipalities.
 */
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using Map.AddIn.AWS.Models;
using Xunit;

namespace Map.Tests
{
	/// <summary>What the AWS add-in rests on that runs without its IAddIn class and WPF: the
	/// address service's replies read into its models.</summary>
	public class AwsTests
	{
		static T Read<T>(string json)
		{
			// Turns a JSON string into T by encoding it as UTF-8 and reading it with the
			// data-contract JSON serializer.
			return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(json)));
		}

		[Fact]
		public void SuggestionsLeadToTheAccessAddressPoint()
		{
			var streets = Read<rows>("[{\"tekst\":\"Havnegade\",\"vejnavn\":{\"navn\":\"Havnegade\"}}]");
			var addresses = Read<rows>("[{\"tekst\":\"Havnegade 4, 9940 Læsø\",\"adgangsadresse\":{\"id\":\"0a3f5098\",\"href\":\"h\"}}]");
			var point = Read<adgangsadresse>("{\"id\":\"0a3f5098\",\"adgangspunkt\":{\"koordinater\":[11.04,57.27],\"nøjagtighed\":\"A\"}}");
			var municipalities = Read<kommuner>("[{\"kode\":\"0825\",\"navn\":\"Læsø\"}]");

			// The street suggestion has no adgangsadresse member in its JSON, so that field stays
			// null.
			Assert.Null(Assert.Single(streets).adgangsadresse);
			Assert.Equal("0a3f5098", Assert.Single(addresses).adgangsadresse.id);
			Assert.Equal(new[] { 11.04, 57.27 }, point.adgangspunkt.koordinater);
			Assert.Equal(("0825", "Læsø"), (municipalities[0].kode, municipalities[0].navn));
		}
	}
}
