/*
 * Formats a float to six significant digits, invariant culture: 0.5 gives "0.5".
 */
namespace ContamBase.nsExtensionMethods {
    public static class SingleToIG6StringClass {
        public static string ToIG6String(this float value) {
            return value.ToString("g6", System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
