using System;

namespace ContamBase.nsDate
{
	/// <summary>
	/// Provides utilities for converting, validating and performing calculations
	/// on dates.
	/// </summary>
	public class DateUtilities
	{
		#region weather

		/// <summary>
		/// Converts an integer representing a month and day to a string.
		/// </summary>
		/// <param name="Date">Date as an integer, where Jan-1 is 1.</param>
		/// <returns>Date as a string, where Jan-1 becomes "1/1"</returns>
		public static string IntDateXToStringDateX(short Date)
		{
			int i;
			int DayOfYear = 0;
			int[] NumberOfDaysStart = { 0, 31, 59, 90, 120, 151, 181, 212, 243, 273, 304, 334 };
			for (i = 1; i < 12; i++)
				if (NumberOfDaysStart[i] >= Date)
					break;
			DayOfYear = Date - NumberOfDaysStart[i - 1];
			return i.ToString() + "/" + DayOfYear.ToString();
		}

		/// <summary>
		/// Converts a date string to an integer.
		/// </summary>
		/// <param name="Date">Date as a string, where Jan-1 becomes "1/1"</param>
		/// <returns>Date as an integer, where Jan-1 is 1.</returns>
		public static short StringDateXToIntDateX(string Date)
		{
			int i;
			short Days = 0;
			short Month = 0;
			short Date2 = 0;
			short[] DaysPerMonth = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
			short[] NumberOfDaysStart = { 0, 31, 59, 90, 120, 151, 181, 212, 243, 273, 304, 334 };

			i = (short)Date.IndexOf("/", 0, Date.Length);
			Month = Convert.ToInt16(Date.Substring(0, i));
			Date2 = Convert.ToInt16(Date.Substring(i + 1, Date.Length - (i + 1)));

			if (Month < 1 || Month > 12 || Date2 < 1 || Date2 > DaysPerMonth[Month - 1])
				throw new Exception("Invalid date string given: "+Date);

			Days = (short)(NumberOfDaysStart[Month - 1] + Date2);

			return Days;
		}

		/// <summary>
		/// Converts a date from NCvF into a string
		/// </summary>
		/// <param name="intDate">Date from NCVF file, where Jan-1 becomes "1/1"</param>
		/// <returns>Date as a string, where Jan-1 becomes "Jan1"</returns>
		public static string IntDateToStringDate(short intDate)
		{
			string date;
			int month, day;
			string[] MonthNames = { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };
			int[] NumberOfDaysStart = { 0, 31, 59, 90, 120, 151, 181, 212, 243, 273, 304, 334 };

			month = 1;
			for (; month < 12; month++) if (NumberOfDaysStart[month] >= intDate) break;
			month--;
			day = intDate - NumberOfDaysStart[month];

			date = MonthNames[month];
			if (day < 10) date += "0";
			date += day.ToString();

			return date;

		}
		/// <summary>
		/// Converts a date from a string into an Int and validates the date against days per month (doesnt handle leap year dates )
		/// </summary>
		/// <param name="DateString">Date from Ncvf file, where Jan-1 becomes "Jan1"</param>
		/// <param name="DateNumber"></param>
		/// <returns>returns Ok if successfully converted and validated, or a string indicating an error if unsuccessful</returns>
		public static string StringDateToIntDate(string DateString, out short DateNumber)
		{
			DateNumber = 1;

			int allcount = 0, lettercount = 0;
			int i, Date = 0;
			string Month = "";
			string[] MonthNames = { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };
			int[] NumberOfDaysStart = { 0, 31, 59, 90, 120, 151, 181, 212, 243, 273, 304, 334 };

			int[] DaysPerMonth = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

			for (i = 0; i < DateString.Length; i++)
			{
				if (Char.IsLetter(DateString, i))
				{
					if (lettercount++ > 0)
						Month += (char.ToLower(DateString[i])).ToString();
					else
						Month += (char.ToUpper(DateString[i])).ToString();

					if (lettercount > 3) return ("Invalid date string given: " + DateString);
				}
				else if (Char.IsNumber(DateString, i))
				{
					if (++allcount > 2) return ("Invalid date string given: " + DateString);
					Date = Date * 10 + (Convert.ToInt32(DateString[i]) - '0');
				}
				else if (DateString[i] != ' ') return ("Invalid date string given: " + DateString);
			}

			allcount = 0;
			for (; allcount < 12; allcount++) if (Month == MonthNames[allcount]) break;
			if (allcount == 12 || Date < 1 || Date > DaysPerMonth[allcount]) return "Invalid date string given: " + DateString;

			DateNumber = (short)(NumberOfDaysStart[allcount] + Date);
			return "ok";
		}
		#endregion

		/// <summary>
		/// Converts a Contam date into a string
		/// </summary>
		/// <param name="Date">Contam Date from 1 to 365 (No leap Years)</param>
		/// <returns>Returns the date as a string, i.e. Jan 3, Mar 21</returns>
		public static string DayOfYear(int Date)
		{
			if (Date > 0 && Date < 32) return "Jan " + Date.ToString();
			else if (Date>31 && Date<60) return "Feb " +(Date-31).ToString();
			else if (Date>59 && Date<91) return "Mar " +(Date-59).ToString();
			else if (Date>90 && Date<121) return "Apr " +(Date-90).ToString();
			else if (Date>120 && Date<152) return "May " + (Date-120).ToString();
			else if (Date > 151 && Date < 182) return "June " + (Date - 151).ToString();
			else if (Date > 181 && Date < 213) return "Jul " + (Date - 181).ToString();
			else if (Date > 212 && Date < 244) return "Aug " + (Date - 212).ToString();
			else if (Date > 243 && Date < 274) return "Sep " + (Date - 243).ToString();
			else if (Date > 273 && Date < 305) return "Oct " + (Date - 273).ToString();
			else if (Date > 304 && Date < 335) return "Nov " + (Date - 304).ToString();
			else if (Date > 334 && Date < 366) return "Dec " + (Date - 334).ToString();
			else throw new Exception("Invalid day of year");
		}

		/// <summary>
		/// Returns the day of the month for the specified day-numbered date.  For example,
		/// if a period ends on February 7, this will return 7.
		/// <remarks>It's probably better to avoid this method and use the day numbers everywhere.</remarks>
		/// </summary>
		/// <param name="Date">A Contam Date from 1 to 365.</param>
		/// <returns>The day of month.</returns>
		public static short DayOfMonth(short Date)
		{
			if (Date > 0 && Date < 32) return Date;
			else if (Date>31 && Date<60) return (short)(Date-31);
			else if (Date>59 && Date<91) return (short)(Date-59);
			else if (Date>90 && Date<121) return (short)(Date-90);
			else if (Date>120 && Date<152) return (short)(Date-120);
			else if (Date > 151 && Date < 182) return (short)(Date - 151);
			else if (Date > 181 && Date < 213) return (short)(Date - 181);
			else if (Date > 212 && Date < 244) return (short)(Date - 212);
			else if (Date > 243 && Date < 274) return (short)(Date - 243);
			else if (Date > 273 && Date < 305) return (short)(Date - 273);
			else if (Date > 304 && Date < 335) return (short)(Date - 304);
			else if (Date > 334 && Date < 366) return (short)(Date- 334);
			else throw new Exception("Invalid day of year");
		}

		/// <summary>
		/// Names of the months.
		/// </summary>
		public static string[] Months = {"January", "February", "March", "April", 
			 "May", "June", "July", "August", "September", "October", "November", "December"};

		/// <summary>
		/// Returns the name of the month of the specified day-numbered date.  For
		/// example, if passed February 7 it will return "February".
		/// </summary>
		/// <param name="Date">A Contam Date from 1 to 365.</param>
		/// <returns>The name of the month.</returns>
		public static string MonthOfYear(short Date)
		{
			if (Date > 0 && Date < 32) return Months[0];
			else if (Date>31 && Date<60) return Months[1];
			else if (Date>59 && Date<91) return Months[2];
			else if (Date>90 && Date<121) return Months[3];
			else if (Date>120 && Date<152) return Months[4];
			else if (Date > 151 && Date < 182) return Months[5];
			else if (Date > 181 && Date < 213) return Months[6];
			else if (Date > 212 && Date < 244) return Months[7];
			else if (Date > 243 && Date < 274) return Months[8];
			else if (Date > 273 && Date < 305) return Months[9];
			else if (Date > 304 && Date < 335) return Months[10];
			else if (Date > 334 && Date < 366) return Months[11];
			else throw new Exception("Invalid day of year");
		}

		/// <summary>
		/// Returns the number of the month for the specified day-numbered date.  For
		/// example, if passed February 7 it will return 2.
		/// </summary>
		/// <param name="Date">A Contam Date from 1 to 365.</param>
		/// <returns>The number of the month.</returns>
		public static int MonthNumberOfYear(short Date)
		{
			if (Date > 0 && Date < 32) return 1;
			else if (Date>31 && Date<60) return 2;
			else if (Date>59 && Date<91) return 3;
			else if (Date>90 && Date<121) return 4;
			else if (Date>120 && Date<152) return 5;
			else if (Date > 151 && Date < 182) return 6;
			else if (Date > 181 && Date < 213) return 7;
			else if (Date > 212 && Date < 244) return 8;
			else if (Date > 243 && Date < 274) return 9;
			else if (Date > 273 && Date < 305) return 10;
			else if (Date > 304 && Date < 335) return 11;
			else if (Date > 334 && Date < 366) return 12;
			else throw new Exception("Invalid day of year");
		}

		/// <summary>
		/// Determines whether a day-numbered date is within a specified range of days.
		/// Correctly handles periods that span the end of the year; for example, a range of
		/// 2/2 to 1/27 will include both 12/31 and 1/1.
		/// </summary>
		/// <param name="StartDate">Day-numbered date that starts the period.</param>
		/// <param name="EndDate">Day-numbered date that ends the period.</param>
		/// <param name="QueryDate">Day-numbered date that is in question with regard to the period.</param>
		/// <returns></returns>
		public static bool DateInRange(int StartDate, int EndDate, int QueryDate)
		{
			if (StartDate <= EndDate)
			{
				if (QueryDate < StartDate) return false;
				if (QueryDate > EndDate) return false;
				return true;
			}
			else
			{
				// An example of when we get here would be if the start date is Feb 2 and
				// the end date is Jan 27.  In this case, all dates from Feb 2 through Dec 31 are
				// inside the range, and all dates from Jan 1 through Jan 27 are inside the range.
				if (QueryDate >= StartDate && QueryDate <= 365) return true;
				if (QueryDate >= 1 && QueryDate <= EndDate) return true;
				return false;
			}
		}

		public static short DoyFromMonthAndDay(short month, short dom)
		{
			short[] NumberOfDaysStart = { 0, 31, 59, 90, 120, 151, 181, 212, 243, 273, 304, 334 };
			return (short)(NumberOfDaysStart[month - 1] + dom);
		}

	}
}
