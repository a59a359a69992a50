/*
 * Reads the air-handling system, zone, path, junction and duct-segment sections of a text project
 * file into the project's collections, using one private method per section. Each method reads a
 * record count, then that many records, checking each record's leading number against the loop
 * counter 1..n, and then reads an end-of-section value that must equal UNK. Problems are reported
 * through MessagePasser.RaiseError. Records point to other objects by number, and those numbers
 * are looked up in lists and data sets that must already be filled, so zones come before paths and
 * junctions, systems before paths, and junctions before ducts. Every field is read in file order,
 * even the ones that are thrown away, so that the reader stays lined up with the next record.
 */
using System;
using System.Windows;
using ContamBase.nsLevel;
using ContamBase.nsLibraries;
using ContamBase.nsIcons;
using ContamBase.nsElements;
using ContamBase.nsElements.nsAirflowElements;
using ContamBase.nsControls;
namespace ContamBase
{
    public partial class clsProject
    {
        /// <summary>
        /// Builds one AHSystem per record and adds it to ahsList keyed by its NameElement. A record
        /// is the system number at the start of a line, followed by return zone, supply zone,
        /// return path, supply path and recirculation path numbers, a color, a one-word name, and
        /// then the whole next line as the description. The zone and path numbers are stored as
        /// plain integers and are not resolved to objects here, so this method does not depend on
        /// zones or paths having been read.
        /// </summary>
        private void system_read(clsBribemexReader FileReader)
        {
            AHSystem tmp;

            String section = "simple AHS data";
            // A count of zero skips the loop and goes straight to the end-of-section check.
            int nSystems = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "number of AHS systems", section);
            for (int i = 1; i <= nSystems; i++)
            {
                tmp = new AHSystem();
                tmp.nr = (FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "AHS system number", section));
                // The number read from the file is kept even when it differs from the loop
                // counter. The mismatch is reported, and if RaiseError returns, the record is
                // still built and added.
                if (tmp.nr != i)
                {
                    MessagePasser.RaiseError((int)MessageType.ERROR, "System number mis-match: " + i);
                }

                tmp.zone_r = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "return zone number", section);
                tmp.zone_s = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "supply zone number", section);
                tmp.path_r = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "return path number", section);
                tmp.path_s = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "supply path number", section);
                tmp.path_x = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "recirculation path number", section);
                tmp.color = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "color number", section);
                // The name is a single word, so it cannot contain the separator the reader splits
                // words on. The description that follows takes the whole next line.
                tmp.Name = FileReader.ReadString(clsBribemexReader.ReadTypes.nextword);

                tmp.Description = FileReader.ReadString(clsBribemexReader.ReadTypes.allofnextline);
                // Paths later choose a system by its position in ahsList.Values (AHS number minus
                // one), not by this key.
                this.ahsList.Add(tmp.NameElement, tmp);
            }
            // UNK is the expected closing value. Any other value here means the stated count and
            // the records actually present disagree.
            if (FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "end of section indicator", section) != UNK)
            {
                MessagePasser.RaiseError((int)MessageType.ERROR, "PRJ read error in system_read");
            }
        }

        /// <summary>
        /// Builds one Zone per record and counts the CFD zones into nCFDzone, then reads the zone
        /// initial-concentration subsection that follows. Week schedules, control nodes, kinetic
        /// reactions, levels and contaminants must be loaded first, because their numbers are
        /// resolved against those collections as each record is read. Zones go into zoneList, and
        /// later sections index that list directly with zone numbers.
        /// </summary>
        private void zone_read(clsBribemexReader FileReader)
        {
            Zone zntmp;
            
            String section = "Zone data";
            int nzones = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "number of zones", section);
            int nvalues;
            // nCFDzone is reset so that it counts only the zones read by this call.
            nCFDzone = 0;
            for (int i = 1; i <= nzones; i++)
            {
                // The zone is created through the parameterless constructor of the Type held in
                // zoneType, so the concrete Zone class is chosen at run time. If that type has no
                // public parameterless constructor, GetConstructor returns null and the Invoke
                // call throws.
                zntmp = (Zone)zoneType.GetConstructor(Type.EmptyTypes).Invoke(null);
                zntmp.nr = (FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "zone number", section));
                if (zntmp.nr != i)
                {
                    MessagePasser.RaiseError(2, "Zone number mis-match: " + i);
                }
                zntmp.flags = (FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "zone flags", section));
                // CFDZN is derived from the flags assigned on the line above, so this test must
                // come after that assignment.
                if (zntmp.CFDZN)
                {
                    nCFDzone++;
                }
                // Week schedule 0 means none. A number from 1 to WeekScheduleList.Count is
                // resolved, and that schedule's used counter goes up by one for each zone that
                // names it. For example, two zones naming schedule 3 raise its count by 2.
                nvalues = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "week schedule number", section);
                if (nvalues < 0 || nvalues > this.schdata.WeekScheduleList.Count)
                {
                    MessagePasser.RaiseError(2, "Invalid schedule number, zone " + i);
                }
                else if (nvalues > 0)
                {
                    zntmp.sched = schdata.GetWeekScheduleByNumber(nvalues);
                    zntmp.sched.used++;
                }
                // Control number 0 means none. Any other valid number indexes ctrlList directly
                // with the file's number.
                nvalues = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "control number", section);
                if (nvalues < 0 || nvalues > ctrlList.Count)
                {
                    MessagePasser.RaiseError(2, "Invalid control node number, zone " + i);
                }
                else if (nvalues > 0)
                {
                    zntmp.ctrl = (ctrlList[nvalues]);
                }
                // Kinetic reaction 0 means none. Numbers from 1 to KineticList.Count are resolved
                // through GetKineticReactionByNumber.
                nvalues = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "kinetic reaction number", section);
                if (nvalues < 0 || nvalues > this.ctmdata.KineticList.Count)
                {
                    MessagePasser.RaiseError(2, "Invalid reaction number, zone " + i);
                }
                else if (nvalues > 0)
                {
                    zntmp.kinr = ctmdata.GetKineticReactionByNumber(nvalues);
                }
                // The level is required: 0 is rejected just like numbers above levels.Count, and
                // in that case pld is left unassigned.
                nvalues = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "level number", section);
                if (nvalues < 1 || nvalues > this.levels.Count)
                {
                    MessagePasser.RaiseError(2, "Invalid level number, zone " + i);
                }
                else
                {
                    zntmp.pld = (levels[nvalues]);
                }
                // Zone height is read only to move past it; its value is not kept. The matching
                // height units are discarded further on.
                FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "zone height", section);
                zntmp.Vol = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "zone volume", section));
                zntmp.T0 = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "zone initial temperature", section));
                zntmp.P0 = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "zone initial pressure", section));

                zntmp.Name = FileReader.ReadString(clsBribemexReader.ReadTypes.nextword);
                zntmp.color = (FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "zone color", section));
                FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "zone height units", section);
                zntmp.u_T = (FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "zone initial temperature units", section));
                zntmp.u_P = (FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "zone initial pressure units", section));
                zntmp.u_V = (FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "zone volume units", section));

                // cdaxis is read here but only acted on at the end of the record. A nonzero value
                // means an extra block of one-dimensional zone geometry follows.
                zntmp.cdaxis = (FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "zone cdaxis", section));
                zntmp.vf_type = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "value file type", section);
                // For value-file types node_NO and node_NV, one extra word holding the node name
                // follows. Other types add no words.
                if (zntmp.vf_type == (int)Element.VF.node_NO || zntmp.vf_type == (int)Element.VF.node_NV)
                {
                    zntmp.vf_node_name = FileReader.ReadString(clsBribemexReader.ReadTypes.nextword);
                }

                // A CFD flag of 1 means a CFD name word follows. Any other value adds nothing to
                // the record.
                if (FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "zone CFD boolean", section) == 1)
                {
                    zntmp.cfd_pname = (FileReader.ReadString(clsBribemexReader.ReadTypes.nextword));
                }

                // One word is skipped. Then come the two endpoints as X, Y and H, the cell size,
                // the axial diffusion and its units, and a height units value.
                if (zntmp.cdaxis != 0)
                {
                    FileReader.ReadString(clsBribemexReader.ReadTypes.nextword);
                    zntmp.X1 = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "X1", section));
                    zntmp.Y1 = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "Y1", section));
                    zntmp.H1 = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "H1", section));
                    zntmp.X2 = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "X2", section));
                    zntmp.Y2 = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "Y2", section));
                    zntmp.H2 = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "H2", section));
                    zntmp.celldx = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "cell size", section));
                    zntmp.axialD = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "axial diffusion", section));
                    zntmp.u_aD = (FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "axial diffusion units", section));
                    zntmp.u_Ht = (FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "zone volume units", section));
                }
                // Zones are added in file order, so the zone read with number n is the one later
                // fetched as zoneList[n].
                this.zoneList.Add(zntmp);
            }
            if (FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "end of section indicator", section) != UNK)
            {
                MessagePasser.RaiseError((int)MessageType.ERROR, "PRJ read error in zone_read");
            }

            // The header count must equal zones times contaminants; for example, 4 zones and 3
            // contaminants give 12. A mismatch is reported, but the values are still read as nCtms
            // per zone.
            int zn_volumes = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "number of initial concentrations", "zone initial concentrations");
            if (zn_volumes != nzones * this.ctmdata.nCtms)
            {
                MessagePasser.RaiseError((int)MessageType.ERROR, "Zones*contaminant count mis-match: " + zn_volumes);
            }

            // A count of 0 (for example, when there are no contaminants) means no concentration
            // lines are read. Otherwise there is one line per zone: the zone number followed by
            // nCtms values.
            if (zn_volumes > 0)
            {
                for (int i = 1; i <= nzones; i++)
                {
                    int j;
                    nvalues = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "zone number", "zone initial concentrations");
                    if (nvalues != i)
                    {
                        MessagePasser.RaiseError((int)MessageType.ERROR, "Zone number mis-match: " + i);
                    }
                    // Fetches the zone added with number i. Its concentrations are appended to CC0
                    // in contaminant index order, from 0 to nCtms-1.
                    zntmp = this.zoneList[i];
                    for (j = 0; j < this.ctmdata.nCtms; j++)
                    {
                        InitialConcentration newIC = new InitialConcentration(this.ctmdata.getCtmByIndex(j));
                        newIC.Conc = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "initial concentration value", "zone initial concentrations");
                        zntmp.CC0.Add(newIC);
                    }
                }
            }
            // The subsection has its own closing value, which is read even when there are no
            // concentrations.
            if (FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "end of section indicator", "zone initial concentrations") != UNK)
            {
                MessagePasser.RaiseError((int)MessageType.ERROR, "PRJ read error in zone_ic_read");
            }
        }

        /// <summary>
        /// Builds one Path per record, passing its flags to the constructor, because the
        /// flag-derived properties AHS_P, AHS_S and LIM_F decide how later fields are checked and
        /// stored. Zone, flow element, filter, wind profile, system, schedule, control and level
        /// numbers are resolved against collections that must already be loaded. Openings whose
        /// flow element is a door type get their opening icon replaced with the matching door icon.
        /// </summary>
        private void path_read(clsBribemexReader FileReader)
        {
            Path ptmp = null;
            
            String section = "path data";
            int npaths = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "number of paths", section);
            int nvalues;
            for (int i = 1; i <= npaths; ++i)
            {
                // num;
                int num = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "path number", section);
                if (num != i)
                {
                    MessagePasser.RaiseError((int)MessageType.ERROR, "Path number mis-match: " + i);
                }

                // flags
                short flags = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "path flags", section);
                // The flags reach the Path before any other field is interpreted. The AHS_P, AHS_S
                // and LIM_F tests below read them.
                ptmp = new Path(num, flags);
                //'zone n
                nvalues = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Path zone n", section);
                // Zone numbers follow this rule: -1 is the ambient zone ambt, 0 is no zone (null),
                // and 1 to zoneList.Count is that zone. Anything else is reported and leaves zn
                // unassigned.
                if (nvalues == -1)
                {
                    ptmp.zn = (ambt);
                }
                else if (nvalues == 0)
                {
                    ptmp.zn = null;
                }
                else if (nvalues < 1 || nvalues > this.zoneList.Count)
                {
                    MessagePasser.RaiseError((int)MessageType.ERROR, "Invalid zone number, path " + i);
                }
                else
                {
                    ptmp.zn = (zoneList[nvalues]);
                }

                // zone m
                nvalues = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Path zone m", section);
                if (nvalues == -1)
                {
                    ptmp.zm = (ambt);
                }
                else if (nvalues == 0)
                {
                    ptmp.zm = null;
                }
                else if (nvalues < 1 || nvalues > this.zoneList.Count)
                {
                    MessagePasser.RaiseError((int)MessageType.ERROR, "Invalid zone number, path " + i);
                }
                else
                {
                    ptmp.zm = (zoneList[nvalues]);
                }

                // The flow element number is always read to keep the reader aligned, but it is
                // checked and stored only when AHS_P is not set. For such paths it must be between
                // 1 and NumberOfFlowElements, so 0 is an error.
                nvalues = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Path flow element number", section);
                if (!ptmp.AHS_P)
                {
                    if (nvalues < 1 || nvalues > this.afedata.NumberOfFlowElements)
                    {
                        MessagePasser.RaiseError((int)MessageType.ERROR, "Invalid flow element number, path " + i);
                    }
                    else if (nvalues > 0)
                    {
                        ptmp.afe = this.afedata.GetFeByNumber(nvalues);
                    }
                }

                // Filter 0 means none. Other valid numbers index filterList directly.
                nvalues = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Path filter number", section);
                if (nvalues < 0 || nvalues > this.filterList.Count)
                {
                    MessagePasser.RaiseError((int)MessageType.ERROR, "Invalid filter number, path " + i);
                }
                else if (nvalues > 0)
                {
                    ptmp.fltr = (filterList[nvalues]);
                }
                // Wind pressure profile 0 means none. Numbers from 1 to NumberOfWPProfiles are
                // resolved through GetWPProfileByNumber.
                nvalues = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Path wind pressure profile number", section);
                if (nvalues < 0 || nvalues > this.winddata.NumberOfWPProfiles)
                {
                    MessagePasser.RaiseError((int)MessageType.ERROR, "Invalid wind profile number, path " + i);
                }
                else if (nvalues > 0)
                {
                    ptmp.wp = winddata.GetWPProfileByNumber(nvalues);
                }

                // When AHS_S is set, the number must be between 1 and ahsList.Count and selects
                // ahsList.Values[n-1]; for example, 2 picks the second value in the list's order.
                // When AHS_S is not set, any nonzero number is reported.
                nvalues = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Path AHS number", section);
                if (ptmp.AHS_S)
                {
                    if (nvalues < 1 || nvalues > this.ahsList.Count)
                    {
                        MessagePasser.RaiseError((int)MessageType.ERROR, "Invalid AHS number, path " + i);
                    }
                    else
                    {
                        ptmp.ahs = (ahsList.Values[nvalues - 1]);
                    }
                }
                else if (nvalues != 0)
                {
                    MessagePasser.RaiseError((int)MessageType.ERROR, "Invalid AHS number, path " + i);
                }

                // As with zones, a valid nonzero schedule is attached and its used counter is
                // incremented.
                nvalues = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Path week schedule number", section);
                if (nvalues < 0 || nvalues > this.schdata.WeekScheduleList.Count)
                {
                    MessagePasser.RaiseError((int)MessageType.ERROR, "Invalid week-schedule number, path " + i);
                }
                else if (nvalues > 0)
                {
                    ptmp.sched = schdata.GetWeekScheduleByNumber(nvalues);
                    ptmp.sched.used++;
                }
                nvalues = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Path control node number", section);
                if (nvalues < 0 || nvalues > this.ctrlList.Count)
                {
                    MessagePasser.RaiseError((int)MessageType.ERROR, "Invalid control node number, path " + i);
                }
                else if (nvalues > 0)
                {
                    ptmp.ctrl = (ctrlList[nvalues]);
                }
                // The level is required. Both 0 and numbers above levels.Count are reported, and
                // ld is then left unassigned.
                nvalues = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Path level number", section);
                if (nvalues < 1 || nvalues > this.levels.Count)
                {
                    MessagePasser.RaiseError((int)MessageType.ERROR, "Invalid level number, path " + i);
                }
                else
                {
                    ptmp.ld = (levels[nvalues]);
                }

                ptmp.X = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "path X coordinate", section));
                ptmp.Y = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "path Y coordinate", section));
                ptmp.relHt = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "path elevation", section));
                ptmp.mult = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "path multiplier", section));
                ptmp.wPset = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "path wind pressure set value", section));
                ptmp.wPmod = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "path wind pressure modifier", section));

                // A negative azimuth is stored as 0; for example, -1 becomes 0. Zero and positive
                // values are kept as read.
                float tmpz = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "path azimuth angle", section);
                if (tmpz >= 0)
                {
                    ptmp.wazm = (tmpz);
                }
                else
                {
                    ptmp.wazm = (0);
                }
                // The design flow rate uses the same rule: negative values become 0.
                tmpz = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "system path design flow rate", section);
                if (tmpz >= 0)
                {
                    ptmp.Fahs = (tmpz);
                }
                else
                {
                    ptmp.Fahs = 0;
                }
                // Both limits are always read. LIM_F decides whether they become flow limits or
                // pressure limits, and the other pair is left untouched. For example, with LIM_F
                // set, 5 and -5 give Fmax 5 and Fmin -5.
                float tmpmax = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "Path Xmax", section);
                float tmpmin = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "Path Xmin", section);
                if (ptmp.LIM_F)
                {
                    ptmp.Fmax = (tmpmax);
                    ptmp.Fmin = (tmpmin);
                }
                else
                {
                    ptmp.Pmax = (tmpmax);
                    ptmp.Pmin = (tmpmin);
                }

                // The icon is narrowed from short to byte. The direction is cast to path_direction
                // without a range check.
                ptmp.icon = (byte)FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "Path icon", section);
                ptmp.dir = ((Path.path_direction)FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "Path direction", section));
                ptmp.color = (FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "color number", section));
                ptmp.u_Ht = (FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "Path elevation units", section));
                ptmp.u_XY = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "Path coordinate units", section);
                ptmp.u_dP = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "Path pressure difference units", section);
                ptmp.u_F = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "Path flow rate units", section);
                ptmp.vf_type = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "value file type", section);
                if (ptmp.vf_type == (int)Element.VF.node_NO || ptmp.vf_type == (int)Element.VF.node_NV)
                {
                    ptmp.vf_node_name = FileReader.ReadString(clsBribemexReader.ReadTypes.nextword);
                }

                // A CFD flag of 1 adds a name word and three short values. Any other value adds
                // nothing.
                if (FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "CFD boolean", section) == 1)
                {
                    ptmp.cfd_pname = (FileReader.ReadString(clsBribemexReader.ReadTypes.nextword));
                    ptmp.cfd_ptyp = (FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "CFD ptype", section));
                    ptmp.cfd_btyp = (FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "CFD btype", section));
                    ptmp.cfd_capp = (FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "CFD capp", section));
                }
                // This is skipped when no flow element was assigned above. For DR_DOOR and DR_PL2
                // elements, OPNG becomes DOOR and LG_OPNG becomes LG_DOOR; other icons stay as
                // read.
                if (ptmp.afe != null)
                {
                    if (ptmp.afe.afeType == typed_afe.enumAfe_type.DR_DOOR || ptmp.afe.afeType == typed_afe.enumAfe_type.DR_PL2)
                    {
                        if (ptmp.icon == clsIcon.OPNG)
                        {
                            ptmp.icon = clsIcon.DOOR;
                        }
                        else if (ptmp.icon == clsIcon.LG_OPNG)
                        {
                            ptmp.icon = clsIcon.LG_DOOR;
                        }
                    }
                }
                this.pathList.Add(ptmp);
            }
            // end of paths
            if (FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "end of section indicator", section) != UNK)
            {
                // Reached when the closing value differs from UNK, meaning the path count and the
                // records present disagree.
                MessagePasser.RaiseError((int)MessageType.ERROR, "PRJ read error in path_read");
            }

        }

        /// <summary>
        /// Builds one Junction per record, then reads the junction initial-concentration
        /// subsection. Junctions whose type value is above zero carry an extra block of data for a
        /// terminal. The duct segment number is stored as a plain integer because ducts are read
        /// afterwards. Zones, reactions, schedules, control nodes, levels, filters, wind profiles
        /// and contaminants must be loaded first.
        /// </summary>
        private void jct_read(clsBribemexReader FileReader)
        {
            Junction jnktmp;
            String section = "duct junction data";
            int njcts = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "number of junctions", section);
            int nvalues;
            for (int i = 1; i <= njcts; i++)
            {
                // Like zones, the junction is created through the parameterless constructor of the
                // Type in JctType. That type must have a public parameterless constructor, or the
                // Invoke call throws.
                jnktmp = (Junction)JctType.GetConstructor(Type.EmptyTypes).Invoke(null);
                jnktmp.nr = (FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "junction number", section));
                if (jnktmp.nr != i)
                {
                    MessagePasser.RaiseError((int)MessageType.ERROR, "Junction number mis-match: " + i);
                }
                jnktmp.flags = (FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "junction flags", section));
                // The type is cast from a short. Its integer value later decides whether the
                // terminal block follows.
                jnktmp.jtype = ((Junction.jct_type)FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "junction type", section));
                // Same zone rule as paths: -1 is ambt, 0 is null, 1 to zoneList.Count is that
                // zone, and anything else is reported.
                nvalues = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "junction zone number", section);
                if (nvalues == -1)
                {
                    jnktmp.zn = (ambt);
                }
                else if (nvalues == 0)
                {
                    jnktmp.zn = null;
                }
                else if (nvalues < 1 || nvalues > this.zoneList.Count)
                {
                    MessagePasser.RaiseError((int)MessageType.ERROR, "Invalid zone number, junction " + i);
                }
                else
                {
                    jnktmp.zn = (zoneList[nvalues]);
                }
                // Stored as read and not resolved to a Duct object.
                jnktmp.dnr = (FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "duct segment number", section));

                // Kinetic reaction 0 means none. Numbers from 1 to KineticList.Count are resolved.
                nvalues = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "junction kinetic reaction", section);
                if (nvalues < 0 || nvalues > this.ctmdata.KineticList.Count)
                {
                    MessagePasser.RaiseError((int)MessageType.ERROR, "Invalid reaction number, junction " + i);
                }
                else if (nvalues > 0)
                {
                    jnktmp.kr = (ctmdata.GetKineticReactionByNumber(nvalues));
                }

                // A valid nonzero schedule is attached and its used counter is incremented once
                // for this junction.
                nvalues = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "junction schedule number", section);
                if (nvalues < 0 || nvalues > this.schdata.WeekScheduleList.Count)
                {
                    MessagePasser.RaiseError((int)MessageType.ERROR, "Invalid schedule number, junction " + i);
                }
                else if (nvalues > 0)
                {
                    jnktmp.sched = schdata.GetWeekScheduleByNumber(nvalues);
                    jnktmp.sched.used++;
                }

                nvalues = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "junction control node number", section);
                if (nvalues < 0 || nvalues > ctrlList.Count)
                {
                    MessagePasser.RaiseError((int)MessageType.ERROR, "Invalid control node number, junction " + i);
                }
                else if (nvalues > 0)
                {
                    jnktmp.ctrl = (ctrlList[nvalues]);
                }

                // The level is required: 0 and numbers above levels.Count are both reported.
                nvalues = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "junction level", section);
                if (nvalues < 1 || nvalues > this.levels.Count)
                {
                    MessagePasser.RaiseError((int)MessageType.ERROR, "Invalid level number, junction " + i);
                }
                else
                {
                    jnktmp.ld = (levels[nvalues]);
                }

                jnktmp.X = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "junction X coordinate", section));
                jnktmp.Y = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "junction Y coordinate", section));
                jnktmp.relHt = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "junction elevation", section));
                jnktmp.T0 = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "junction initial temperature", section));
                // The initial pressure is read and discarded. Its units value is also discarded
                // further on.
                FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "junction initial pressure", section);
                jnktmp.icon = (byte)FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "junction icon", section);
                jnktmp.color = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "junction color index", section);
                jnktmp.u_Ht = (FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "junction elevation units", section));
                jnktmp.u_XY = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "junction coordinate units", section);
                jnktmp.u_T = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "junction initial temperature units", section);
                FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "junction initial pressure units", section);

                jnktmp.vf_type = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "value file type", section);
                if (jnktmp.vf_type == (int)Element.VF.node_NO || jnktmp.vf_type == (int)Element.VF.node_NV)
                {
                    jnktmp.vf_node_name = FileReader.ReadString(clsBribemexReader.ReadTypes.nextword);
                }

                // For a type value above 0, one word is skipped. Then come the filter, wind
                // profile, wind pressure values, azimuth, balance flag, duct and face areas,
                // design flow, loss coefficients, units and two directions. A type value of 0 or
                // less ends the record after the value-file fields.
                if ((int)jnktmp.jtype > 0)
                {
                    FileReader.ReadString(clsBribemexReader.ReadTypes.nextword);
                    nvalues = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "junction filter number", section);
                    // Filter 0 means none. Valid numbers index filterList directly.
                    if (nvalues < 0 || nvalues > this.filterList.Count)
                    {
                        MessagePasser.RaiseError((int)MessageType.ERROR, "Invalid filter number, junction " + i);
                    }
                    else if (nvalues > 0)
                    {
                        jnktmp.fltr = (filterList[nvalues]);
                    }

                    nvalues = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "junction wind pressure profile number", section);
                    if (nvalues < 0 || nvalues > winddata.NumberOfWPProfiles)
                    {
                        MessagePasser.RaiseError((int)MessageType.ERROR, "Invalid wind profile number, junction " + i);
                    }
                    else if (nvalues > 0)
                    {
                        jnktmp.wpp = winddata.GetWPProfileByNumber(nvalues);
                    }
                    jnktmp.wPset = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "junction set wind pressure value ", section));
                    jnktmp.wPmod = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "junction wind pressure modifier", section));

                    // A negative azimuth is stored as 0, the same rule as for paths.
                    float tmpz = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "junction azimuth angle", section);
                    if (tmpz >= 0)
                    {
                        jnktmp.wazm = (tmpz);
                    }
                    else
                    {
                        jnktmp.wazm = 0;
                    }
                    // The balance flag is read with ReadBoolean, unlike the short-valued flags
                    // elsewhere.
                    jnktmp.bal = FileReader.ReadBoolean(clsBribemexReader.ReadTypes.nextword);
                    jnktmp.Ad = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "area of duct", section));
                    jnktmp.Af = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "free area of face - terminal", section));
                    jnktmp.Fdes = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "design flow rate - terminal", section));
                    jnktmp.Ct = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "loss coefficient of basic terminal", section));
                    jnktmp.Cb = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "loss coefficient for balanced flows - terminal", section));
                    jnktmp.Cbmax = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "maximum Cb desired", section));
                    jnktmp.u_A = (FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "area units - terminal", section));
                    jnktmp.u_F = (FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "flow units - terminal", section));
                    // Both directions are cast to Path.path_direction without a range check.
                    jnktmp.ddir = (Path.path_direction)FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "terminal facing direction", section);
                    jnktmp.fdir = (Path.path_direction)FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "positive flow direction - terminal", section);
                }
                this.jctList.Add(jnktmp);
            }
            // end of junctions
            if (FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "end of section indicator", section) != UNK)
            {
                MessagePasser.RaiseError((int)MessageType.ERROR, "PRJ read error in jct_read");
            }

            // The header count is compared with jctList.Count times nCtms; for example, 5
            // junctions and 2 contaminants expect 10. A mismatch is reported, and reading
            // continues.
            int zn_volumes = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "number of junction initial concentrations", section);
            if (zn_volumes != jctList.Count * this.ctmdata.nCtms)
            {
                MessagePasser.RaiseError((int)MessageType.ERROR, "Junctions*contaminant count mis-match: " + zn_volumes);
            }
            if (zn_volumes > 0)
            {
                // There is one line per junction: the junction number, then nCtms values appended
                // to CC0 in contaminant index order.
                for (int i = 1; i <= njcts; i++)
                {
                    int j;
                    int jct_zn;
                    jct_zn = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "junction number", section);

                    if (jct_zn != i)
                    {
                        MessagePasser.RaiseError((int)MessageType.ERROR, "Junction number mis-match: " + i);
                    }
                    jnktmp = this.jctList[i];
                    for (j = 0; j < this.ctmdata.nCtms; j++)
                    {
                        InitialConcentration newIC = new InitialConcentration(this.ctmdata.getCtmByIndex(j));
                        newIC.Conc = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "junction initial concentration", section);
                        jnktmp.CC0.Add(newIC);
                    }
                }
            }
            // The closing value for the concentration subsection is read even when the count was
            // 0.
            if (FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "end of section indicator", "junction initial concentrations") != UNK)
            {
                MessagePasser.RaiseError((int)MessageType.ERROR, "PRJ read error in jct_ic_read");
            }
        }

        /// <summary>
        /// Builds one Duct per record, linking two junctions through a duct flow element.
        /// Junctions, duct flow elements, filters, schedules and control nodes must already be
        /// loaded. A warning is raised for any duct whose element is DD_DWC but which has neither a
        /// length nor a loss coefficient.
        /// </summary>
        private void duct_read(clsBribemexReader FileReader)
        {
            Duct dkttmp;
            String section = "Duct segment data";
            int nducts = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "number of duct segments", section);
            int nvalues;
            for (int i = 1; i <= nducts; i++)
            {
                // The number read is passed to the Duct constructor, and the check below reads it
                // back through nr.
                dkttmp = new Duct(FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "duct segment number", section));
                if (dkttmp.nr != i)
                {
                    MessagePasser.RaiseError((int)MessageType.ERROR, "Duct number mis-match: " + i);
                }
                dkttmp.flags = (FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "duct segment flags", section));

                // Junction 0 leaves jn unassigned. Numbers from 1 to jctList.Count index the list
                // directly.
                nvalues = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "junction n", section);
                if (nvalues < 0 || nvalues > this.jctList.Count)
                {
                    MessagePasser.RaiseError((int)MessageType.ERROR, "Invalid junction number, duct " + i);
                }
                else if (nvalues > 0)
                {
                    dkttmp.jn = (jctList[nvalues]);
                }

                // The second end, jm, follows the same rule: 0 leaves it unassigned, and other
                // valid numbers index jctList.
                nvalues = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "junction m", section);
                if (nvalues < 0 || nvalues > this.jctList.Count)
                {
                    MessagePasser.RaiseError((int)MessageType.ERROR, "Invalid junction number, duct " + i);
                }
                else if (nvalues > 0)
                {
                    dkttmp.jm = (jctList[nvalues]);
                }

                // The duct flow element is required and must be between 1 and
                // NumberOfFlowElements.
                nvalues = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "flow element", section);
                if (nvalues < 1 || nvalues > this.dfedata.NumberOfFlowElements)
                {
                    MessagePasser.RaiseError((int)MessageType.ERROR, "Invalid duct element number, duct " + i);
                }
                else if (nvalues > 0)
                {
                    dkttmp.dfe = (this.dfedata.GetFeByNumber(nvalues));
                }

                nvalues = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "filter", section);
                if (nvalues < 0 || nvalues > this.filterList.Count)
                {
                    MessagePasser.RaiseError((int)MessageType.ERROR, "Invalid filter number, duct " + i);
                }
                else if (nvalues > 0)
                {
                    dkttmp.fltr = (filterList[nvalues]);
                }

                // A valid nonzero week schedule is attached and its used counter is incremented.
                nvalues = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "week schedule", section);
                if (nvalues < 0 || nvalues > this.schdata.WeekScheduleList.Count)
                {
                    MessagePasser.RaiseError((int)MessageType.ERROR, "Invalid week-schedule number, duct " + i);
                }
                else if (nvalues > 0)
                {
                    dkttmp.sched = schdata.GetWeekScheduleByNumber(nvalues);
                    dkttmp.sched.used++;
                }

                nvalues = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "control node", section);
                if (nvalues < 0 || nvalues > this.ctrlList.Count)
                {
                    MessagePasser.RaiseError((int)MessageType.ERROR, "Invalid control node number, duct " + i);
                }
                else if (nvalues > 0)
                {
                    dkttmp.ctrl = (ctrlList[nvalues]);
                }
                // The direction is cast to Path.path_direction without a range check.
                dkttmp.dir = (Path.path_direction)FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "direction", section);
                dkttmp.length = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "length", section));
                // The inlet and outlet areas are read and discarded.
                FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "Ain", section);
                FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "Aout", section);
                dkttmp.sllc = (FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "sum of loss coefficients", section));
                dkttmp.color = (FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "color", section));
                dkttmp.u_l = (FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "length units", section));
                // A further short value after the length units is read and discarded.
                FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "length", section);
                dkttmp.vf_type = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "value file type", section);

                if (dkttmp.vf_type == (int)Element.VF.node_NO || dkttmp.vf_type == (int)Element.VF.node_NV)
                {
                    dkttmp.vf_node_name = FileReader.ReadString(clsBribemexReader.ReadTypes.nextword);
                }

                // This check uses the element resolved above. For example, a DD_DWC duct with
                // length 0 and sllc 0 is warned about, while a length of 2 gives no warning. It is
                // reported as a WARNING, not an ERROR.
                if (dkttmp.dfe.afeType == typed_afe.enumAfe_type.DD_DWC && dkttmp.length <= 0 && dkttmp.sllc <= 0)
                {
                    MessagePasser.RaiseError((int)MessageType.WARNING, "Duct " + dkttmp.nr + " with DWC element has neither length nor loss coefficient");
                }
                // Ducts are added in file order, so the duct with number n occupies the nth
                // position.
                this.ductList.Add(dkttmp);
            }
            // end of duct
            if (FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "end of section indicator", section) != UNK)
            {
                // Reached when the closing value differs from UNK, meaning the duct count and the
                // records present disagree.
                MessagePasser.RaiseError((int)MessageType.ERROR, "PRJ read error in duct_read");
            }
        }
    }
}
