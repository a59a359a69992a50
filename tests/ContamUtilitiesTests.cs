/*
 * Tests clsBribemexReader on in-memory text, and the ContamBase unit, concentration, date and time
 * converters, against values worked by hand. Each reader block reads one stream in order, so every
 * assertion depends on where the read before it left the reader.
 */
using System;
using System.IO;
using System.Text;
using ContamBase;
using ContamBase.nsDate;
using ContamBase.nsElements;
using ContamBase.nsTime;
using ContamBase.nsUnits;
using Xunit;

namespace ContamTools.Tests
{
	public class ContamUtilitiesTests
	{
		/// <summary>
		/// The text is encoded as ASCII into a MemoryStream. With star left true, the first test
		/// expects null once the "* end" line is reached; with false, a word starting with * is
		/// returned like any other word.
		/// </summary>
		static clsBribemexReader Reader(string text, bool star = true) => new clsBribemexReader(new StreamReader(new MemoryStream(Encoding.ASCII.GetBytes(text))), star);

		[Fact]
		public void BribemexReaderReadsEachReadType()
		{
			// Commas separate words like spaces do, and "!" starts a comment. That is why "third"
			// is read without its comma and the trailing comment never appears as a word.
			var r = Reader("first second,third ! comment\n 4 5.5 -7 1\nwhole line\n! a comment line\nnext line, kept\n tail words here\n* end\n");
			Assert.Equal("first", r.ReadString(clsBribemexReader.ReadTypes.nextword));
			Assert.Equal("second", r.ReadString(clsBribemexReader.ReadTypes.nextword));
			Assert.Equal("third", r.ReadString(clsBribemexReader.ReadTypes.nextword));
			// firstwordnextline drops the rest of the current line, here only the comment, and
			// takes 4 from the next line.
			Assert.Equal(4, r.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "count", "test"));
			Assert.Equal(5.5, r.ReadDouble(clsBribemexReader.ReadTypes.nextword, "value", "test"));
			Assert.Equal(-7, r.ReadShort(clsBribemexReader.ReadTypes.nextword, "value", "test"));
			// The word "1" is read as true.
			Assert.True(r.ReadBoolean(clsBribemexReader.ReadTypes.nextword));
			Assert.Equal("whole line", r.ReadString(clsBribemexReader.ReadTypes.allofnextline));
			// allofnextline skipped nothing before this, so the comment line is still next and is
			// returned whole, "!" included.
			Assert.Equal("! a comment line", r.ReadString(clsBribemexReader.ReadTypes.nextlineevenifcomment));
			Assert.Equal("next line, kept", r.ReadString(clsBribemexReader.ReadTypes.allofnextline));
			Assert.Equal("tail", r.ReadString(clsBribemexReader.ReadTypes.nextword));
			// restofthisline returns all the words left on the line after "tail", with their
			// space.
			Assert.Equal("words here", r.ReadString(clsBribemexReader.ReadTypes.restofthisline));
			Assert.Null(r.ReadString(clsBribemexReader.ReadTypes.nextword));

			r = Reader("*star x\n", false);
			Assert.Equal("*star", r.ReadString(clsBribemexReader.ReadTypes.nextword));
			Exception e = Assert.ThrowsAny<Exception>(() => r.ReadSingle(clsBribemexReader.ReadTypes.nextword, "area", "element 3"));
			// The message names the expected type, the item, its owner and the word actually read.
			Assert.StartsWith("A single was expected for the area of element 3 but [x] was read.", e.Message);

			r = Reader(",North Wing;\n");
			// In IDF mode, commas and semicolons end a word and spaces do not. A leading comma
			// therefore gives an empty word, and "North Wing" stays one word.
			r.IDFReading = true;
			Assert.Equal("", r.ReadString(clsBribemexReader.ReadTypes.nextword));
			Assert.Equal("North Wing", r.ReadString(clsBribemexReader.ReadTypes.nextword));
		}

		[Fact]
		public void UnitConversionsGoBothWays()
		{
			// Unit index 2 turns 293.15 K into 20 and index 3 turns it into 68, that is Celsius
			// and Fahrenheit; UnitConvertBack inverts them.
			Assert.Equal(20, UnitUtilities.UnitConvert(293.15, UnitTypes.Temperature, 2), 6);
			Assert.Equal(68, UnitUtilities.UnitConvert(293.15, UnitTypes.Temperature, 3), 6);
			Assert.Equal(293.15, UnitUtilities.UnitConvertBack(68, UnitTypes.Temperature, 3), 6);
			Assert.Equal(101325, UnitUtilities.UnitConvertBack(1, UnitTypes.Pressure, 4), 6);
			Assert.Equal(1, UnitUtilities.UnitConvert(101325, UnitTypes.Pressure, 4), 6);

			// 0.0006 kg/kg of CO2 in ppm: 0.0006 * (24.05 / 44) m³/kg * 1.204 kg/m³ * 1e6
			var co2 = new Species { Name = "CO2", MolecularWeight = 44 };
			Assert.Equal(394.857, UnitUtilities.UnitConvertConcen(0.0006, UnitTypes.Concentration_M, 1, co2), 3);
			Assert.Equal(0.0006, UnitUtilities.UnitConvertConcenBack(394.857, UnitTypes.Concentration_M, 1, co2), 7);
			// Concentrations need the species overload, which supplies the molecular weight; the
			// plain overload throws.
			Assert.Throws<Exception>(() => UnitUtilities.UnitConvert(1, UnitTypes.Concentration_M, 1));
		}

		[Fact]
		public void DatesAndTimesConvertBetweenNumbersAndStrings()
		{
			// Day-month text is accepted in lower case with a space, and the result is the day of
			// the year: 31 + 28 + 5 = 64.
			Assert.Equal("ok", DateUtilities.StringDateToIntDate("5 mar", out short date));
			Assert.Equal(64, date);
			Assert.Equal("Mar05", DateUtilities.IntDateToStringDate(64));
			Assert.StartsWith("Invalid date", DateUtilities.StringDateToIntDate("Feb30", out date));
			Assert.Equal("12/31", DateUtilities.IntDateXToStringDateX(365));
			// This format is month/day, so "2/1" gives 31 + 1 = 32.
			Assert.Equal(32, DateUtilities.StringDateXToIntDateX("2/1"));
			Assert.ThrowsAny<Exception>(() => DateUtilities.StringDateXToIntDateX("13/1"));
			Assert.Equal("Mar 5", DateUtilities.DayOfYear(64));
			// The range runs from 300 through the end of the year to 20, so day 1 lies inside and
			// day 200 does not.
			Assert.True(DateUtilities.DateInRange(300, 20, 1));
			Assert.False(DateUtilities.DateInRange(300, 20, 200));

			// 3725 s = 1 h + 2 min + 5 s.
			Assert.Equal("01:02:05", TimeUtilities.IntTimeToStringTime(3725));
			// "24:00:00" is accepted as the end of the day, 86400 s.
			Assert.Equal(86400, TimeUtilities.StringTimeToIntTime("24:00:00"));
			Assert.Equal(-1, TimeUtilities.StringTimeToIntTime("noon"));
			Assert.True(TimeUtilities.ValidateTimeString("23:59:59"));
			Assert.False(TimeUtilities.ValidateTimeString("25:00:00"));
		}
	}
}
