using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using ContamBase;
using ContamBase.IDF;
using ContamBase.nsControls;
using ContamBase.nsElements;
using Xunit;

namespace ContamTools.Tests
{
	public class ContamFilesTests
	{
		static string Temp(string name, string text = null) => ContamProjectTests.TempFile(name, text);

		[Fact]
		public void ReadWeatherFileReadsTheDaysAndTheRecords()
		{
			var weather = new Weather();
			Assert.False(weather.ReadWeatherFile(Temp("test.wth", @"WeatherFile ContamW 2.0
test weather
1/31 2/1 ! start and end dates
1/31 1 1 0 283.15
2/1 2 1 0 284.15
1/31 00:00:00 273.15 101325 2 90 0.002 0 0 260 0 0
1/31 12:00:00 283.15 101325 4 180 0.003 500 300 270 1 0
2/1 00:00:00 278.15 101000 3 270 0.0025 0 0 265 0 1
")));
			Assert.Equal("test weather", weather.Description);
			Assert.Equal(2, weather.DaysInFile);
			Assert.Equal(32, weather.DateRecords[1].DayOfYear);
			Assert.Equal(284.15f, weather.DateRecords[1].GroundTemperature);
			Assert.Equal(3, weather.WeatherRecords.Count);
			Assert.Equal(43200, weather.WeatherRecords[1].Time);
			Assert.Equal(180f, weather.WeatherRecords[1].WindDirection);
			Assert.Equal(1f, weather.WeatherRecords[2].SnowIndicator);
			Assert.True(new Weather().ReadWeatherFile(Temp("old.wth", "WeatherFile ContamW 1.0\n")));
		}

		[Fact]
		public void CtmFileSaveFillsEveryTimeOfEverySpecies()
		{
			var ctm = new clsCtmFile { description = "two species", startDate = 1, endDate = 1 };
			foreach (var (name, points) in new[] { ("CO2", new[] { (21600, 0f), (64800, 1.2f) }), ("N2", new[] { (43200, 5f) }) })
			{
				var s = new clsCtmFileSpecies(new Species { Name = name });
				foreach (var (time, conc) in points)
					s.datapoints.AddDataPoint(new clsCtmFileDataPoint { date = 1, time = time, conc = conc });
				ctm.species.Add(new ElementName(name), s);
			}
			string path = Temp("test.ctm");
			Assert.False(ctm.CtmFileSave(path));
			Assert.Equal(new[] { "SpeciesFile ContamW 2.0", "two species", "1/1 !start-of-file date", "1/1 !end-of-file date", "2 !number of species", "CO2", "N2",
				"!Date\tTime\tCO2\tN2\t", "1/1\t00:00:00\t0\t5\t", "1/1\t06:00:00\t0\t5\t", "1/1\t12:00:00\t0.6\t5\t", "1/1\t18:00:00\t1.2\t5\t", "1/1\t24:00:00\t1.2\t5\t" },
				File.ReadAllLines(path));
			Assert.True(ctm.CtmFileSave(Temp("test.txt")));
		}

		[Fact]
		public void ReadACHFileReadsTheRecords()
		{
			var ach = new ACHFileReader();
			Assert.False(ach.ReadACHFile(Temp("test.ach", "1/1 1/1 3600 1 0 250\ndate time path duct total\n1/1 00:00:00 0.5 0.1 0.6\n1/1 01:00:00 0.7 0.2 0.9\n")));
			Assert.Equal(3600, ach.TimeStep);
			Assert.Equal(250f, ach.Vcond);
			Assert.Equal(2, ach.ACHRecords.Count);
			Assert.Equal(3600, ach.ACHRecords[1].Time);
			Assert.Equal(0.9f, ach.ACHRecords[1].ACRtotal);

			bool failed = false;
			string said = ContamProjectTests.Messages(() => failed = new ACHFileReader().ReadACHFile(Temp("bw.ach", "1/1 1/1 3600 1 1 250\n")));
			Assert.True(failed);
			Assert.Contains("box whisker", said);
		}

		static bool CdvfRead(CDVFFile file) => (bool)typeof(CDVFFile).GetMethod("cdvf_read", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(file, null);

		[Fact]
		public void CdvfReadReadsTheNamesOfAValuesFile()
		{
			var cvf = new CDVFFile(CDVFFile.enumFileType.CVF) { FileName = Temp("test.cvf", "ContinuousValuesFile ContamW 2.1\nvalues for the test\n1/1 12/31\n2\noutdoor\nindoor\n") };
			Assert.False(CdvfRead(cvf));
			Assert.Equal("values for the test", cvf.desc);
			Assert.Equal(new[] { "outdoor", "indoor" }, cvf.Names);
			Assert.False(cvf.cdvn_test("indoor"));
			Assert.True(cvf.cdvn_test("attic"));

			var dvf = new CDVFFile(CDVFFile.enumFileType.DVF) { FileName = Temp("test.dvf", "ContinuousValuesFile ContamW 2.1\n") };
			bool failed = false;
			string said = ContamProjectTests.Messages(() => failed = CdvfRead(dvf));
			Assert.True(failed);
			Assert.Contains("Bad CDVF File", said);
			Assert.Equal("null", dvf.FileName);
		}

		static IDFReader Reader(string text) => new IDFReader(new StreamReader(new MemoryStream(Encoding.ASCII.GetBytes(text))));

		[Fact]
		public void IDFReaderReadsObjectsAgainstTheirDefinitions()
		{
			IList<IList<string>> idd = Reader("Version,\n  \\memo the version\n  A1 ; \\field Version Identifier\nZone,\n  A1 , \\field Name\n  N1 ; \\field North\n").ReadIDDFile();
			Assert.Equal(2, idd.Count);
			Assert.Equal(new[] { "Zone", "A1", "N1" }, idd[1]);

			IList<IDFObject> objects = Reader("! a comment\nVersion,8.9;\nZone,\n  Office,   !- Name\n  90;       !- North\n").ReadIDFFile(idd);
			Assert.Equal(2, objects.Count);
			Assert.Equal("Zone", objects[1].Name);
			Assert.Equal(new[] { "Office", "90" }, objects[1].Fields);
			Assert.Contains("Too many fields in Zone", Assert.ThrowsAny<System.Exception>(() => Reader("Zone, Lab, 0, 5;").ReadIDFFile(idd)).Message);
			Assert.Equal(3, Reader("Zone, Lab, 0, 5;").ReadIDFFile()[0].Fields.Count);
		}

		[Fact]
		public void ZipFileAddsTheFileWithItsContents()
		{
			string zip = Temp("test.zip"), file = Temp("notes.txt", "zipped text");
			File.Delete(zip);
			var zipper = new ContamBase.nsZip.ZipFile();
			zipper.CreateNewZipFile(zip);
			zipper.AddFileToZipFile(zip, file);
			using (var archive = new ZipArchive(File.OpenRead(zip)))
			{
				ZipArchiveEntry entry = Assert.Single(archive.Entries);
				Assert.Equal("notes.txt", entry.FullName);
				using (var reader = new StreamReader(entry.Open()))
					Assert.Equal("zipped text", reader.ReadToEnd());
			}
		}
	}
}
