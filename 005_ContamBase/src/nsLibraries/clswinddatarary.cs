/*
 * Reads and saves the wind pressure profile section of a PRJ file with one routine, wind, which
 * runs the same field sequence in either direction through clsPrjFields.
 */
using System;
using System.IO;
using ContamBase.nsElements;

namespace ContamBase.nsLibraries
{
    /// <summary>
    /// The wind pressure profiles of a project, numbered as they are in the PRJ file.
    /// </summary>
    public class clswinddatarary
    {
        private SortedElementList<ElementName, WindPressureProfile> wppList = new SortedElementList<ElementName, WindPressureProfile>();

        public int NumberOfWPProfiles { get { return wppList.Count; } }

        public WindPressureProfile GetWPProfileByNumber(int number)
        {
            return wppList.GetByNumber(number);
        }

        public void wind_read(clsBribemexReader reader)
        {
            wind(new clsPrjFields(reader, "wind pressure profiles"));
        }

        public void wind_save(StreamWriter writer)
        {
            wind(new clsPrjFields(writer, "wind pressure profiles"));
        }

        /// <summary>
        /// Each profile: number, points, type, name, description, then the points (azimuth coefficient).
        /// </summary>
        private void wind(clsPrjFields x)
        {
            // Saving writes the list's count; reading ignores it and takes the count from the
            // file.
            int n = x.Start(wppList.Count, "! # npts type name");
            for (int i = 1; i <= n; i++)
            {
                // Reading fills a fresh profile; saving takes the existing one by its number.
                WindPressureProfile wp = x.Saving ? wppList.GetByNumber(i) : new WindPressureProfile();
                x.Number(i);
                // When reading, the point count comes from the file, so the loop runs that many
                // times.
                int npts = x.S((short)wp.azm.Count);
                wp.type = x.S(wp.type);
                x.Names(wp);
                for (int j = 0; j < npts; j++)
                {
                    // Reading grows both lists by one zero so the indexed assignments below have a
                    // slot to fill.
                    if (!x.Saving)
                    {
                        wp.azm.Add(0.0f);
                        wp.coef.Add(0.0f);
                    }
                    wp.azm[j] = x.F(wp.azm[j]);
                    wp.coef[j] = x.F(wp.coef[j]);
                    x.NL();
                }
                // Only a profile read from the file is new, so only then does it go into the list.
                if (!x.Saving)
                {
                    wppList.Add(wp.NameElement, wp);
                }
            }
            x.End();
        }
    }
}
