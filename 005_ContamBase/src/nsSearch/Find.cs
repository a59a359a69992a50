/*
 * Finds where a numbered project item sits in the drawing, returning the grid column, row and
 * level of the first place it is found. FindItemByNumber walks the levels from
 * Project.levels.Bottom upward through LevelAbove and picks its tests by eFndTypes. On any level
 * other than SketchArrays.CurrentLevel it scans that level's Icons list, while on the current
 * level it scans the SketchArrays grids (Sketch, Paths, Ducts, Links, Ctrls) cell by cell. The
 * first match wins and no further level is searched. Paths flagged AHS_R, AHS_O or AHS_X go
 * through FindAHSByImplicitPathNumber and are then searched as FT_AHS items, and FindItem carries
 * the result.
 */
using System;

namespace ContamBase.nsSearch
{
    // A Class for Finding Things
    internal class Find
    {

        //	Find things
        // Static method that takes a number and type to find an object
        public static FindItem FindItemByNumber (int number, eFndTypes type, clsProject Project)
        { 
            // Holds the level being searched; when a match is found it becomes the result's pld,
            // so a returned FindItem names the level the hit came from.
            nsLevel.ILevel LevelFound = null;
            // Each case has the same shape: start at the bottom level, climb, and return on the
            // first match. A case that finds nothing breaks out to the final return null, as does
            // any type value with no case here.
            switch (type) 
            {
                // Matches S_AHS icons on other levels and cells with sketch code 130 on the
                // current level, comparing the wanted number with icn.number or with the Paths
                // grid.
                case eFndTypes.FT_AHS:
                    // Starting at the bottom means that when the same number appears on several
                    // levels, the lowest one is reported.
                    LevelFound = Project.levels.Bottom;
                    // The loop ends when LevelAbove is null, that is, after the top level has been
                    // searched.
                    for (; LevelFound != null; LevelFound = LevelFound.LevelAbove)
                    {
                        // Levels are compared by nr, so the current level is recognised by its
                        // number; for that level the icon list is not read and the grids are
                        // scanned instead.
                        if (LevelFound.nr != Project.SketchArrays.CurrentLevel.nr)
                        {
                            // Icons are checked in list order, and the first icon that passes the
                            // test is returned even if later icons share the number.
                            foreach (nsIcons.clsIcon icn in LevelFound.Icons)
                            {
                                if (icn.icon == nsIcons.clsIcon.S_AHS && icn.number == number)
                                {
                                    // FindCol and FindRow take the icon's own col and row, so icon
                                    // hits and grid hits report positions in the same column-row
                                    // form.
                                    FindItem FnditmRetV = new FindItem();
                                    FnditmRetV.FindCol = icn.col;
                                    FnditmRetV.FindRow = icn.row;
                                    FnditmRetV.pld = LevelFound;
                                    return FnditmRetV;
                                }
                            }
                        }
                        else
                        {
                            // Scans rows 1 to height-1 and, within each row, columns 1 to width-1,
                            // so index 0 in either direction is never examined. The match with the
                            // lowest row, then the lowest column, is returned: with matches at row
                            // 3 col 9 and row 4 col 2, the row 3 cell is reported.
                            for (int row = 1; row <= Project.height - 1; row++)
                            {
                                for (int col = 1; col <= Project.width - 1; col++)
                                {
                                    // Both conditions are needed: the Sketch code selects the kind
                                    // of item and the Paths grid holds the item's number at the
                                    // same cell.
                                    if (Project.SketchArrays.Sketch[row, col] == 130 && Project.SketchArrays.Paths[row, col] == number)
                                    {
                                        FindItem FnditmRetV = new FindItem();
                                        FnditmRetV.FindCol = col;
                                        FnditmRetV.FindRow = row;
                                        // pld is the current level here, because LevelFound is the
                                        // level whose nr matched CurrentLevel.
                                        FnditmRetV.pld = LevelFound;
                                        return FnditmRetV;
                                    }
                                }
                            }
                        }
                    }
                    break;
                // A control is matched either by its own number or as one of the numbers in the
                // block that belongs to a CTRLS icon.
                case eFndTypes.FT_CTL:
                    LevelFound = Project.levels.Bottom;
                    for (; LevelFound != null; LevelFound = LevelFound.LevelAbove)
                    {
                        if (LevelFound.nr != Project.SketchArrays.CurrentLevel.nr)
                        {
                            foreach (nsIcons.clsIcon icn in LevelFound.Icons)
                            {
                                // The range excludes CA_W and includes CTRLI, so any icon code
                                // strictly above the first and up to the second counts as a
                                // control. This test runs before the CTRLS block test, so a direct
                                // number match on the same icon wins.
                                if (icn.icon > nsIcons.clsIcon.CA_W && icn.icon <= nsIcons.clsIcon.CTRLI && icn.number == number)
                                {
                                    FindItem FnditmRetV = new FindItem();
                                    FnditmRetV.FindCol = icn.col;
                                    FnditmRetV.FindRow = icn.row;
                                    FnditmRetV.pld = LevelFound;
                                    return (FnditmRetV);
                                }
                                // A CTRLS icon covers the numbers after icn.number, up to
                                // icn.number plus the size of its sctrle.pnl list. For example,
                                // icn.number 10 with 3 pnl entries matches 11, 12 and 13, but not
                                // 10 or 14.
                                if (icn.icon == nsIcons.clsIcon.CTRLS)
                                {
                                    // Precondition: CtrlList must hold a ct_sup at the CTRLS
                                    // icon's number, or the cast throws.
                                    nsControls.ct_sup Sct = (nsControls.ct_sup)Project.CtrlList[icn.number];
                                    if (icn.number < number && number <= icn.number + Sct.sctrle.pnl.Count)
                                    {
                                        FindItem FnditmRetV = new FindItem();
                                        FnditmRetV.FindCol = icn.col;
                                        FnditmRetV.FindRow = icn.row;
                                        FnditmRetV.pld = LevelFound;
                                        return FnditmRetV;
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int row = 1; row <= Project.height - 1; row++)
                            {
                                for (int col = 1; col <= Project.width - 1; col++)
                                {
                                    // On the current level the Links grid takes the place of the
                                    // icon code, with codes 181 through 189 qualifying, and the
                                    // Ctrls grid holds the control number at that cell.
                                    if (Project.SketchArrays.Links[row, col] > 180 && Project.SketchArrays.Links[row, col] <= 189 && Project.SketchArrays.Ctrls[row, col] == number)
                                    {
                                        FindItem FnditmRetV = new FindItem();
                                        FnditmRetV.FindCol = col;
                                        FnditmRetV.FindRow = row;
                                        FnditmRetV.pld = LevelFound;
                                        return (FnditmRetV);
                                    }
                                    // Cells with link code 187 get the same block test as CTRLS
                                    // icons, taking the base number from the Ctrls grid and the
                                    // block size from the ct_sup found at that number in CtrlList.
                                    if (Project.SketchArrays.Links[row, col] == 187)
                                    {
                                        nsControls.ct_sup Sct = (nsControls.ct_sup)Project.CtrlList[Project.SketchArrays.Ctrls[row, col]];
                                        // Same bounds as the icon branch: the base number is
                                        // excluded and the base plus pnl.Count is included.
                                        if (Project.SketchArrays.Ctrls[row, col] < number && number <= Project.SketchArrays.Ctrls[row, col] + Sct.sctrle.pnl.Count)
                                        {
                                            FindItem FnditmRetV = new FindItem();
                                            FnditmRetV.FindCol = col;
                                            FnditmRetV.FindRow = row;
                                            FnditmRetV.pld = LevelFound;
                                            return (FnditmRetV);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
                // Matches PEXP icons on other levels and sketch code 131 on the current level.
                case eFndTypes.FT_OCC:
                    LevelFound = Project.levels.Bottom;
                    for (; LevelFound != null; LevelFound = LevelFound.LevelAbove)
                    {
                        if (LevelFound.nr != Project.SketchArrays.CurrentLevel.nr)
                        {
                            foreach (nsIcons.clsIcon icn in LevelFound.Icons)
                            {
                                if (icn.icon == nsIcons.clsIcon.PEXP && icn.number == number)
                                {
                                    FindItem FnditmRetV = new FindItem();
                                    FnditmRetV.FindCol = icn.col;
                                    FnditmRetV.FindRow = icn.row;
                                    FnditmRetV.pld = LevelFound;
                                    return (FnditmRetV);
                                }
                            }
                        }
                        else
                        {
                            for (int row = 1; row <= Project.height - 1; row++)
                            {
                                for (int col = 1; col <= Project.width - 1; col++)
                                {
                                    // Sketch code 131 selects the kind and Paths carries the
                                    // number, as in the FT_AHS scan.
                                    if (Project.SketchArrays.Sketch[row, col] == 131 && Project.SketchArrays.Paths[row, col] == number)
                                    {
                                        FindItem FnditmRetV = new FindItem();
                                        FnditmRetV.FindCol = col;
                                        FnditmRetV.FindRow = row;
                                        FnditmRetV.pld = LevelFound;
                                        return (FnditmRetV);
                                    }
                                }
                            }
                        }
                    }
                    break;
                // Matches icon codes 158 through 167 on other levels and Ducts codes in the same
                // span on the current level, compared as plain numbers.
                case eFndTypes.FT_JCT:
                    LevelFound = Project.levels.Bottom;
                    for (; LevelFound != null; LevelFound = LevelFound.LevelAbove)
                    {
                        if (LevelFound.nr != Project.SketchArrays.CurrentLevel.nr)
                        {
                            foreach (nsIcons.clsIcon icn in LevelFound.Icons)
                            {
                                if (icn.icon < 168 && icn.icon > 157 && icn.number == number)
                                {
                                    FindItem FnditmRetV = new FindItem();
                                    FnditmRetV.FindCol = icn.col;
                                    FnditmRetV.FindRow = icn.row;
                                    FnditmRetV.pld = LevelFound;
                                    return (FnditmRetV);
                                }
                            }
                        }
                        else
                        {
                            for (int row = 1; row <= Project.height - 1; row++)
                            {
                                for (int col = 1; col <= Project.width - 1; col++)
                                {
                                    // The kind comes from the Ducts grid, but the number is still
                                    // read from Paths.
                                    if (Project.SketchArrays.Ducts[row, col] < 168 && Project.SketchArrays.Ducts[row, col] > 157 && Project.SketchArrays.Paths[row, col] == number)
                                    {
                                        FindItem FnditmRetV = new FindItem();
                                        FnditmRetV.FindCol = col;
                                        FnditmRetV.FindRow = row;
                                        FnditmRetV.pld = LevelFound;
                                        return (FnditmRetV);
                                    }
                                }
                            }
                        }
                    }
                    break;
                // The braces give this case its own scope for pth, and the case ends with the
                // break inside them.
                case eFndTypes.FT_AFP:
                    {
                        // A path number with no PathList entry ends the search at once, before any
                        // level is visited.
                        if (Project.PathList[number] == null)
                        return null;
                        
                        // Precondition: PathList entries are nsIcons.Path objects, or the cast
                        // throws.
                        nsIcons.Path pth = (nsIcons.Path)Project.PathList[number];
                        // A path flagged AHS_R, AHS_O or AHS_X is located at its AHS. Its number
                        // is mapped to an AHS number and the search restarts as FT_AHS, so the
                        // result points at an S_AHS icon or a sketch code 130 cell rather than at
                        // a path icon.
                        if (pth.AHS_R || pth.AHS_O || pth.AHS_X)
                        {
                            // If no AHS lists the path, this yields 0, and the FT_AHS search then
                            // looks for item number 0.
                            int ahs = FindAHSByImplicitPathNumber(pth.nr, Project);
                            // The recursion goes only one call deep, because the FT_AHS case never
                            // calls back into this one.
                            return FindItemByNumber(ahs, eFndTypes.FT_AHS, Project);
                        }
                        // Paths without those flags use the usual bottom-up walk.
                        LevelFound = Project.levels.Bottom;
                        for (; LevelFound != null; LevelFound = LevelFound.LevelAbove)
                        {
                            if (LevelFound.nr != Project.SketchArrays.CurrentLevel.nr)
                            {
                                foreach (nsIcons.clsIcon icn in LevelFound.Icons)
                                {
                                    // Accepts icon codes strictly between WL_NESW and NOTE, or
                                    // strictly between NOTE and S_AHS; NOTE and both outer bounds
                                    // are excluded. The number is compared only once the code
                                    // falls into one of these two spans.
                                    if ((icn.icon < nsIcons.clsIcon.S_AHS && icn.icon > nsIcons.clsIcon.NOTE) || (icn.icon < nsIcons.clsIcon.NOTE && icn.icon > nsIcons.clsIcon.WL_NESW))
                                    {
                                        if (icn.number == number)
                                        {
                                            FindItem FnditmRetV = new FindItem();
                                            FnditmRetV.FindCol = icn.col;
                                            FnditmRetV.FindRow = icn.row;
                                            FnditmRetV.pld = LevelFound;
                                            return (FnditmRetV);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                for (int row = 1; row <= Project.height - 1; row++)
                                {
                                    for (int col = 1; col <= Project.width - 1; col++)
                                    {
                                        // The grid test has the same two-span shape with numeric
                                        // bounds: codes 23 through 41 and 43 through 129, which
                                        // leaves out 42.
                                        if ((Project.SketchArrays.Sketch[row, col] < 130 && Project.SketchArrays.Sketch[row, col] > 42) || (Project.SketchArrays.Sketch[row, col] < 42 && Project.SketchArrays.Sketch[row, col] > 22))
                                        {
                                            if (Project.SketchArrays.Paths[row, col] == number)
                                            {
                                                FindItem FnditmRetV = new FindItem();
                                                FnditmRetV.FindCol = col;
                                                FnditmRetV.FindRow = row;
                                                FnditmRetV.pld = LevelFound;
                                                return (FnditmRetV);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }
                // A segment is found either by its own duct code or through a junction whose dd
                // segment has the wanted number.
                case eFndTypes.FT_SEG:
                    LevelFound = Project.levels.Bottom;
                    for (; LevelFound != null; LevelFound = LevelFound.LevelAbove)
                    {
                        if (LevelFound.nr != Project.SketchArrays.CurrentLevel.nr)
                        {
                            foreach (nsIcons.clsIcon icn in LevelFound.Icons)
                            {
                                // Icon codes 154 through 157 count as segments.
                                if (icn.icon < 158 && icn.icon > 153 && icn.number == number)
                                {
                                    FindItem FnditmRetV = new FindItem();
                                    FnditmRetV.FindCol = icn.col;
                                    FnditmRetV.FindRow = icn.row;
                                    FnditmRetV.pld = LevelFound;
                                    return (FnditmRetV);
                                }
                                // For these three junction icon kinds, the junction is looked up
                                // in JctList by matching its nr to the icon number, and then its
                                // dd segment is compared with the wanted number. The reported
                                // position is that of the junction icon, not of a segment icon.
                                if (icn.icon == nsIcons.clsIcon.IOJ_CB || icn.icon == nsIcons.clsIcon.JCT_CB || icn.icon == nsIcons.clsIcon.JCT_CAB)
                                {
                                    // JctList is read at indices 1 to Count, and null entries are
                                    // passed over before nr is read.
                                    for (int i = 1; i <= Project.JctList.Count; i++)
                                    {
                                        if (Project.JctList[i] != null && Project.JctList[i].nr == icn.number)
                                        {
                                            // This finds the Segment attached to the valve
                                            if (Project.JctList[i] != null && Project.JctList[i].dd != null && Project.JctList[i].dd.nr == number)
                                            {
                                                FindItem FnditmRetV = new FindItem();
                                                FnditmRetV.FindCol = icn.col;
                                                FnditmRetV.FindRow = icn.row;
                                                FnditmRetV.pld = LevelFound;
                                                return (FnditmRetV);
                                            }
                                            // The break stops the JctList scan after the first
                                            // junction with this nr, whether or not its dd
                                            // matched, so a later entry with the same nr is never
                                            // checked.
                                            break;
                                        }
                                    }

                                }
                            }
                        }
                        else
                        {
                            for (int row = 1; row <= Project.height - 1; row++)
                            {
                                for (int col = 1; col <= Project.width - 1; col++)
                                {
                                    // Ducts codes 154 through 157 are segments on the current
                                    // level, with their numbers read from Paths as for other
                                    // kinds.
                                    if (Project.SketchArrays.Ducts[row, col] < 158 && Project.SketchArrays.Ducts[row, col] > 153 && Project.SketchArrays.Paths[row, col] == number)
                                    {
                                        FindItem FnditmRetV = new FindItem();
                                        FnditmRetV.FindCol = col;
                                        FnditmRetV.FindRow = row;
                                        FnditmRetV.pld = LevelFound;
                                        return (FnditmRetV);
                                    }
                                    // Ducts codes 164, 160 and 161 take the junction route, with
                                    // the Paths value at the cell used as the junction nr to look
                                    // up in JctList.
                                    if (Project.SketchArrays.Ducts[row, col] == 164 || Project.SketchArrays.Ducts[row, col] == 160 || Project.SketchArrays.Ducts[row, col] == 161)
                                    {
                                        for (int i = 1; i <= Project.JctList.Count; i++)
                                        {
                                            // Only the Paths value is matched against junction nr;
                                            // the Ducts code decides just whether this lookup runs
                                            // at all.
                                            if (Project.JctList[i] != null && Project.JctList[i].nr == Project.SketchArrays.Paths[row, col])
                                            {
                                                // This finds the Segment attached to the valve
                                                if (Project.JctList[i] != null && Project.JctList[i].dd != null && Project.JctList[i].dd.nr == number)
                                                {
                                                    FindItem FnditmRetV = new FindItem();
                                                    FnditmRetV.FindCol = col;
                                                    FnditmRetV.FindRow = row;
                                                    FnditmRetV.pld = LevelFound;
                                                    return (FnditmRetV);
                                                }
                                                // As in the icon branch, only the first JctList
                                                // entry with this nr is checked.
                                                break;
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                    break;
                // Matches CONT_SS icons on other levels and sketch code 133 on the current level.
                case eFndTypes.FT_SRC:
                    LevelFound = Project.levels.Bottom;
                    for (; LevelFound != null; LevelFound = LevelFound.LevelAbove)
                    {
                        if (LevelFound.nr != Project.SketchArrays.CurrentLevel.nr)
                        {
                            foreach (nsIcons.clsIcon icn in LevelFound.Icons)
                            {
                                if (icn.icon == nsIcons.clsIcon.CONT_SS && icn.number == number)
                                {
                                    FindItem FnditmRetV = new FindItem();
                                    FnditmRetV.FindCol = icn.col;
                                    FnditmRetV.FindRow = icn.row;
                                    FnditmRetV.pld = LevelFound;
                                    return (FnditmRetV);
                                }
                            }
                        }
                        else
                        {
                            for (int row = 1; row <= Project.height - 1; row++)
                            {
                                for (int col = 1; col <= Project.width - 1; col++)
                                {
                                    if (Project.SketchArrays.Sketch[row, col] == 133 && Project.SketchArrays.Paths[row, col] == number)
                                    {
                                        FindItem FnditmRetV = new FindItem();
                                        FnditmRetV.FindCol = col;
                                        FnditmRetV.FindRow = row;
                                        FnditmRetV.pld = LevelFound;
                                        return (FnditmRetV);
                                    }
                                }
                            }
                        }
                    }
                    break;
                // Zones are matched by a ZONE_ST icon or a sketch code 5 cell carrying the number.
                // When the zone's SYS_N flag is set, an AHS whose zone_r or zone_s refers to that
                // zone also counts, and the AHS position is returned instead.
                case eFndTypes.FT_ZON:
                    LevelFound = Project.levels.Bottom;
                    for (; LevelFound != null; LevelFound = LevelFound.LevelAbove)
                    {
                        if (LevelFound.nr != Project.SketchArrays.CurrentLevel.nr)
                        {
                            foreach (nsIcons.clsIcon icn in LevelFound.Icons)
                            {
                                if (icn.icon == nsIcons.clsIcon.ZONE_ST && icn.number == number)
                                {
                                    FindItem FnditmRetV = new FindItem();
                                    FnditmRetV.FindCol = icn.col;
                                    FnditmRetV.FindRow = icn.row;
                                    FnditmRetV.pld = LevelFound;
                                    return (FnditmRetV);
                                }
                                // The && chain short-circuits, so the AHS is read only after the
                                // zone exists, has SYS_N set, and the icon is an S_AHS.
                                if (Project.ZoneList[number] != null && Project.ZoneList[number].SYS_N && icn.icon == nsIcons.clsIcon.S_AHS)
                                {
                                    // AHS numbers become AhsList positions by subtracting one,
                                    // which relies on AhsList.Values holding AHS number n at
                                    // position n-1. zone_r and zone_s are each used as a ZoneList
                                    // key, and the referenced zone's nr is compared with the
                                    // wanted number. For example, icn.number 2 reads Values[1],
                                    // and if its zone_s names a zone whose nr equals number, the
                                    // S_AHS icon is returned.
                                    if ((Project.ZoneList[Project.AhsList.Values[icn.number - 1].zone_r] != null
                                        && Project.ZoneList[Project.AhsList.Values[icn.number - 1].zone_r].nr == number) ||
                                      (Project.ZoneList[Project.AhsList.Values[icn.number - 1].zone_s] != null
                                      && Project.ZoneList[Project.AhsList.Values[icn.number - 1].zone_s].nr == number))
                                    {
                                        FindItem FnditmRetV = new FindItem();
                                        FnditmRetV.FindCol = icn.col;
                                        FnditmRetV.FindRow = icn.row;
                                        FnditmRetV.pld = LevelFound;
                                        return (FnditmRetV);

                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int row = 1; row <= Project.height - 1; row++)
                            {
                                for (int col = 1; col <= Project.width - 1; col++)
                                {
                                    // A cell with sketch code 5 and the zone number in Paths marks
                                    // the zone on the current level.
                                    if (Project.SketchArrays.Sketch[row, col] == 5 && Project.SketchArrays.Paths[row, col] == number)
                                    {
                                        FindItem FnditmRetV = new FindItem();
                                        FnditmRetV.FindCol = col;
                                        FnditmRetV.FindRow = row;
                                        FnditmRetV.pld = LevelFound;
                                        return (FnditmRetV);
                                    }
                                    // On the current level the AHS number comes from the Paths
                                    // grid at a sketch code 130 cell, and then goes through the
                                    // same position-minus-one lookup as in the icon branch.
                                    if (Project.ZoneList[number] != null && Project.ZoneList[number].SYS_N && Project.SketchArrays.Sketch[row, col] == 130)
                                    {
                                        if ((Project.ZoneList[Project.AhsList.Values[Project.SketchArrays.Paths[row, col] - 1].zone_r] != null
                                            && Project.ZoneList[Project.AhsList.Values[Project.SketchArrays.Paths[row, col] - 1].zone_r].nr == number) ||
                                          (Project.ZoneList[Project.AhsList.Values[Project.SketchArrays.Paths[row, col] - 1].zone_s] != null
                                          && Project.ZoneList[Project.AhsList.Values[Project.SketchArrays.Paths[row, col] - 1].zone_s].nr == number))
                                        {
                                            FindItem FnditmRetV = new FindItem();
                                            FnditmRetV.FindCol = col;
                                            FnditmRetV.FindRow = row;
                                            FnditmRetV.pld = LevelFound;
                                            return (FnditmRetV);

                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
                // Matches NOTE icons on other levels and sketch code 42 on the current level.
                case eFndTypes.FT_NOT:
                    LevelFound = Project.levels.Bottom;
                    for (; LevelFound != null; LevelFound = LevelFound.LevelAbove)
                    {
                        if (LevelFound.nr != Project.SketchArrays.CurrentLevel.nr)
                        {
                            foreach (nsIcons.clsIcon icn in LevelFound.Icons)
                            {
                                if (icn.icon == nsIcons.clsIcon.NOTE && icn.number == number)
                                {
                                    FindItem FnditmRetV = new FindItem();
                                    FnditmRetV.FindCol = icn.col;
                                    FnditmRetV.FindRow = icn.row;
                                    FnditmRetV.pld = LevelFound;
                                    return (FnditmRetV);
                                }
                            }
                        }
                        else
                        {
                            for (int row = 1; row <= Project.height - 1; row++)
                            {
                                for (int col = 1; col <= Project.width - 1; col++)
                                {
                                    if (Project.SketchArrays.Sketch[row, col] == 42 && Project.SketchArrays.Paths[row, col] == number)
                                    {
                                        FindItem FnditmRetV = new FindItem();
                                        FnditmRetV.FindCol = col;
                                        FnditmRetV.FindRow = row;
                                        FnditmRetV.pld = LevelFound;
                                        return (FnditmRetV);
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
            // Reached when no level matched, or when the type has no case above.
            return null;
        }
        /// <summary>
        /// Maps a path number to the AHS that uses it as path_r, path_x or path_s. It checks the
        /// AHS entries in AhsList order and those three fields in that order, returns the first
        /// hit's nr, and returns 0 when nothing matches or AhsList is empty.
        /// </summary>
        private static int FindAHSByImplicitPathNumber (int ipnr, clsProject Project)
        {
            // i runs from 1 to Count while Values is read at i - 1, so positions 0 through Count-1
            // are each visited once.
            for (int i = 1; i <= Project.AhsList.Count; i++)
            {
                nsIcons.AHSystem ahs = Project.AhsList.Values[i - 1];
                if (ahs.path_r == ipnr)
                    return (ahs.nr);
                if (ahs.path_x == ipnr)
                    return (ahs.nr);
                if (ahs.path_s == ipnr)
                    return (ahs.nr);
            }
            return (0);

        }
    }

    /// <summary>
    /// Result of a search: the grid position and the level where the item was found.
    /// </summary>
    internal class FindItem
    {
        public FindItem next;
        /// <summary>
        /// Column index in the level's grid, taken from an icon's col or from the scanning loop.
        /// </summary>
        public int FindCol;
        /// <summary>
        /// Row index, set the same way as FindCol.
        /// </summary>
        public int FindRow;

        /// <summary>
        /// Level the item was found on; for hits on the current level, this is the level whose nr
        /// equals SketchArrays.CurrentLevel.nr.
        /// </summary>
        public nsLevel.ILevel pld;

    }
}
