using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace ContamBase.nsTime
{
    public class TimeUtilities
    {
        public  static string IntTimeToStringTime(int time)
        {
            int min = time / 60;
            int sec = time % 60;
            int hr = min / 60;
            min %= 60;

	        string hours, seconds, minutes;
	        if(hr < 10)		hours = "0" + hr.ToString();
	        else			hours = hr.ToString();
	        if(sec < 10)	seconds="0" + sec.ToString();
	        else			seconds = sec.ToString();
	        if(min < 10)	minutes = "0" + min.ToString();
	        else			minutes = min.ToString();
		
	        return hours + ":" + minutes + ":" + seconds;
        }

        public static int StringTimeToIntTime (string value)
        {
	        try
	        {
		        return ((Convert.ToInt32 (value.Substring(0, 2)) * (int)60) +
			        Convert.ToInt32(value.Substring(3, 2))) * (int)60
			        + Convert.ToInt32 (value.Substring(6, 2));
            }
            catch
            {
                return -1;
            }
        }

        // Gets the hour from an int time as a string
        public static string HourString (int Time)
        {
	        string retV;
            int h = Time / 3600;

	        if(h < 10)	retV = "0" + h.ToString();
            else		retV = h.ToString();

            return retV;
        }

        // Gets the hour from an int time as an int
        public static int Hour (int Time)
        {
            return Time / 3600;
        }

        // Gets the minutes from an int time as a string
        public static string MinuteString (int Time)
        {
	        string retV;
            int minutes = (Time / 60) % 60;

	        if(minutes < 10)	retV = "0" + minutes.ToString();
            else				retV = minutes.ToString();

            return retV;
        }

        // Gets the minutes from an int time as an int
        public static int Minutes (int Time)
        {
            return (Time / 60) % 60;
        }

        // Gets the seconds from an int time as a string
        public static string SecondString (int Time)
        {
	        string retV;
            int sec = Time % 60;

	        if(sec < 10)	retV = "0" + sec.ToString();
	        else			retV = sec.ToString();

	        return retV;
        }

        // Gets the seconds from an int time as an int
        public static int Seconds (int Time)
        {
            return Time % 60;
        }

        // Makes the list of times to be displayed to the user from seconds
        public static List<String> ListPossibleTimes (string UserInput)
        {
            List<String> TimeDisplay = new List<String>();
		    string TimeEntry = UserInput.Replace(" ","");

     	    for(int i = 0; i <= 86400; i++)
	        {
            	if(TimeEntry.Contains(":"))
		        {
			        string TimeString = IntTimeToStringTime(i);
			        if(TimeString.Contains(TimeEntry))
				        TimeDisplay.Add(TimeString);
		        }
		        else
                {
			        string TimeString = IntTimeToStringTime(i);
			        if(TimeString.Remove(2,1).Remove(4,1).Contains(TimeEntry))
				        TimeDisplay.Add(TimeString);
		        }
	        }
	        return TimeDisplay;
        }

        /// <summary>
        /// Validates a timestep string.
        /// </summary>
        /// <param name="TimeString">String Time to validate</param>
        /// <returns>True if the string is valid.  False if not.</returns>
        public static bool ValidateTimeString (String TimeString)
        {
            int intTime;

            if (TimeString.Length != 8)
                return false;
            try
            {
                intTime = StringTimeToIntTime(TimeString);
            }
            catch
            {
                return false;
            }
            if (intTime < 0 || intTime > 86400)
                return false;
            return true;
        }

        // Creates an HH:MM:SS string from hours, minutes and seconds
        public static string CreateTimeString(int Hour, int Minutes, int Seconds)
        {
            // Format it with 0's to make hours minutes and seconds 2 digits
            string hours = Hour.ToString();
            if (hours.Length < 2) hours = "0" + hours;
            string minutes = Minutes.ToString();
            if (minutes.Length < 2) minutes = "0" + minutes;
            string seconds = Seconds.ToString();
            if (seconds.Length < 2) seconds = "0" + seconds;

            return hours + ":" + minutes + ":" + seconds;
        }
    }
}
