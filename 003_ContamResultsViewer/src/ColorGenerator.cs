/*
 * Builds color palettes for chart series and contours. Generate returns fixed hand-picked lists
 * for one to five colors. For six or more, it uses the six anchors Magenta, Red, Yellow, Green,
 * Cyan and Blue and inserts interpolated colors between neighbouring anchors, so the list stays in
 * hue order. GeneratePositveNegative returns two matched ramps that fade from strong red and
 * strong blue toward white.
 */
using System.Windows.Media;
using System.Collections.Generic;

namespace Contam_Results_Viewer
{
    /// <summary>
    /// This creates a set of unique contrasting colors
    /// used for the chart series.
    /// </summary>
    public class ColorGenerator
    {
        /// <summary>
        /// Returns null, not an empty list, for zero or negative counts; otherwise the list has
        /// exactly numberWanted entries.
        /// </summary>
        public static List<Color> Generate(int numberWanted)
        {
            if (numberWanted < 1)
            {
                return null;
            }

            List<Color> ReturnColors = new List<Color>();

            switch (numberWanted)
            {
                case 1:
                    ReturnColors.Add(Colors.Red);
                    return ReturnColors;
                case 2:
                    ReturnColors.Add(Colors.Red);
                    ReturnColors.Add(Colors.Blue);
                    return ReturnColors;
                case 3:
                    ReturnColors.Add(Colors.Red);
                    ReturnColors.Add(Colors.Yellow);
                    ReturnColors.Add(Colors.Blue);
                    return ReturnColors;
                case 4:
                    ReturnColors.Add(Colors.Red);
                    ReturnColors.Add(Colors.Yellow);
                    ReturnColors.Add(Colors.Green);
                    ReturnColors.Add(Colors.Blue);
                    return ReturnColors;
                case 5:
                    ReturnColors.Add(Colors.Magenta);
                    ReturnColors.Add(Colors.Red);
                    ReturnColors.Add(Colors.Yellow);
                    ReturnColors.Add(Colors.Green);
                    ReturnColors.Add(Colors.Blue);
                    return ReturnColors;
                default:
                    break;
            }

            ReturnColors.Add(Colors.Magenta);
            ReturnColors.Add(Colors.Red);
            ReturnColors.Add(Colors.Yellow);
            ReturnColors.Add(Colors.Green);
            ReturnColors.Add(Colors.Cyan);
            ReturnColors.Add(Colors.Blue);

            if (numberWanted == 6)
            {
                return ReturnColors;
            }

            //For numbers beyond 6
            int NumberPerSegment = (numberWanted - 6) / 5;

            // Colors beyond the six anchors are split over the five gaps between anchors, with the
            // remainder spread symmetrically. For 13 colors there are 7 extra, 1 per gap with
            // remainder 2, giving 1, 2, 1, 2, 1.
            int[] WantedForSegment = new int[5] { NumberPerSegment, NumberPerSegment, NumberPerSegment, NumberPerSegment, NumberPerSegment };

            int Remainder = (numberWanted - 6) % 5;

            switch (Remainder)
            {
                case 1:
                    //This puts one more in the middle
                    WantedForSegment[2] = WantedForSegment[2] + 1;
                    break;
                case 2:
                    //This puts one more in the 2nd and 4th
                    WantedForSegment[1] = WantedForSegment[1] + 1;
                    WantedForSegment[3] = WantedForSegment[3] + 1;
                    break;
                case 3:
                    //This puts one more in the 1st 3rd, and 5th
                    WantedForSegment[0] = WantedForSegment[0] + 1;
                    WantedForSegment[2] = WantedForSegment[2] + 1;
                    WantedForSegment[4] = WantedForSegment[4] + 1;
                    break;
                case 4:
                    //Add to all but the 3rd
                    WantedForSegment[0] = WantedForSegment[0] + 1; 
                    WantedForSegment[1] = WantedForSegment[1] + 1;
                    WantedForSegment[3] = WantedForSegment[3] + 1;
                    WantedForSegment[4] = WantedForSegment[4] + 1;
                    break;
                default:
                    break;
            }



            //Do the first - Magenta to Red
            for (int i = 1; i <= WantedForSegment[0]; i++)
            {
                // Integer division sets the step, so for 2 extras the step is 85 and a is 170,
                // then 85. Each new color is inserted at the same index, ahead of the previous
                // one, so the ramp runs from Magenta toward Red. When a gap holds 255 or more
                // extras, the step is 0 and all its colors are equal.
                byte a = (byte)(255 - 255 / (WantedForSegment[0] + 1) * (i));
                Color WantedColor = Color.FromArgb(255, 255, 0, (byte)(255 - a));
                ReturnColors.Insert(1, WantedColor);
            }

            //Now do the 2nd - Red to Yellow Bright
            int BaseNumber = WantedForSegment[0];
            for (int i = 1; i <= WantedForSegment[1]; i++)
            {
                byte a = (byte)(255 - 255 / (WantedForSegment[1] + 1) * (i));
                Color WantedColor = Color.FromArgb(255, 255, a, 0);
                // Each insert position adds the anchor's index to the count already inserted
                // before it, so each ramp lands directly after its starting anchor; Red sits at
                // index 1 + WantedForSegment[0].
                ReturnColors.Insert(2 + BaseNumber, WantedColor);
            }

            //Now do the 3rd - Yellow to green bright
            BaseNumber = BaseNumber + WantedForSegment[1];
            for (int i = 1; i <= WantedForSegment[2]; i++)
            {
                byte a = (byte)(255 - 255 / (WantedForSegment[2] + 1) * (i));
                Color WantedColor = Color.FromArgb(255, (byte)(255 - a), 255, 0);
                ReturnColors.Insert(3 + BaseNumber, WantedColor);
            }

            //Now do the 4th - Green to Cyan
            BaseNumber = BaseNumber + WantedForSegment[2];
            for (int i = 1; i <= WantedForSegment[3]; i++)
            {
                byte a = (byte)(255 - 255 / (WantedForSegment[3] + 1) * (i));
                Color WantedColor = Color.FromArgb(255, 0, 255, a);
                ReturnColors.Insert(4 + BaseNumber, WantedColor);
            }

            //Now do the 5th - Cyan to Blue
            BaseNumber = BaseNumber + WantedForSegment[3];
            for (int i = 1; i <= WantedForSegment[4]; i++)
            {
                byte a = (byte)(255 - 255 / (WantedForSegment[4] + 1) * (i));
                Color WantedColor = Color.FromArgb(255, 0, (byte)(255 - a), 255);
                ReturnColors.Insert(5 + BaseNumber, WantedColor);
            }


            return ReturnColors;


        }

        /// <summary>
        /// This generates the color series needed for the contours.  It has nothing to do with the 'base' color.
        /// </summary>
        public static void GeneratePositveNegative(int NumberWanted, out List<Color> PosColors, out List<Color> NegColors)
        {
            PosColors = new List<Color>();
            NegColors = new List<Color>();

           //Red to white - pos
            for (int i = 1; i <=         NumberWanted; i++)
            {
                // For 4 colors the step is 51: i = 1 gives a = 204 and the strongest tint (255,
                // 51, 51), while i = 4 gives the palest (255, 204, 204). Neither list reaches pure
                // white or pure red, and zero or negative counts give empty lists.
                byte a = (byte)(255 - 255 / (NumberWanted + 1) * i);
                Color WantedColor = Color.FromArgb(255, 255, (byte)(255 - a), (byte)(255 - a));
                PosColors.Add(WantedColor);

                // The negative ramp applies the same fade to red and green with blue fixed at 255,
                // so index i in both lists has the same strength.
                WantedColor = Color.FromArgb(255, (byte)(255 - a), (byte)(255 - a), 255);
                NegColors.Add(WantedColor);
            }
        }
    }
}
