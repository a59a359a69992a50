/*
 * Keeps one building level: its icons, its reference elevation and height with their unit codes,
 * and links to the levels above and below, which the constructor leaves unset.
 */
using ContamBase.nsIcons;
using System.Collections.Generic;

namespace ContamBase.nsLevel
{
    /// <summary>
    /// A level of the building: the icons on its floor, its reference elevation and height
    /// </summary>
    public class clsLevel : ILevel
    {
        public List<clsIcon> Icons { get; }
        public ILevel LevelAbove { get; set; }
        public ILevel LevelBelow { get; set; }

        public int nr { get; set; }
        public string Name { get; set; }
        public float Delht { get; set; }
        public float Refht { get; set; }
        public short U_r { get; set; }
        public short U_d { get; set; }

        public clsLevel(int nr, string Name, float refht, float delht, short u_r, short u_d)
        {
            Icons = new List<clsIcon>();
            this.nr = nr;
            this.Name = Name;
            Refht = refht;
            Delht = delht;
            U_r = u_r;
            U_d = u_d;
        }

        public ILevel CreateNew()
        {
            // Returns a blank level with number 0, an empty name and zero heights and unit codes,
            // using none of this level's values.
            return new clsLevel(0, "", 0.0F, 0.0F, 0, 0);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
