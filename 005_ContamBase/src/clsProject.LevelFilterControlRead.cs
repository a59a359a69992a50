/*
 * Reads the level, filter, control-node and super-control-element sections of a project file
 * through a clsBribemexReader and rebuilds the project's in-memory lists from them. Each reader
 * takes a count, then that many numbered records whose numbers should run 1, 2, 3 in order, then
 * checks an end-of-section marker against UNK. Control nodes are read in two passes. ctrl_read
 * stores cross-references as integer numbers. ctrl_ptrs, or ctrlse_ptrs for the nodes inside one
 * super element, later turns those numbers into object references and counts how many icons point
 * at each node. Super elements must be read before the main control list, because a "sup" node
 * looks its element up in sctrleList while it is being read.
 */
using ContamBase.nsElements;
using ContamBase.nsElements.nsFilterElements;
using ContamBase.nsLevel;
using ContamBase.nsControls;
using ContamBase.nsIcons;
using ContamBase.nsLibraries;
using ContamBase.nsTime;
using System;
using System.Collections.Generic;

namespace ContamBase
{
    public partial class clsProject
    {
        /// <summary>
        /// Rebuilds the levels collection from the file, bottom to top. Each level record gives its
        /// number, elevation, height, icon count, two unit codes and name, and is followed by one
        /// line per icon. Levels are linked to their neighbours as they are read, so file order
        /// decides which level sits above which.
        /// </summary>
        private void level_read(clsBribemexReader FileReader)
        {
            // levelAbove holds the level read just before, which is the one directly below the
            // level being built; it is null while the first record is read.
            nsLevel.ILevel levelAbove = null;
            nsLevel.ILevel levelNew = null;
            // Clearing first makes a reload replace the existing levels rather than append to
            // them.
            levels.Clear();
            // A count of zero skips the loop and goes straight to the end-of-section check.
            int NumberOfLevels = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Number of Levels", "Levels");
            for (int lnr = 1; lnr <= NumberOfLevels; lnr++)
            {
                int levelNumber = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "Level Number", "Levels");
                // Level numbers must match their 1-based position in the file. A mismatch is
                // reported, but the number read from the file is still the one given to the level.
                if (levelNumber != lnr)
                {
                    MessagePasser.RaiseAndLogError((int)MessageType.ERROR, "Level number mis-match: " + lnr + " != " + levelNumber);
                }

                // These nextword reads take consecutive words from the level's record line, so
                // their order must match the file layout exactly.
                var levelElevation = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "Elevation", "Level");
                float levelHeight = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "Height", "Level");
                int levelNumIcons = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Number of Icons", "Level");
                short ul = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "Elevation units", "Level");
                short uh = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "Height units", "Level");
                var levelName = FileReader.ReadString(clsBribemexReader.ReadTypes.nextword);
                // With no prototype object, a plain clsLevel is built from the values read.
                // Otherwise LevelObjectToUse.CreateNew() supplies the level object and the same
                // six values are set on it one property at a time.
                if (LevelObjectToUse == null)
                {
                    levelNew = new clsLevel(levelNumber, levelName, levelElevation, levelHeight, ul, uh);
                }
                else
                {
                    levelNew = LevelObjectToUse.CreateNew();
                    levelNew.nr = levelNumber;
                    levelNew.Name = levelName;
                    levelNew.Refht = levelElevation;
                    levelNew.Delht = levelHeight;
                    levelNew.U_r = ul;
                    levelNew.U_d = uh;
                }
                // Links both directions: the previous level gets this one as LevelAbove, and this
                // one gets the previous level as LevelBelow. The first level read gets no
                // LevelBelow here.
                if (levelAbove != null)
                {
                    levelAbove.LevelAbove = levelNew;
                    levelNew.LevelBelow = levelAbove;
                }

                // Counts down from levelNumIcons only to repeat the read that many times; icons
                // are still appended in file order.
                for (int licount = levelNumIcons; licount > 0; licount += -1)
                {
                    // Each icon starts a new line whose words are type, column, row and number.
                    int t = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "Type", "Icon");
                    byte type = (byte)t;
                    short col = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "Column", "Level");
                    short row = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "Row", "Level");
                    int num = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Number", "Icon");
                    // The clsIcon constructor takes row before column, while the file gives column
                    // first.
                    var icon = new clsIcon(type, num, row, col);
                    levelNew.Icons.Add(icon);
                }
                // Each new level is put on top, so when the loop ends the record read first is at
                // the bottom of the building.
                levels.AddToTopOfBuilding(levelNew);
                levelAbove = levelNew;
            }

            // Every section ends with a line whose first word must equal UNK. Any other value
            // means the counts read above did not match the data.
            if (FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "End of Section", "Level") != UNK)
            {
                MessagePasser.RaiseError(2, "PRJ read error in level_read");
            }
        }

        /// <summary>
        /// Rebuilds filterList. Each filter record names a filter element by number and then gives
        /// its loadings. A simple element gets one loading set. When elemcount is greater than one,
        /// there is one set per sub-element. Each set holds a total loading and a list of
        /// per-species loadings on the lines that follow.
        /// </summary>
        private void filter_read(clsBribemexReader FileReader)
        {
            filterList.Clear();
            int NumberOfFilters = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "Number of filters", "filter data");
            int filterElementNr;
            for (int fi_nr = 1; fi_nr <= NumberOfFilters; fi_nr++)
            {
                int filterNumber = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "filter number", "filter data");
                // The Filter is built with the number read from the file, even when that number
                // does not match its position.
                var filter = new Filter(filterNumber);
                if (filterNumber != fi_nr)
                {
                    MessagePasser.RaiseError(2, "Filter number mis-match: " + fi_nr);
                }
                filterElementNr = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "filter element number", "filter data");
                // elemcount says how many loading sets follow for this filter.
                short elemcount = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "Number of filter elementss", "filter data");

                // Element numbers are 1-based and must lie within ctmdata.FilterElementList. For
                // example, with 4 elements the values 1 to 4 are accepted, while 0 or 5 are
                // reported and no element is assigned.
                if (filterElementNr < 1 || filterElementNr > ctmdata.FilterElementList.Count)
                {
                    MessagePasser.RaiseError(2, "Invalid filter element number: " + filterElementNr);
                }
                else
                {
                    filter.filterElement = ctmdata.GetFilterElementByNumber(filterElementNr);
                }
                FilterLoadings tFilterLoadings;
                // elemcount decides how the element is treated. A value of 1 means the filter
                // element itself carries the loadings. More than 1 means the element is cast to
                // SuperFilterElement, and set ielm belongs to SubElements[ielm]. With elemcount 3,
                // the sets go to sub-elements 0, 1 and 2 in file order.
                for (int ielm = 0; ielm < elemcount; ielm++)
                {
                    if (elemcount == 1)
                    {

                        tFilterLoadings = new FilterLoadings(filter.filterElement);

                    }
                    else
                    {
                        tFilterLoadings = new FilterLoadings(((SuperFilterElement)filter.filterElement).SubElements[ielm]);
                    }
                    // The total loading and the count of individual loadings are the next two
                    // words. Each species loading then starts a new line with the species name,
                    // followed by its value.
                    tFilterLoadings.tload = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "initial total loading", "filter data");
                    short NumberOfIndividualLoadings = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "Number of individual loadings", "filter data");
                    if (NumberOfIndividualLoadings > 0)
                    {
                        for (int specCount = 0; specCount < NumberOfIndividualLoadings; specCount++)
                        {
                            var tIndividualFilterLoading = new IndividualFilterLoading();
                            string tSpeciesName = FileReader.ReadString(clsBribemexReader.ReadTypes.firstwordnextline);
                            // Species are matched by name through ctmdata, so the species data
                            // must be loaded before the filters are read.
                            tIndividualFilterLoading.Species = ctmdata.GetSpeciesByName(tSpeciesName);
                            tIndividualFilterLoading.iload = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "individual loading", "filter data");

                            tFilterLoadings.IndividualLoadings.Add(tIndividualFilterLoading);
                        }
                    }
                    // Sets are appended in loop order, so filterLoadings[k] lines up with
                    // sub-element k.
                    filter.filterLoadings.Add(tFilterLoadings);
                }
                filterList.Add(filter);
            }

            // Same UNK end-of-section check as the other readers.
            if (FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "end of section indicator", "filter data") != UNK)
            {
                MessagePasser.RaiseError(2, "PRJ read error in filter_read");
            }
        }
        /// <summary>
        /// Second pass over the main control list, run after ctrl_read. It counts how many sketch
        /// icons on all levels point at each control node. It also replaces the integer
        /// cross-references stored by ctrl_read with object references. It reads the ctrlList field
        /// together with zoneList, pathList, jctList, ductList, pexpList and ambt, so all of those
        /// must be loaded before it runs.
        /// </summary>
        private void ctrl_ptrs()
        {
            clsIcon icn;
            baseControl cct;
            ct_sns ccs;

            // Walks every level from Bottom upward through LevelAbove until it reaches null.
            ILevel currlvl = levels.Bottom;
            while (currlvl != null)
            {
                for (int i = 0; i < currlvl.Icons.Count; i++)
                {
                    icn = currlvl.Icons[i];
                    // A CTRLP icon with a positive number refers to that control node, so the
                    // node's nphref grows by one for each such icon. Icons with number 0 are
                    // skipped.
                    if (icn.icon == clsIcon.CTRLP && icn.number > 0)
                    {
                        ctrlList[icn.number].nphref++;
                    }
                }
                currlvl = currlvl.LevelAbove;
            }
            // ctrlList is indexed from 1 to Count, matching the control node numbers in the file.
            for (int i = 1; i < ctrlList.Count + 1; i++)
            {
                cct = ctrlList[i];

                // An input node number of 0 means no input, and the reference is left as it is.
                if (cct.cInputNodeNumber1 > 0)
                {
                    cct.cInputNode1 = ctrlList[cct.cInputNodeNumber1];
                }

                if (cct.cInputNodeNumber2 > 0)
                {
                    cct.cInputNode2 = ctrlList[cct.cInputNodeNumber2];
                }
                switch (cct.control_type)
                {
                    case baseControl.controlType.CT_SNS:
                        ccs = (ct_sns)cct;
                        switch (ccs.stype)
                        {
                            // For zone sensors the source index has two special values: -1 selects
                            // the ambient zone ambt, and 0 means no source. Any other value
                            // indexes zoneList, so source 3 links zoneList[3].
                            case ct_sns.sensorType.zone:
                                if (ccs.source == -1)
                                {
                                    ccs.src = ambt;
                                }
                                else if (ccs.source == 0)
                                {
                                    ccs.src = null;
                                }
                                else
                                {
                                    ccs.src = zoneList[ccs.source];
                                }
                                break;
                            // Every other sensor type uses source directly as an index into its
                            // own list, with no special values.
                            case ct_sns.sensorType.path:
                                ccs.src = pathList[ccs.source];
                                break;

                            // Junctions and terminals share jctList, so both sensor types index it
                            // the same way.
                            case ct_sns.sensorType.junction:
                            case ct_sns.sensorType.term:
                                ccs.src = jctList[ccs.source];
                                break;

                            case ct_sns.sensorType.duct:
                                ccs.src = ductList[ccs.source];
                                break;

                            case ct_sns.sensorType.pexp:
                                ccs.src = pexpList[ccs.source];
                                break;

                            default:
                                MessagePasser.RaiseError(2, " Unidentified sensor type");
                                break;
                        }
                        break;
                    // Sum, average, max and min nodes hold a list of control numbers from
                    // ctrl_read. Here each number becomes the node itself, kept in the same order.
                    // ctrlNumbers is then set to null, so this conversion can only happen once per
                    // read.
                    case baseControl.controlType.CT_SUM:
                    case baseControl.controlType.CT_AVG:
                    case baseControl.controlType.CT_MAX:
                    case baseControl.controlType.CT_MIN:
                        var cctSumAvg = (ct_sumavg)cct;
                        var newnodes = new List<baseControl>();
                        for (int j = 0; j < cctSumAvg.ctrlNumbers.Count; j++)
                        {
                            newnodes.Add(ctrlList[cctSumAvg.ctrlNumbers[j]]);
                        }
                        cctSumAvg.Nodes = newnodes;
                        cctSumAvg.ctrlNumbers = null;
                        break;
                    // Sph nodes take input 1 directly and also add one more reference to that
                    // input node's nphref, on top of the icon count above.
                    case baseControl.controlType.CT_SPH:
                        {
                            cct.cInputNode1 = ctrlList[cct.cInputNodeNumber1];
                            ctrlList[cct.cInputNodeNumber1].nphref++;
                        }
                        break;

                    // A super node's sub-nodes are the entries that follow it in ctrlList. For a
                    // super node at index 5 whose element has 3 nodes, ctrlList[6], [7] and [8]
                    // are appended to its pnl. Those nodes therefore have to be stored right after
                    // the super node in the file.
                    case baseControl.controlType.CT_SUP:
                        {
                            ct_sup cctSuper = (ct_sup)cct;
                            for (int j = 1; j < cctSuper.sctrle.pnl.Count + 1; j++)
                            {
                                cctSuper.pnl.Add(ctrlList[i + j]);
                            }

                            // cin and cout are looked up in the main ctrlList; a value of 0 or
                            // less leaves cpin and cpout null.
                            if (cctSuper.cin > 0)
                            {
                                cctSuper.cpin = ctrlList[cctSuper.cin];
                            }
                            else
                            {
                                cctSuper.cpin = null;
                            }
                            if (cctSuper.cout > 0)
                            {
                                cctSuper.cpout = ctrlList[cctSuper.cout];
                            }
                            else
                            {
                                cctSuper.cpout = null;
                            }
                        }
                        break;

                }
            }
        }
        /// <summary>
        /// Reads one block of control nodes into the given list. It is used for the project's main
        /// list and, with super set, for the node list inside a super control element. Each node
        /// has a header (number, type word, sequence number, flags, input requirement, two input
        /// node numbers and name) and a description line. Some types have further data lines.
        /// Cross-references stay as numbers until ctrl_ptrs or ctrlse_ptrs resolves them. The
        /// ctrlList parameter hides the field of the same name, so nodes are added only to the list
        /// passed in.
        /// </summary>
        private void ctrl_read(clsBribemexReader FileReader, bool super, IconList<baseControl> ctrlList)
        {
            int number;
            int t1 = 0;
            int t2 = 0;
            int tnode;
            short tflg;
            short tinreq;
            string tname;
            string tdata;
            // errmsg is the section label passed to every numeric read in this block.
            string errmsg = "control node data";
            baseControl cct = null;

            int NumberOfControlNodes = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "number of control nodes", errmsg);
            for (int i_cnt = 1; i_cnt <= NumberOfControlNodes; i_cnt++)
            {
                number = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "control node number", errmsg);

                // Node numbers should match their 1-based position; a mismatch is reported and
                // reading goes on.
                if (i_cnt != number)
                {
                    MessagePasser.RaiseError(2, "Control number mis-match: " + i_cnt);
                }
                string headerline = FileReader.ReadString(clsBribemexReader.ReadTypes.nextword);
                int seqnum = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "control sequence number", errmsg);
                tflg = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "control flags", errmsg);
                tinreq = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "control input requirements", errmsg);
                tnode = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "control input 1 node number", errmsg);
                // Input node numbers must lie between 0 and this block's node count, where 0 means
                // unconnected. In a block of 10 nodes, 11 or -1 is reported. For a block inside a
                // super element, the numbers refer to positions within that block.
                if (tnode < 0 || tnode > NumberOfControlNodes)
                {
                    MessagePasser.RaiseError(2, "Invalid input control node number, node " + i_cnt);
                }
                else
                {
                    t1 = tnode;
                }

                tnode = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "control intput 2 node number", errmsg);
                if (tnode < 0 || tnode > NumberOfControlNodes)
                {
                    MessagePasser.RaiseError(2, "Invalid control node number, node " + i_cnt);
                }
                else
                {
                    t2 = tnode;
                }
                tname = FileReader.ReadString(clsBribemexReader.ReadTypes.nextword);
                // The description takes the whole next line. Most type-specific data after it is
                // read with firstwordnextline, starting a further line.
                tdata = FileReader.ReadString(clsBribemexReader.ReadTypes.allofnextline);
                // The header word picks the node class. Types with no extra parameters become a
                // plain baseControl tagged with their controlType.
                if (headerline != null)
                {
                    string tN;
                    ct_sns ctsn;
                    ct_cdvf ctcdvf;
                    int numSubCtrlNodes;
                    ct_sumavg ctavgsum;
                    int nodeIndex;
                    ct_bs ctbs;
                    ct_ply tp;
                    switch (headerline)
                    {
                        // Sensor data is one line. The fourth value (old signal) is read and
                        // thrown away. The last word names a species, which is looked up only for
                        // contaminant measurements. source and stype are kept as read and resolved
                        // later in ctrl_ptrs.
                        case "sns":
                            ctsn = new ct_sns(number);
                            ctsn.offset = FileReader.ReadSingle(clsBribemexReader.ReadTypes.firstwordnextline, "sensor offset", errmsg);
                            ctsn.scale = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "sensor scale", errmsg);
                            ctsn.tau = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "time constant", errmsg);
                            FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "old signal", errmsg);
                            ctsn.source = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "sensor source indextype", errmsg);
                            ctsn.stype = (ct_sns.sensorType)FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "sensor type", errmsg);
                            ctsn.measure = (ct_sns.enuMeasure)FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "sensor measuring type", errmsg);
                            ctsn.X = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "X coordinate", errmsg);
                            ctsn.Y = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "Y coordinate", errmsg);
                            ctsn.relHt = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "realtive height", errmsg);
                            ctsn.u_XYZ = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "coordinate units", errmsg);
                            tN = FileReader.ReadString(clsBribemexReader.ReadTypes.nextword);
                            if (ctsn.measure == ct_sns.enuMeasure.contaminant)
                            {
                                ctsn.species = ctmdata.GetSpeciesByName(tN);
                            }
                            cct = ctsn;
                            break;
                        // The week schedule is looked up by its number, and its used counter is
                        // incremented once for each node that refers to it.
                        case "sch":
                            var cctSch = new ct_sch(number);
                            int wsnr = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "week schedule number", errmsg);
                            cctSch.cWSched = schdata.GetWeekScheduleByNumber(wsnr);
                            cctSch.cWSched.used += 1;
                            cct = cctSch;
                            break;
                        case "set":

                            var cctset = new ct_set(number);
                            cctset.cValue = FileReader.ReadSingle(clsBribemexReader.ReadTypes.firstwordnextline, "constant value", errmsg);

                            cct = cctset;
                            break;

                        // cvf and dvf share ct_cdvf and differ only in the vfType flag; the value
                        // name is read as the next word.
                        case "cvf":
                        case "dvf":
                            if (headerline == "cvf")
                            {
                                ctcdvf = new ct_cdvf(number, ct_cdvf.vfType.CVF);
                            }
                            else
                            {
                                ctcdvf = new ct_cdvf(number, ct_cdvf.vfType.DVF);
                            }
                            ctcdvf.cvalue_name = FileReader.ReadString(clsBribemexReader.ReadTypes.nextword);
                            cct = ctcdvf;
                            break;
                        // Object initialisers run in written order, so these reads take the file's
                        // words in the order listed. cudef is true for any non-zero flag.
                        case "log":
                            cct = new ct_log(number)
                            {
                                coffset = FileReader.ReadSingle(clsBribemexReader.ReadTypes.firstwordnextline, "offset value", errmsg),
                                cscale = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "scale value", errmsg),
                                cudef = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "offset value", errmsg) != 0,
                                cheader = FileReader.ReadString(clsBribemexReader.ReadTypes.nextword),
                                cunits = FileReader.ReadString(clsBribemexReader.ReadTypes.nextword)
                            };
                            break;
                        case "mod":
                            cct = new ct_mod(number)
                            {
                                coffset = FileReader.ReadSingle(clsBribemexReader.ReadTypes.firstwordnextline, "offset value", errmsg),
                                cscale = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "scale value", errmsg)
                            };
                            break;
                        // The middle value is read only to move past it; slack and old signal are
                        // kept.
                        case "hys":
                            var cctHys = new ct_hys(number);
                            cctHys.cslack = FileReader.ReadSingle(clsBribemexReader.ReadTypes.firstwordnextline, "slack value", errmsg);
                            FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "scale value", errmsg);
                            cctHys.coldsig = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "old signal value", errmsg);
                            cct = cctHys;
                            break;
                        // The increasing and decreasing day schedule numbers each sit at the start
                        // of their own line and are resolved to schedules straight away.
                        case "dls":
                            var cctDls = new ct_dls(number);
                            int wschnr = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "increasing schedule index", errmsg);
                            cctDls.cdsincr = schdata.GetDayScheduleByNumber(wschnr);
                            wschnr = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "decreasing schedule index", errmsg);
                            cctDls.cdsdecr = schdata.GetDayScheduleByNumber(wschnr);
                            cct = cctDls;
                            break;
                        // Both delay times are read as time strings and converted by
                        // TimeUtilities.StringTimeToIntTime.
                        case "dlx":
                            cct = new ct_dlx(number)
                            {
                                ctauincr = TimeUtilities.StringTimeToIntTime(FileReader.ReadString(clsBribemexReader.ReadTypes.firstwordnextline)),
                                ctaudecr = TimeUtilities.StringTimeToIntTime(FileReader.ReadString(clsBribemexReader.ReadTypes.nextword))
                            };
                            break;
                        case "int":
                            cct = new baseControl(number, baseControl.controlType.CT_INT);
                            break;
                        case "rav":
                            cct = new ct_rav(number)
                            {
                                ctspan = TimeUtilities.StringTimeToIntTime(FileReader.ReadString(clsBribemexReader.ReadTypes.firstwordnextline))
                            };

                            break;
                        case "lbs":
                        case "ubs":
                            if (headerline == "lbs")
                            {
                                ctbs = new ct_bs(number, ct_bs.band_type.lower);
                            }
                            else
                            {
                                ctbs = new ct_bs(number, ct_bs.band_type.upper);
                            }
                            ctbs.cband = FileReader.ReadSingle(clsBribemexReader.ReadTypes.firstwordnextline, "width of band", errmsg);
                            cct = ctbs;
                            break;
                        case "pc1":
                            cct = new ct_pc1(number)
                            {
                                ckp = FileReader.ReadSingle(clsBribemexReader.ReadTypes.firstwordnextline, "proportioanl gain factor", errmsg)
                            };
                            break;
                        case "pi1":
                            cct = new ct_pi1(number)
                            {
                                ckp = FileReader.ReadSingle(clsBribemexReader.ReadTypes.firstwordnextline, "proportioanl gain factor", errmsg),
                                cki = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "integral gain factor", errmsg),
                                coldsig = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "prior output signal", errmsg),
                                colderr = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "prior error value", errmsg)
                            };

                            break;
                        // The order n is followed by n+1 coefficients, a[0] to a[n], so n = 2
                        // reads three values. tp.a must already have room for that many entries.
                        case "ply":
                            tp = new ct_ply(number);
                            tp.n = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "order of polynomial", errmsg);
                            for (var coefIndex = 0; coefIndex <= tp.n; coefIndex++)
                            {
                                tp.a[coefIndex] = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "polynomial coefficent", errmsg);
                            }
                            cct = tp;
                            break;
                        // Super element number nr is 1-based and maps to sctrleList.Values[nr -
                        // 1], so ctrlse_read must have filled sctrleList first. The element's used
                        // counter is incremented, and cin and cout are kept as numbers for
                        // ctrl_ptrs.
                        case "sup":
                            var cctSup = new ct_sup(number)
                            {
                                cdef = FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "super control is defined", errmsg) != 0
                            };
                            int nr = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "super element number", errmsg);
                            cctSup.sctrle = sctrleList.Values[nr - 1];
                            cctSup.sctrle.used++;

                            cctSup.cin = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "super element number of inputs", errmsg);
                            cctSup.cout = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "super element number of outputs", errmsg);
                            cct = cctSup;
                            break;
                        // All four types share ct_sumavg. The count of referenced controls starts
                        // a line, and the control numbers follow as words. They are stored as ints
                        // until the pointer pass resolves them.
                        case "sum":
                        case "avg":
                        case "max":
                        case "min":
                            switch (headerline)
                            {
                                case "sum":
                                    ctavgsum = new ct_sumavg(number, ct_sumavg.sumavg_type.sum);
                                    break;
                                case "avg":
                                    ctavgsum = new ct_sumavg(number, ct_sumavg.sumavg_type.avg);
                                    break;
                                case "max":
                                    ctavgsum = new ct_sumavg(number, ct_sumavg.sumavg_type.max);
                                    break;
                                default:
                                    ctavgsum = new ct_sumavg(number, ct_sumavg.sumavg_type.min);
                                    break;
                            }
                            numSubCtrlNodes = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "number of controls to be processed", errmsg);
                            ctavgsum.ctrlNumbers = new List<int>();
                            for (nodeIndex = 0; nodeIndex < numSubCtrlNodes; nodeIndex++)
                            {
                                ctavgsum.ctrlNumbers.Add(FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "control number", errmsg));
                            }
                            cct = ctavgsum;
                            break;
                        case "pas":
                            cct = new baseControl(number, baseControl.controlType.CT_PAS);
                            break;
                        case "bin":
                            cct = new baseControl(number, baseControl.controlType.CT_BIN);
                            break;
                        case "abs":
                            cct = new baseControl(number, baseControl.controlType.CT_ABS);
                            break;
                        case "inv":
                            cct = new baseControl(number, baseControl.controlType.CT_INV);
                            break;
                        case "and":
                            cct = new baseControl(number, baseControl.controlType.CT_AND);
                            break;
                        case "or":
                            cct = new baseControl(number, baseControl.controlType.CT_OR);
                            break;
                        case "xor":
                            cct = new baseControl(number, baseControl.controlType.CT_XOR);
                            break;
                        case "add":
                            cct = new baseControl(number, baseControl.controlType.CT_ADD);
                            break;
                        case "sub":
                            cct = new baseControl(number, baseControl.controlType.CT_SUB);
                            break;
                        case "mul":
                            cct = new baseControl(number, baseControl.controlType.CT_MUL);
                            break;
                        case "div":
                            cct = new baseControl(number, baseControl.controlType.CT_DIV);
                            break;
                        case "llc":
                            cct = new baseControl(number, baseControl.controlType.CT_LLC);
                            break;
                        case "ulc":
                            cct = new baseControl(number, baseControl.controlType.CT_ULC);
                            break;
                        case "lls":
                            cct = new baseControl(number, baseControl.controlType.CT_LLS);
                            break;
                        case "uls":
                            cct = new baseControl(number, baseControl.controlType.CT_ULS);
                            break;

                        case "sph":
                            cct = new baseControl(number, baseControl.controlType.CT_SPH);
                            break;
                        case "exp":
                            cct = new baseControl(number, baseControl.controlType.CT_EXP);
                            break;
                        case "lgn":
                            cct = new baseControl(number, baseControl.controlType.CT_LGN);
                            break;
                        case "lg1":
                            cct = new baseControl(number, baseControl.controlType.CT_LG1);
                            break;
                        case "pow":
                            cct = new baseControl(number, baseControl.controlType.CT_POW);
                            break;
                        case "sqt":
                            cct = new baseControl(number, baseControl.controlType.CT_SQT);
                            break;
                        case "sin":
                            cct = new baseControl(number, baseControl.controlType.CT_SIN);
                            break;
                        case "cos":
                            cct = new baseControl(number, baseControl.controlType.CT_COS);
                            break;
                        case "mdu":
                            cct = new baseControl(number, baseControl.controlType.CT_MDU);
                            break;
                        case "cel":
                            cct = new baseControl(number, baseControl.controlType.CT_CEL);
                            break;
                        case "flr":
                            cct = new baseControl(number, baseControl.controlType.CT_FLR);
                            break;
                        // An unknown type word is reported.
                        default:
                            MessagePasser.RaiseError(2, "Invalid control type " + headerline);
                            break;
                    }
                }
                else
                {
                    MessagePasser.RaiseError(2, "Invalid control type " + headerline);
                }

                // The common header values are applied after the type switch, so every node class
                // gets them the same way. Nodes are appended in read order, so when the numbers
                // run in sequence, index i in the list holds node i.
                cct.Name = tname;
                cct.Description = tdata;
                cct.cseqnr = seqnum;
                cct.cInputNodeNumber1 = t1;
                cct.cInputNodeNumber2 = t2;
                cct.inreq = tinreq;
                cct.flags = tflg;
                ctrlList.Add(cct);
            }
            // Blocks inside a super element have no end marker of their own; only the main block
            // checks for UNK. Because && short-circuits, nothing is read here when super is set.
            if (!super && FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "end of section indicator", "control data") != UNK)
            {
                MessagePasser.RaiseError(2, "PRJ read error in ctrl_read");
            }
        }

        /// <summary>
        /// Reads the super control elements. Each one has a header line (number, flags, input and
        /// output node numbers, sub-node count, icon count and name) and a description line. Its
        /// own block of control nodes is then read by ctrl_read, followed by optional icon lines
        /// for a sketch level. Each element is stored in sctrleList, and its inner references are
        /// resolved right away by ctrlse_ptrs.
        /// </summary>
        private void ctrlse_read(clsBribemexReader FileReader)
        {
            ctrlse se;
            int cin;
            int i_level;
            short cout;

            short icount;
            int inode;
            int number;
            string errmsg = "super control element data";
            int i_NumberOfElements = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "number of super control elements", errmsg);
            for (int elementIndex = 1; elementIndex <= i_NumberOfElements; elementIndex++)
            {
                se = new ctrlse();
                number = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "element number", errmsg);
                if (number != elementIndex)
                {
                    MessagePasser.RaiseError(2, "Element number mis-match: " + elementIndex);
                }
                se.flags = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "flags", errmsg);
                cin = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "input node", errmsg);
                cout = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "output node", errmsg);
                // The sub-node count is read and discarded, because the nested ctrl_read reads its
                // own count at the start of the block.
                FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "number of sub nodes", errmsg);
                icount = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "number of icons", errmsg);
                se.Name = FileReader.ReadString(clsBribemexReader.ReadTypes.nextword);
                se.Description = FileReader.ReadString(clsBribemexReader.ReadTypes.allofnextline);

                se.pnl = new IconList<baseControl>();
                // With super set to true, the nodes go into se.pnl and no end marker is expected
                // after them.
                ctrl_read(FileReader, true, se.pnl);
                // cin and cout are 1-based positions within the element's own pnl, so they can
                // only be resolved after the block is read; 0 leaves pin and pout null.
                if (cin > 0)
                {
                    se.pin = se.pnl[cin];
                }
                else
                {
                    se.pin = null;
                }
                if (cout > 0)
                {
                    se.pout = se.pnl[cout];
                }
                else
                {
                    se.pout = null;
                }
                // inreq records whether the element has an input node: 1 when pin is set, 0 when
                // it is not.
                if (se.pin == null)
                {
                    inode = 0;
                }
                else
                {
                    inode = 1;
                }
                se.inreq = (short)inode;
                // A sketch level is built only when there are icons. It is a single fixed level
                // named SEsketch, and its icons are read like level icons: type, column, row and
                // number.
                if (icount > 0)
                {
                    se.pld = new clsLevel(1, "SEsketch", 0, (float)0.1, 0, 0);
                    for (i_level = icount; i_level > 0; i_level += -1)
                    {
                        byte icon = (byte)FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "icon number", "icon data");
                        short col = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "icon column", "icon data");
                        short row = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "icon row", "icon data");
                        int num = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "icon data number", "icon data");
                        se.pld.Icons.Add(new clsIcon(icon, num, row, col));
                    }
                }

                // Elements are keyed by NameElement. ctrlse_ptrs needs both se.pnl and se.pld
                // filled, so it runs last.
                sctrleList.Add(se.NameElement, se);
                ctrlse_ptrs(se);
            }
            // The whole super element section ends with the usual UNK marker.
            if (FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "end of section indicator", "super control element data") != UNK)
            {
                MessagePasser.RaiseError(2, "PRJ read error in ctrlse_read");
            }
        }

        /// <summary>
        /// Pointer pass for one super element, like ctrl_ptrs but limited to the element's pnl and
        /// its sketch level. It counts CTRLP icon references into nphref. It also resolves input
        /// nodes and sum, avg, max and min node lists by position in pnl. It returns before any
        /// linking when the element has no sketch level, which happens when no icons were read.
        /// Sensor sources and the sph and sup cases are not handled here.
        /// </summary>
        private void ctrlse_ptrs(ctrlse se)
        {
            ILevel lev;
            clsIcon icn;
            int i_icon;
            int num;
            IconList<baseControl> pnl = se.pnl;
            lev = se.pld;
            if (lev == null)
            {
                return;
            }
            // num is the node count of this element's block, and the nodes are visited at
            // positions 1 to num.
            num = se.pnl.Count;
            for (i_icon = 0; i_icon < lev.Icons.Count; i_icon++)
            {
                icn = lev.Icons[i_icon];
                // Only CTRLP icons with a positive number count, and the number is a position in
                // pnl, not in the main list.
                if (icn.icon == clsIcon.CTRLP && icn.number > 0)
                {
                    pnl[icn.number].nphref++;
                }
            }
            for (i_icon = 1; i_icon <= num; i_icon++)
            {
                var cct = pnl[i_icon];
                if (cct.cInputNodeNumber1 > 0)
                {
                    cct.cInputNode1 = pnl[cct.cInputNodeNumber1];
                }
                if (cct.cInputNodeNumber2 > 0)
                {
                    cct.cInputNode2 = pnl[cct.cInputNodeNumber2];
                }
                // The same once-only conversion as in ctrl_ptrs: the numbers become nodes from
                // pnl, and ctrlNumbers is then set to null.
                if (cct.control_type == baseControl.controlType.CT_SUM || cct.control_type == baseControl.controlType.CT_AVG || cct.control_type == baseControl.controlType.CT_MAX || cct.control_type == baseControl.controlType.CT_MIN)
                {
                    var cctSumAvg = (ct_sumavg)cct;
                    cctSumAvg.Nodes = new List<baseControl>();
                    for (int i = 0; i < cctSumAvg.ctrlNumbers.Count; i++)
                    {
                        cctSumAvg.Nodes.Add(pnl[cctSumAvg.ctrlNumbers[i]]);
                    }
                    cctSumAvg.ctrlNumbers = null;
                }
            }
        }
    }
}
