/*
 * Formats a double to six significant digits, invariant culture: 1234567 gives "1.23457E+06".
 */
namespace ContamBase.nsExtensionMethods {
    public static class DoubleToIG6StringClass {
        public static string ToIG6String(this double value) {
            return value.ToString("g6", System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
