/*
 * Loads a ContamW weather file into memory and provides psychrometric helpers. ReadWeatherFile
 * checks a three-word header, reads a description and a start and end day, fills one DateRecord
 * per day in that span, then appends WeatherRecords until the reader reaches end of file. psydpw
 * turns a humidity ratio and pressure into a dew point by inverting satpt, the saturation pressure
 * curve, with a bracketed root search. Out-of-range inputs to satpt are clamped rather than
 * rejected, and each clamp is tallied in the static psyerr array, which every instance and call
 * shares.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ContamBase.nsDate;
using ContamBase.nsTime;

namespace ContamBase
{
    public class Weather
    {
        // contam weather class
        // reads/formats cw file data

        // local values
        private const float MasRat = ((float)0.62472);              // molecular weight ratio...
        /// <summary>
        /// Clamp tallies from satpt: entries 0 and 1 count vapor pressures at or beyond the
        /// saturation pressure at 203 K or 373 K, and entries 2 and 3 count temperatures below 203
        /// K or above 373 K.
        /// </summary>
        private static int[] psyerr = new int[8];

        /// <summary>
        /// Counts the days from StartDoy to EndDoy inclusive and wraps past day 365 when the end
        /// comes first; e.g. StartDoy 360 and EndDoy 5 give 365 - 360 + 5 + 1 = 11, that is days
        /// 360 to 365 plus 1 to 5. The year is taken as 365 days.
        /// </summary>
        public int DaysInFile
        {
            get
            {
                if (StartDoy <= EndDoy)
                    return EndDoy - StartDoy + 1;
                else
                    return 365 - StartDoy + EndDoy + 1;
            }
        }

        // weather file
        public String Description;
        /// <summary>
        /// Set by ReadWeatherFile; DaysInFile and the size of DateRecords depend on this pair.
        /// </summary>
        public Int32 StartDoy;
        public Int32 EndDoy;

        /// <summary>
        /// One entry per day of the span, in file order, replaced on each read.
        /// </summary>
        public DateRecord[] DateRecords;
        /// <summary>
        /// Created empty by the constructor and appended to by ReadWeatherFile, so a second read on
        /// the same instance adds to the earlier records.
        /// </summary>
        public List<WeatherRecord> WeatherRecords;

        /// <summary>
        /// One time step of weather data; ReadWeatherFile fills the fields in the order the file
        /// lists them.
        /// </summary>
        public class WeatherRecord
        {
            public Int16 Date;
            public Int32 Time;
            public float Temperature;
            public float AbsPressure;
            public float WindSpeed;
            public float WindDirection;
            public float HumidityRatio;
            public float TotalHorizontalSolarFlux;
            public float DirectNormalSolarFlux;
            public float EffectiveSkyTemperature;
            public float RainIndicator;
            public float SnowIndicator;
        }

        /// <summary>
        /// Per-day data for one day of the StartDoy to EndDoy span.
        /// </summary>
        public class DateRecord
        {
            public Int16 DayOfYear;
            public Int16 DayOfWeek;
            public Int16 DayType;
            public Int16 DaylightSavingsTime;
            public float GroundTemperature;
        }

        // constructors/destructors
        public Weather()
        {
            WeatherRecords = new List<WeatherRecord>();
        }

        //methods
        static public float psydpw(float w, float pb)
            // dew point from humidity ratio and absolute pressure
        {
            float y;
            float ps;
            // Converts humidity ratio w into water vapor partial pressure by solving w = MasRat *
            // pv / (pb - pv) for pv; e.g. w = 0.01 and pb = 101325 give 1013.25 / 0.63472, about
            // 1596 Pa. satpt with i = 1 then returns the temperature whose saturation pressure
            // equals this value, in kelvin like satpt's other branch.
            y = pb * w / (MasRat + w);
            ps = satpt(1, y);
            return ps;
        }

        /// <summary>
        /// Works in kelvin and pascals; the inverse branch calls the forward branch repeatedly, so
        /// both are bound to the 203 to 373 K range.
        /// </summary>
        static private float satpt(int i, float x)
            // i = 0  saturation pressure at temperature (deg. K)
            // i = 1  saturation temperature at vapor pressure (Pa)
            // 
        {
            // Search bracket for the inverse, so no temperature outside 203 to 373 K is ever
            // returned.
            float tl = 203;
            float tu = 373;
            float b;
            float epsi = ((float)0.00001);
            float y;

            if (i != 0)
            // given the saturation pressure return the saturation temp
            {
                float x0 = tl;
                float x1 = tu;
                float y0;
                float y1;
                float yhold;
                float dx = 0;

                // b holds the function value at the left end x0 and y1 the value at the right end
                // x1; saturation pressure rises with temperature, so a root needs b below zero and
                // y1 above it.
                b = y0 = satpt(0, tl) - x;

                // A pressure at or below the saturation pressure at 203 K is counted in psyerr[0],
                // and the lower bound is returned.
                if (b >= 0)
                {
                    psyerr[0]++;
                    return tl;
                }

                y1 = satpt(0, tu) - x;

                // A pressure at or above the saturation pressure at 373 K is counted in psyerr[1],
                // and 373 is returned.
                if (y1 <= 0)
                {
                    psyerr[1]++;
                    return tu;
                }
                
                y = y0;

                // Stops when the bracket is narrower than epsi. epsi becomes relative, 1e-5 times
                // the midpoint, once the midpoint is 1 or more, so near 300 K the tolerance is
                // about 0.003 K.
                while (x1 - x0 > epsi)
                {
                    yhold = y;
                    // Secant through the bracket ends (x0, b) and (x1, y1); because b and y1 have
                    // opposite signs, the new point falls between x0 and x1.
                    dx = (y1 * x0 - b * x1) / (y1 - b);	// regula falsi step
                    y = satpt(0, dx) - x;
                    if (y == 0) break;					// found the solutions
                    if (b * y <= 0)                     // soln must be bracketed on the left
                    {
                        x1 = dx;
                        y1 = y;
                        // If the new value has the same sign as the previous one, the same end
                        // moved twice. The stale value kept at the other end is halved, which
                        // pulls the next secant toward it so the bracket keeps shrinking from both
                        // sides.
                        if (yhold * y > 0) b = (float)0.5 * b;
                    }
                    else                                // soln must be bracketed on the right
                    {
                        x0 = dx;
                        b = y;
                        if (yhold * y > 0) y1 = (float)0.5 * y1;
                    }
                    // dx is reset to the bracket midpoint, which is both the value returned after
                    // the loop and the scale for the tolerance; a break on an exact zero skips
                    // this step and returns the secant point itself.
                    dx = (float)(0.5 * (x0 + x1));
                    if (Math.Abs(dx) < 1)
                        epsi = ((float)0.00001);
                    else epsi = ((float)0.00001)*Math.Abs(dx);
                }   // while

                return dx;
            }
            else
            // return saturation pressure as a function of temp
            {
	            // Clamps the input to the range the correlations cover, counting low inputs in
	            // psyerr[2] and high ones in psyerr[3].
	            if (x < 203)
                {
                    psyerr[2]++;
	                x = 203;
                }
	            if (x > 373)
                {
                    psyerr[3]++;
		            x = 373;
                }


                double phydum;				                // for internal f.p. calculations
	            // phydum is the natural log of the saturation pressure. It uses one expression
	            // below 273.16 K, the triple point of water, and another above it, and is computed
	            // in double before the exponential is cast back to float.
	            if (x < 273.16)
		            phydum = x * (-0.009677843 +
			            x * (0.00000062215701 +
			            x * (0.0000000020747825 -
			            x * 0.0000000000009484024)))
			            + 4.1635019 * Math.Log(x) - 5674.5359 / x + 6.3925247;
	            else
		            phydum = x *(-0.048640239 +
                        x * (0.000041764768 -
                        x * 0.000000014452093))
			            + 6.5459673 * Math.Log(x) - 5800.2206 / x + 1.3914993;

	            y = (float)Math.Exp(phydum);
            }
            return y;
        }

        /// <summary>
        /// Returns true on failure: the file cannot be opened, a header word does not match, or any
        /// read or conversion throws. Returns false on success, including when a weather record
        /// line yields no first word.
        /// </summary>
        public Boolean ReadWeatherFile(string FileName)
        // opens and reads the weather file .cw1 
        {
            // A using statement accepts a null resource, so a failed open reaches the null check
            // below instead of throwing.
            using (StreamReader Infile = FileIO.GetInputStream(FileName))
            {
                Int16 i;

                if (Infile == null) { return true; }

                clsBribemexReader BribemexRead;
                BribemexRead = new clsBribemexReader(Infile, false);


                try
                {
                    // text header

                    if (!(BribemexRead.ReadString(clsBribemexReader.ReadTypes.nextword) == "WeatherFile")) { return true; }
                    // The header must be exactly the words WeatherFile, ContamW and 2.0 in that
                    // order; any other word returns true before anything is stored.
                    if (!(BribemexRead.ReadString(clsBribemexReader.ReadTypes.nextword) == "ContamW")) { return true; }
                    if (!(BribemexRead.ReadString(clsBribemexReader.ReadTypes.nextword) == "2.0")) { return true; }

                    // heading
                    Description = BribemexRead.ReadString(clsBribemexReader.ReadTypes.allofnextline);

                    // Both day numbers must be read before DaysInFile is used to size DateRecords.
                    StartDoy = DateUtilities.StringDateXToIntDateX(BribemexRead.ReadString(clsBribemexReader.ReadTypes.nextword));
                    EndDoy = DateUtilities.StringDateXToIntDateX(BribemexRead.ReadString(clsBribemexReader.ReadTypes.nextword));

                    // With the 360 to 5 example this allocates 11 records, which are filled in
                    // file order.
                    DateRecords = new DateRecord[DaysInFile];
                    for (i = 0; i < DaysInFile; i++)
                    {
                        int CurrentDay = i + StartDoy;
                        if (CurrentDay > 365)
                        {
                            CurrentDay -= 365;
                        }

                        // day of year

                        DateRecords[i] = new DateRecord();

                        // Each date record begins with the first word of a new line, and its other
                        // four fields are read as the words that follow.
                        DateRecords[i].DayOfYear = DateUtilities.StringDateXToIntDateX(BribemexRead.ReadString(clsBribemexReader.ReadTypes.firstwordnextline));

                        // day of the week

                        DateRecords[i].DayOfWeek = BribemexRead.ReadShort(clsBribemexReader.ReadTypes.nextword, "Day of The Week", "Date Record");

                        // day type

                        DateRecords[i].DayType = BribemexRead.ReadShort(clsBribemexReader.ReadTypes.nextword, "Day Type", "Date Record");

                        // daylight savings time

                        DateRecords[i].DaylightSavingsTime = BribemexRead.ReadShort(clsBribemexReader.ReadTypes.nextword, "Daylight Savings", "Date Record");

                        // ground temperature

                        DateRecords[i].GroundTemperature = BribemexRead.ReadSingle(clsBribemexReader.ReadTypes.nextword, "Ground Temperature", "Date Record");
                    }

                    // Weather records repeat until end of input with no count given, so the file
                    // alone decides how many there are.
                    while (!BribemexRead.EOF())
                    {
                        WeatherRecord NewRecord = new WeatherRecord();
                        string word;


                        // date (unused except for workspace elements)

                        word = BribemexRead.ReadString(clsBribemexReader.ReadTypes.firstwordnextline);
                        // A missing first word ends reading with success and keeps the records
                        // already added.
                        if (word == null)
                        {
                            return false;
                        }

                        NewRecord.Date = DateUtilities.StringDateXToIntDateX(word);

                        // time in hr:min:sec

                        NewRecord.Time = TimeUtilities.StringTimeToIntTime(BribemexRead.ReadString(clsBribemexReader.ReadTypes.nextword));

                        // ambient temperature

                        NewRecord.Temperature = BribemexRead.ReadSingle(clsBribemexReader.ReadTypes.nextword, "Ambient Temperature", "Weather Records");

                        // absolute pressure

                        NewRecord.AbsPressure = BribemexRead.ReadSingle(clsBribemexReader.ReadTypes.nextword, "Absolute Pressure", "Weather Records");

                        // wind speed

                        NewRecord.WindSpeed = BribemexRead.ReadSingle(clsBribemexReader.ReadTypes.nextword, "Wind Speed", "Weather Records");

                        // wind direction

                        NewRecord.WindDirection = BribemexRead.ReadSingle(clsBribemexReader.ReadTypes.nextword, "Wind Direction", "Weather Records");
                        
                        // humidity ratio

                        NewRecord.HumidityRatio = BribemexRead.ReadSingle(clsBribemexReader.ReadTypes.nextword, "Humidity Ratio", "Weather Records");
                        
                        // total horizontal solar

                        NewRecord.TotalHorizontalSolarFlux = BribemexRead.ReadSingle(clsBribemexReader.ReadTypes.nextword, "Total Horizontal solar Flux ", "Weather Records");

                        // direct normal solar

                        NewRecord.DirectNormalSolarFlux = BribemexRead.ReadSingle(clsBribemexReader.ReadTypes.nextword, "Direct Normal Solar Flux ", "Weather Records");

                        // effective sky temp

                        NewRecord.EffectiveSkyTemperature = BribemexRead.ReadSingle(clsBribemexReader.ReadTypes.nextword, "Effective Sky Temperature ", "Weather Records");

                        // raining
                        NewRecord.RainIndicator = BribemexRead.ReadSingle(clsBribemexReader.ReadTypes.nextword, "Rain Indicator", "Weather Records");

                        // snowing
                        NewRecord.SnowIndicator = BribemexRead.ReadSingle(clsBribemexReader.ReadTypes.nextword, "Snow Indicator", "Weather Records");

                        // A record is added only after all twelve fields have been read, so a
                        // record that fails partway is dropped and the method returns true.
                        WeatherRecords.Add(NewRecord);
                    }
                }
                catch
                {
                    // Any exception from the reader or the conversions is reported only as true;
                    // DateRecords and WeatherRecords may then hold partial data.
                    return true;
                }
            }
            return false;
        }




    }
}
