using ContamBase.nsIcons;
using System.Collections.Generic;

namespace ContamBase.nsLevel
{
    /// <summary>
    /// A level is defined as a set of Icons on a floor
    /// The project has a collection of levels that are all connected via the LevelAbove pointers - down to the previous one in the chain
    /// </summary>
    public interface ILevel
    {
        List<clsIcon> Icons { get; }
        ILevel LevelAbove { get; set; }
        ILevel LevelBelow { get; set; }

        int nr { get; set; }
        string Name { get; set; }
        float Delht { get; set; }
        float Refht { get; set; }
        short U_r { get; set; }
        short U_d { get; set; }

        ILevel CreateNew();
    }
}
