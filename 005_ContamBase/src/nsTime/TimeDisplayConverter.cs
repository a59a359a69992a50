using System.Windows.Data;
using System;

namespace ContamBase.nsTime
{
    /// <summary>
    /// Converts the Time from seconds to the string HH:MM:SS 
    /// and From HH:MM:SS to seconds
    /// </summary>
    public class TimeDisplayConverter:IValueConverter
    {
        public object Convert(object Value, Type typeTarget, object param, System.Globalization.CultureInfo cultrue)
        {
            return TimeUtilities.IntTimeToStringTime((int)Value);
        }

        public object ConvertBack(object value, Type typeTargets, object param, System.Globalization.CultureInfo cultrue)
        {
            return TimeUtilities.StringTimeToIntTime((String) value);
        }

    }
}
