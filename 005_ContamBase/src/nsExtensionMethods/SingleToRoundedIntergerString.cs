/*
 * Rounds a float to an int, halves going to even (3.5 gives "4").
 */
using System;
namespace ContamBase.nsExtensionMethods {
    public static class SingleToRoundedIntergerString {
        public static string ToRoundedIntString(this float value) {
            return ((int)Math.Round(value)).ToString();
        }
    }
}
