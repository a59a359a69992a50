using System.Globalization;
using System.Windows.Controls;

namespace nsValidationClasses
{
    /// <summary>
    /// Accepts text that reads as a double, optionally within a range: at most max, and
    /// not less than min (MinMode.lessThan).
    /// </summary>
    public class DoubleValidationRule : ValidationRule
    {
        public enum MinMode
        {
            lessThan
        }

        double max = double.MaxValue;
        double min = double.MinValue;
        MinMode minMode = MinMode.lessThan;

        public DoubleValidationRule()
        {
        }

        public DoubleValidationRule(double max, double min, MinMode minMode)
        {
            this.max = max;
            this.min = min;
            this.minMode = minMode;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            double d;
            if (!double.TryParse(value as string, NumberStyles.Float, cultureInfo, out d))
                return new ValidationResult(false, "Not a valid number.");
            if (d > max)
                return new ValidationResult(false, "The value must not be greater than " + max + ".");
            if (d < min)
                return new ValidationResult(false, "The value must be at least " + min + ".");
            return ValidationResult.ValidResult;
        }
    }

    /// <summary>
    /// Accepts text that reads as a whole number.
    /// </summary>
    public class Int32ValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            int i;
            if (!int.TryParse(value as string, NumberStyles.Integer, cultureInfo, out i))
                return new ValidationResult(false, "Not a valid whole number.");
            return ValidationResult.ValidResult;
        }
    }

    /// <summary>
    /// Accepts an angle in degrees, from 0 to 360.
    /// </summary>
    public class AngleValidationRule : DoubleValidationRule
    {
        public AngleValidationRule() : base(360, 0, MinMode.lessThan)
        {
        }
    }
}
