/*
 * Builds the colored legend bands used to display results. Each Range holds a lower bound in base
 * units and exposes it as bindable text in the chosen units, along with a brush.
 * Ranges.CreateRanges splits Min..Max into NumberOfRanges bands with linear or Log10 spacing, and
 * CreatePresureRanges mirrors bands around zero from Max down to -Max. Both methods return the
 * bands ordered from the highest bound to the lowest. Each band gets its converter delegate before
 * its units and bound, so the display string can be computed as those are set.
 */
namespace Contam_Results_Viewer
{
    using ContamBase.nsElements;
    using ContamBase.nsUnits;
    using MVVMClasses.nsViewModel;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Media;

    public class Range : ViewModelBase
    {
        /// <summary>
        /// When set, the Units and Bottom setters copy this into
        /// ConcentrationConverter.SpeciesForConversion before converting. When it is null, that
        /// setting is left as it was.
        /// </summary>
        public ISpecies SpeciesForConversion;
        /// <summary>
        /// Assign this before Units or Bottom, because both setters invoke it immediately and
        /// invoking a null delegate throws NullReferenceException.
        /// </summary>
        public ContamBase.nsUnits.UnitConverterBase.UnitConverterFunction UnitConverterFunction;

        private short units;
        private double bottom;
        private string bottomString;
        private Color posColor;
        private SolidColorBrush posBrush;
        private SolidColorBrush negBrush;

        /// <summary>
        /// Creates a copy of this class.
        /// </summary>
        /// <returns>A copy of this class.</returns>
        public Range Copy()
        {
            // Initializer assignments run in the listed order, so the converter and species are in
            // place before Units and Bottom convert. Setting PosColor builds a fresh brush for the
            // copy.
            return new Range
            {
                UnitConverterFunction = this.UnitConverterFunction,
                SpeciesForConversion = this.SpeciesForConversion,
                Units = this.Units,
                Bottom = this.Bottom,
                PosColor = this.PosColor
            };
        }

        /// <summary>
        /// Flow Units, Temperature Units, Pressures Units, Concentration Units.
        /// </summary>
        public short Units
        {
            get
            {
                return this.units;
            }
            set
            {
                this.units = value;
                if (SpeciesForConversion != null)
                {
                    ConcentrationConverter.SpeciesForConversion = this.SpeciesForConversion;
                }
                // The bound stays in base units and only the text is converted, so changing Units
                // re-renders the same bottom in the new unit.
                this.BottomString = NumberFormater.Format( UnitConverterFunction(this.bottom, this.Units, UnitDirection.base_to_non_base));
            }
        }

        /// <summary>
        /// The concentration/heat/pressure value.
        /// </summary>
        public double Bottom
        {
            get
            {
                return this.bottom;
            }
            set
            {
                this.bottom = value;
                if (SpeciesForConversion != null)
                {
                    ConcentrationConverter.SpeciesForConversion = this.SpeciesForConversion;
                }
                this.BottomString = NumberFormater.Format(UnitConverterFunction(this.bottom, this.Units, UnitDirection.base_to_non_base));
                this.OnPropertyChanged("Bottom");
            }
        }

        public string BottomString
        {
            get { return this.bottomString; }
            set
            {
                this.bottomString = value;
                this.OnPropertyChanged("BottomString");
            }
        }

        public Color PosColor
        {
            get
            {
                return this.posColor;
            }
            set
            {
                this.posColor = value;
                // Each color change creates a new SolidColorBrush, and assigning it through
                // PosBrush raises that property's change notification.
                this.PosBrush = new SolidColorBrush(this.PosColor);
            }
        }

        public SolidColorBrush PosBrush
        {
            get
            {
                return this.posBrush;
            }
            set
            {
                this.posBrush = value;
                this.OnPropertyChanged("PosBrush");
            }
        }

        public SolidColorBrush NegBrush
        {
            get
            {
                return this.negBrush;
            }
            set
            {
                this.negBrush = value;
                this.OnPropertyChanged("NegBrush");
            }
        }
    }

    public class Ranges
    {
        /// <summary>
        /// Selects how the factory methods space band bounds between the extremes.
        /// </summary>
        public enum Scaling : int
        {
            Linear = 0,
            Log10 = 1
        }
        public static float LowestDensity = 1.0f;
        public static float HighestDensity = 2.0f;

        public static float LowestTemp = 183.0f;
        public static float HighestTemp = 329.0f;

        public Ranges()
        {
        }

        /// <summary>
        /// Returns NumberOfRanges + 1 bands, top first: one starting at Max, then one bound for
        /// each i from N-1 down to 0. Linear example: Max 10, Min 0, N 5 gives 10, 8, 6, 4, 2, 0.
        /// </summary>
        public static ObservableCollection<Range> CreateRanges(double Max, double Min, Scaling Scaling, int NumberOfRanges, ISpecies Contam, 
            UnitConverterBase.UnitConverterFunction ConvertFunction, short Units)
        {
            double linearSpacer = 0;
            double logSpacer = 0;
            double value = 0;
            double scale = 0;

            ObservableCollection<Range> allRanges = new ObservableCollection<Range>();

            if (Scaling == Scaling.Linear)
            {
                linearSpacer = (Max - Min) / (NumberOfRanges);
            }
            else
            {
                // scale maps one linear step to 100, so (Max - Min) * scale equals 100N and
                // logSpacer equals (log10(100N) + 1) / N. The exponent logSpacer * i - 1 then runs
                // from -1 at i = 0 to log10(100N) at i = N, where 10^exponent / scale equals Max -
                // Min.
                scale = 100 / ((Max - Min) / NumberOfRanges);
                logSpacer = (float)(Math.Log10((Max - Min)*scale)+1)/NumberOfRanges;
            }

            // N + 1 colors: index 0 for the Max band, and indexes 1..N for the loop bands in
            // descending order.
            List<System.Windows.Media.Color> colors = ColorGenerator.Generate(NumberOfRanges+1);

            Range high = new Range();
            high.PosColor = colors[0];
            if (Contam != null)
            {
                high.SpeciesForConversion = Contam;
            }
            high.UnitConverterFunction = ConvertFunction;
            // Converter and species are set before Units and Bottom because each of those setters
            // converts at once.
            high.Units = Units;
            high.Bottom = Max;
            allRanges.Add(high);

            // The byte cast keeps N - 1 unchanged only for N between 1 and 256.
            for (int i = (byte)(NumberOfRanges - 1); i >= 0; i--)
            {
                Range r = new Range();
                r.PosColor = colors[NumberOfRanges - i];
                if (Contam != null)
                {
                    r.SpeciesForConversion = Contam;
                }
                r.UnitConverterFunction = ConvertFunction;
                r.Units = Units;
                if (Scaling == Scaling.Linear)
                {
                    r.Bottom = (linearSpacer * i) + Min;
                }
                else
                {
                    // At i = 0 the formula would give Min + 0.1 / scale, so the lowest bound is
                    // pinned to exactly Min.
                    if (i == 0) //case that avoids problems with log
                    {
                        r.Bottom = Min;
                    }
                    else
                    {
                        // Example with Max 10, Min 0, N 5: scale is 50 and logSpacer is about
                        // 0.7398. i = 4 gives 10^1.959 ≈ 91.0, so the bottom is ≈ 1.82; i = 3
                        // gives ≈ 0.33, i = 2 ≈ 0.060, and i = 1 ≈ 0.011.
                        value = logSpacer * i - 1;
                        // The power is rounded to single precision before dividing by scale.
                        double convertedValue = Convert.ToSingle(Math.Pow(10, value));
                        r.Bottom = convertedValue/scale+Min;
                    }
                }

                allRanges.Add(r);
            }

            return allRanges;
        }

        /// <summary>
        /// Builds 2N + 1 bands symmetric about zero, ordered from Max down to -Max, with Min fixed
        /// at 0. Linear example with Max 10, N 5: 10, 8, 6, 4, 2, 0, -2, -4, -6, -8, -10.
        /// </summary>
        public static ObservableCollection<Range> CreatePresureRanges(double Max, Scaling Scaling, int NumberOfRanges, UnitConverterBase.UnitConverterFunction ConvertFunction, short Units)
        {
            double linearSpacer = 0;
            double logSpacer = 0;
            double value = 0;
            double scale = 0;    

            ObservableCollection<Range> allRanges = new ObservableCollection<Range>();

            if (Scaling == Scaling.Linear)
            {
                linearSpacer = Max / (NumberOfRanges);
            }
            else
            {
                // Same log scheme as CreateRanges with Min taken as 0.
                scale = 100 / (Max / NumberOfRanges);
                logSpacer = (float)(Math.Log10(Max * scale) + 1) / NumberOfRanges;
            }

            List<System.Windows.Media.Color> posColor;
            List<System.Windows.Media.Color> negColor = null;
            // posColor colors the Max band and the bands down to zero; negColor colors the bands
            // below zero.
            ColorGenerator.GeneratePositveNegative(NumberOfRanges + 1, out posColor, out negColor);

            Range high = new Range();
            high.PosColor = posColor[0];
            high.UnitConverterFunction = ConvertFunction;
            high.Units = Units;
            high.Bottom = Max;
            allRanges.Add(high);

            for (int i = (byte)(NumberOfRanges - 1); i >= 0; i--)
            {
                Range r = new Range();
                r.PosColor = posColor[NumberOfRanges - i];
                r.UnitConverterFunction = ConvertFunction;
                r.Units = Units;
                if (Scaling == Scaling.Linear)
                {
                    r.Bottom = (linearSpacer * i);
                }
                else
                {
                    if (i == 0) //case that avoids problems with log
                    {
                        // Pins the lowest positive band to exactly 0 rather than 0.1 / scale.
                        r.Bottom = 0;
                    }
                    else
                    {
                        value = logSpacer * i - 1;
                        double convertedValue = Convert.ToSingle(Math.Pow(10, value));
                        r.Bottom = convertedValue/scale;
                    }
                }

                allRanges.Add(r);
            }

            // Mirrors the positive bounds for i = 1..N-1 in ascending i, so the bounds keep
            // falling. i = 0 is skipped because the zero band already exists. Colors come from
            // negColor indexes N-1 down to 1 and are stored in PosColor.
            for (int i = 1; i < (byte)NumberOfRanges; i++)
            {
                Range r = new Range();
                r.PosColor = negColor[NumberOfRanges - i];
                r.UnitConverterFunction = ConvertFunction;
                r.Units = Units;
                if (Scaling == Scaling.Linear)
                {
                    r.Bottom = -(linearSpacer * i);
                }
                else
                {
                    value = logSpacer * i - 1;
                    double convertedValue = Convert.ToSingle(Math.Pow(10, value));
                    r.Bottom = -(convertedValue/scale);
                }

                allRanges.Add(r);
            }

            // The closing band at -Max takes negColor[0], matching posColor[0] at Max.
            Range low = new Range();
            low.PosColor = negColor[0];
            low.UnitConverterFunction = ConvertFunction;
            low.Units = Units;
            low.Bottom = -Max;
            allRanges.Add(low);

            return allRanges;
        }
    }
}
