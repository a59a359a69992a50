/*
 * Formats a float with the caller's format string, always using invariant-culture separators.
 */
namespace ContamBase.nsExtensionMethods {
    public static class SingleToIStringClass {
        public static string ToIString(this float value, string format) {
            return value.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
