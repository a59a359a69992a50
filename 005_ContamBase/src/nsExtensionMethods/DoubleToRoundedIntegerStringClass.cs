/*
 * Rounds a double to an int, halves going to even (2.5 gives "2").
 */
using System;

namespace ContamBase.nsExtensionMethods {
    public static class DoubleToRoundedIntegerStringClass {
        public static string ToRoundedIntString(this double value) {
            return ((int)Math.Round(value)).ToString();
        }
    }
}
