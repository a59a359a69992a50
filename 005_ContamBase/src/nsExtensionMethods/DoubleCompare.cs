/*
 * Compares doubles by an absolute tolerance, with 1e-5 as the default, or by a tolerance relative
 * to the magnitude of their sum.
 */
using System;

namespace ContamBase.nsExtensionMethods {
    public static class DoubleCompare {
        public static bool IsApproximatelyEqualTo(this double initialValue, double value) {
            return initialValue.IsApproximatelyEqualTo(value, 1e-5);
        }

        public static bool IsApproximatelyEqualTo(this double initialValue, double value, double maximumDifferenceAllowed) {
            return Math.Abs(initialValue - value) < maximumDifferenceAllowed;
        }

        public static bool IsApproximatelyEqualToRelative(this double initialValue, double value) {
            // With both inputs 0, diff is 0 and the strict comparison fails, so the equality test
            // is needed for this case to return true.
            double diff = 1e-6 * Math.Abs(initialValue + value);
            return initialValue == value || initialValue.IsApproximatelyEqualTo(value, diff);
        }
    }
}
