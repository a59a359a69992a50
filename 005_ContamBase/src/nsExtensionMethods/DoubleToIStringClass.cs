/*
 * Formats a double with the caller's format string, always using invariant-culture separators.
 */
namespace ContamBase.nsExtensionMethods {
    public static class DoubleToIStringClass {
        public static string ToIGtring(this double value, string format) {
            return value.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
