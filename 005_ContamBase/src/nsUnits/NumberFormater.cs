/*
 * Formats numbers as display text for data binding and parses that text back into a double. The
 * static Format methods and Convert use the general format, six significant digits by default.
 * Convert only serves string targets and accepts double, float or int values. ConvertBack parses
 * with the current culture and ignores the culture argument.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ContamBase.nsUnits
{
    /// <summary>
    /// Formats numerical values as text with six significant digits for display,
    /// and converts displayed text back into a numerical value.
    /// </summary>
    public class NumberFormater : IValueConverter
    {
        public static string Format(double Value)
        {
            // "g6" keeps six significant digits and switches to exponent notation for large
            // values, so 1234567.0 shows as "1.23457E+06".
            return string.Format("{0:g6}", Value);
        }
        public static string Format(double Value, int digits)
        {
            // The digit count is spliced into the format string, so digits 3 turns 0.012345 into
            // "0.0123".
            return string.Format("{0:g" + digits.ToString() + "}", Value);
        }

        #region IValueConverter Members

        public virtual object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType == typeof(string))
            {
                // A null value binds as an empty string.
                if (value == null)
                    return "";
                else
                {
                    if ((value is double) || (value is float))
                    {
                        // A float is widened to double before formatting.
                        double cnvrt = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
                        return string.Format("{0:g6}", cnvrt);
                    }
                    else if (value is int)
                    {
                        int cnvrt = System.Convert.ToInt32(value);
                        return string.Format("{0:g6}", cnvrt);

                    }
                    // Other value types, like non-string targets, throw NotImplementedException.
                    throw new NotImplementedException();
                }

            }
            else
                throw new NotImplementedException();
        }

        public virtual object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return System.Convert.ToDouble(value, CultureInfo.CurrentCulture);
        }

        #endregion
    }
}
