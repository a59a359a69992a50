/*
 * Writes a project in memory back out as a PRJ text file, one section method per part of the file,
 * each the counterpart of a reader. Every section writes a count line, an optional "!" header, the
 * item rows, and a closing line holding UNK. Links between items (zones, schedules, controls,
 * filters, library elements) are written as 1-based numbers found by searching the target list by
 * reference, so a link to an item missing from its list comes out as 0. The level section saves
 * the sketch arrays into the current level before its icons are listed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ContamBase.nsControls;
using ContamBase.nsDate;
using ContamBase.nsElements;
using ContamBase.nsExtensionMethods;
using ContamBase.nsIcons;
using ContamBase.nsLevel;
using ContamBase.nsTime;
using Path = ContamBase.nsIcons.Path;

namespace ContamBase
{
    public partial class clsProject
    {
        #region Writing a project file (the mirrors of the *_read methods)

        #region Helpers
        /// <summary>
        /// Writes the values as one line of the project file: floats in the g6 form, booleans as 0/1, enumerations as numbers.
        /// </summary>
        private static void prj_line(StreamWriter SWriter, params object[] values)
        {
            // Each value becomes one word through prj_word, and the words are joined by single
            // spaces. For example, (3, true, 1.5f) gives "3 1 " followed by 1.5 in the ToIG6String
            // form.
            SWriter.WriteLine(string.Join(" ", Array.ConvertAll(values, prj_word)));
        }

        private static string prj_word(object value)
        {
            // Float and double are matched before the generic fallback so they get the ToIG6String
            // form rather than the default ToString form.
            if (value is float f) return f.ToIG6String();
            if (value is double d) return d.ToIG6String();
            // Booleans are written as digits because the file stores flags as 0 or 1.
            if (value is bool b) return b ? "1" : "0";
            // An enumeration is written as its integer value, not its name, so the reader can
            // parse it as a number.
            if (value is Enum) return Convert.ToInt32(value).ToString();
            // The invariant culture keeps decimal points and number formats the same whatever the
            // machine's regional settings.
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Number under which an item is read back from a 1-based list (0 if none).
        /// </summary>
        private static int prj_nr(object item, int count, Func<int, object> byNumber)
        {
            // This is a linear search over positions 1..count using object ==, which compares
            // references, so an equal but separate copy is not found. A null item skips the loop.
            // With duplicates, the lowest position wins.
            for (int n = 1; item != null && n <= count; n++)
            {
                if (byNumber(n) == item)
                {
                    // Example: if the item sits at position 3 of the list, 3 is written.
                    return n;
                }
            }
            // Both a null item and an item not in the list give 0.
            return 0;
        }

        private int zone_nr(Zone zone)
        {
            // The ambient zone is not in zoneList and is written as -1. Other zones are written as
            // their position, and a null zone is written as 0.
            return zone != null && zone == ambt ? -1 : prj_nr(zone, zoneList.Count, n => zoneList[n]);
        }

        private int wsch_nr(WeekSchedule sched)
        {
            // Week schedules are found by name in the schedule data, not by reference. A missing
            // schedule writes 0.
            return sched == null ? 0 : schdata.GetWeekScheduleNumberByName(sched.Name);
        }

        private int ctrl_nr(baseControl ctrl)
        {
            return prj_nr(ctrl, ctrlList.Count, n => ctrlList[n]);
        }

        private int filter_nr(Filter filter)
        {
            return prj_nr(filter, filterList.Count, n => filterList[n]);
        }

        //value file type, followed by the node name for the types that have one
        private static string vf_words(short vf_type, string vf_node_name)
        {
            // Only the node value-file types are followed by a node name. For example, type 1 with
            // node "N5" gives "1 N5", while type 0 gives just "0".
            return vf_type == (int)Element.VF.node_NO || vf_type == (int)Element.VF.node_NV ? vf_type + " " + vf_node_name : vf_type.ToString();
        }
        #endregion

        private void run_save(StreamWriter SWriter)
        {
            // The header line is the version string chosen by Cversion, then the patch number,
            // then a literal ".0", then the Echo text.
            SWriter.WriteLine("ContamW {0}.{1}.0 {2}", Versions[Cversion], patch, Echo);
            SWriter.WriteLine(Description);
            SWriter.WriteLine("! rows cols ud uf    T   uT     N     wH  u  Ao    a");
            prj_line(SWriter, height, width, Def_units, Def_flows, Def_T, UdefT, Rel_N, Wind_H, UwH, Wind_Ao, Wind_a);
            SWriter.WriteLine("!  scale     us  orgRow  orgCol  invYaxis showGeom");
            prj_line(SWriter, scale_factor, scale_units, origin_row, origin_col, invert_y_axis, show_geom);
            SWriter.WriteLine("! Ta       Pb      Ws    Wd    rh  day u..");
            // Two weather records are written in this fixed order, Wthdat then Windat, each on its
            // own line with the same columns.
            foreach (WTHDAT w in new[] { Wthdat, Windat })
            {
                prj_line(SWriter, w.Tambt, w.barpress, w.windspd, w.winddir, w.relhum, w.daytyp, w.u_t, w.u_p, w.u_ws, w.uwd);
            }
            SWriter.WriteLine("{0} ! steady weather file", WTHfile);
            SWriter.WriteLine("{0} ! contaminant file", CTMfile);
            // The continuous and discrete value files are written by file name only.
            SWriter.WriteLine("{0} ! continuous values file", CVFfile.FileName);
            SWriter.WriteLine("{0} ! discrete values file", DVFfile.FileName);
            SWriter.WriteLine("{0} ! WPC file", PLDdat.WPCfile);
            SWriter.WriteLine("{0} ! EWC file", PLDdat.EWCfile);
            SWriter.WriteLine(PLDdat.WPCdesc);
            SWriter.WriteLine("!  Xref    Yref    Zref   angle u");
            prj_line(SWriter, PLDdat.X0, PLDdat.Y0, PLDdat.Z0, PLDdat.angle, PLDdat.u_XYZ);
            SWriter.WriteLine("! epsP epsS  tShift  dStart dEnd wp mf wpctrig");
            // Shift time and start/end dates are converted to their text forms here. Everything
            // else on the line goes through prj_word.
            prj_line(SWriter, PLDdat.epsPath, PLDdat.epsSpcs, TimeUtilities.IntTimeToStringTime(PLDdat.tShift), DateUtilities.IntDateXToStringDateX(PLDdat.dStart),
                DateUtilities.IntDateXToStringDateX(PLDdat.dEnd), UseWPCwp, UseWPCmf, RunControlData.WPC_Trigger);
            SWriter.WriteLine("! latd  longtd   tznr  altd  Tgrnd u..");
            prj_line(SWriter, Locdat.latd, Locdat.lgtd, Locdat.tznr, Locdat.altd, Locdat.Tgrnd, Locdat.utg, Locdat.u_a);
            SWriter.WriteLine("!sim_af afcalc afmaxi afrcnvg afacnvg afrelax uac Pbldg uPb");
            RCDAT r = RunControlData;
            prj_line(SWriter, r.sim_af, r.afcalc, r.afmaxi, r.afrcnvg, r.afacnvg, r.afrelax, r.uac2, r.bldgPres, r.ubp);
            SWriter.WriteLine("!   slae rs aflmaxi aflcnvg aflinit Tadj");
            prj_line(SWriter, r.afslae, r.afrseq, r.aflmaxi, r.aflcnvg, r.aflinit, r.Tadj);
            SWriter.WriteLine("!sim_mf slae rs maxi   relcnvg   abscnvg relax gamma ucc");
            // The contaminant solver lines follow in the order of the single-species settings,
            // then the three method lines with the n, t and c field prefixes. The reader expects
            // this order.
            prj_line(SWriter, r.sim_mf, r.ccmaxi, r.ccrcnvg, r.ccacnvg, r.ccrelax, r.uccc);
            prj_line(SWriter, r.mfnmthd, r.mfnrseq, r.mfnmaxi, r.mfnrcnvg, r.mfnacnvg, r.mfnrelax, r.mfngamma, r.uccn);
            prj_line(SWriter, r.mftmthd, r.mftrseq, r.mftmaxi, r.mftrcnvg, r.mftacnvg, r.mftrelax, r.mftgamma, r.ucct);
            prj_line(SWriter, r.mfcmthd, r.mfcrseq, r.mfcmaxi, r.mfcrcnvg, r.mfcacnvg, r.mfcrelax, r.uccv);
            SWriter.WriteLine("! mf_solver sim_1dz sim_1dd   celldx  sim_vjt udx");
            prj_line(SWriter, r.sim_transportSolver, r.sim_1dz, r.sim_1dd, r.celldx, r.sim_vjt, r.ucdx);
            SWriter.WriteLine("! cvode    rcnvg     acnvg    dtmax");
            prj_line(SWriter, r.cvode_mthd, r.cvode_rcnvg, r.cvode_acnvg, r.cvode_dtmax);
            SWriter.WriteLine("! tsdens relax tsmaxi cnvgSS densZP stackD dodMdt");
            prj_line(SWriter, r.tsdens, r.tsrelax, r.tsmaxi, r.cnvgSS, r.densZP, r.stackD, r.dodMdt);
            SWriter.WriteLine("! date_st time_st  date_0 time_0   date_1 time_1  t_step   t_list   t_scrn");
            prj_line(SWriter, DateUtilities.IntDateToStringDate(r.date_st), TimeUtilities.IntTimeToStringTime(r.time_st), DateUtilities.IntDateToStringDate(r.date_0),
                TimeUtilities.IntTimeToStringTime(r.time_0), DateUtilities.IntDateToStringDate(r.date_1), TimeUtilities.IntTimeToStringTime(r.time_1),
                TimeUtilities.IntTimeToStringTime(r.time_step), TimeUtilities.IntTimeToStringTime(r.time_list), TimeUtilities.IntTimeToStringTime(r.time_scrn));
            SWriter.WriteLine("!restart  date  time");
            prj_line(SWriter, r.restart, DateUtilities.IntDateToStringDate(r.rstdate), TimeUtilities.IntTimeToStringTime(r.rsttime));
            SWriter.WriteLine("!list doDlg pfsave zfsave zcsave");
            prj_line(SWriter, r.list, DoDlg, r.pfsave, r.zfsave, r.zcsave);
            SWriter.WriteLine("!vol ach -bw cbw exp -bw age -bw");
            prj_line(SWriter, r.achvol, r.achsave, r.abwsave, r.cbwsave, r.expsave, r.ebwsave, r.zaasave, r.zbwsave);
            SWriter.WriteLine("!rzf rzm rz1 csm srf log");
            prj_line(SWriter, r.rzfsave, r.rzmsave, r.rz1save, r.csmsave, r.srfsave, r.clgsave);
            SWriter.WriteLine("!bcx dcx pfq zfq zcq");
            prj_line(SWriter, r.bcexsave, r.dcexsave, r.pfsqlsave, r.zfsqlsave, r.zcsqlsave);
            SWriter.WriteLine("!  dens   grav  X[16]");
            // The density and gravity values are followed by every element of r.extra on the same
            // line.
            prj_line(SWriter, new object[] { r.densACH, r.g }.Concat(r.extra.Cast<object>()).ToArray());
            SWriter.WriteLine("! n R4 values");
            // The count nrvals comes first, then at most nrvals values from rvals. If rvals is
            // shorter, fewer values follow the count.
            prj_line(SWriter, new object[] { r.nrvals }.Concat(r.rvals.Take(r.nrvals).Cast<object>()).ToArray());
            SWriter.WriteLine("!  bldg flow zones ducts classified");
            prj_line(SWriter, r.doBldgFlowZ, r.doBldgFlowD, r.doBldgFlowC);
            SWriter.WriteLine("! cfd: ctype convcpl var zref maxi dtcmo solv smooth   cnvgUVW     cnvgT");
            // The fourth field (zref in the header) is always written as 0.
            prj_line(SWriter, r.cfd_ctype, r.cfd_convcpl, r.cfd_var, 0, r.cfd_imax, r.cfd_dtcmo, r.cfd_solver, r.cfd_smooth, r.cfd_conv_uvw, r.cfd_conv_t);
            // The UNK line closes the section. Each save method ends this way so the reader can
            // check its position.
            prj_line(SWriter, UNK);
        }

        private void level_save(StreamWriter SWriter)
        {
            //the level shown in the sketch holds its icons in the sketch arrays: put them back into the level first
            if (sketchArrays != null && sketchArrays.CurrentLevel != null)
            {
                // The sketch arrays hold the live edits of the level they show. Saving them first
                // makes the icon lists written below up to date. Without this step, changes made
                // on the current level would be lost.
                sketchArrays.sketch_save();
            }
            SWriter.WriteLine("{0} ! levels plus icon data:", levels.Count);
            SWriter.WriteLine("! #  refHt   delHt  ni  u  name");
            int lnr = 0;
            foreach (ILevel lvl in levels)
            {
                // Levels are numbered from 1 in enumeration order. The icon count on this line
                // tells the reader how many icon lines follow.
                prj_line(SWriter, ++lnr, lvl.Refht, lvl.Delht, lvl.Icons.Count, lvl.U_r, lvl.U_d, lvl.Name);
                if (lvl.Icons.Count > 0)
                {
                    SWriter.WriteLine("!icn col row  #");
                }
                foreach (clsIcon ci in lvl.Icons)
                {
                    // Each icon is written as code, column, row and item number. Note that column
                    // comes before row.
                    prj_line(SWriter, ci.icon, ci.col, ci.row, ci.number);
                }
            }
            prj_line(SWriter, UNK);
        }

        private void filter_save(StreamWriter SWriter)
        {
            SWriter.WriteLine("{0} ! filters:", filterList.Count);
            if (filterList.Count > 0)
            {
                SWriter.WriteLine("! #   f   n");
                SWriter.WriteLine("!       initial loading");
            }
            for (int i = 1; i <= filterList.Count; i++)
            {
                Filter flt = filterList[i];
                // The filter element is written as its number in the contaminant library's filter
                // element list, found by reference, or 0 if it is not there. Next comes the number
                // of loading blocks.
                prj_line(SWriter, i, prj_nr(flt.filterElement, ctmdata.FilterElementList.Count, ctmdata.GetFilterElementByNumber), flt.filterLoadings.Count);
                foreach (FilterLoadings loading in flt.filterLoadings)
                {
                    // Each loading block gives its own count of species lines, which follow it, so
                    // the nesting is self-describing.
                    prj_line(SWriter, loading.tload, loading.IndividualLoadings.Count);
                    foreach (IndividualFilterLoading il in loading.IndividualLoadings)
                    {
                        prj_line(SWriter, il.Species.Name, il.iload);
                    }
                }
            }
            prj_line(SWriter, UNK);
        }

        private void ctrl_save(StreamWriter SWriter, IconList<baseControl> ctrlList, bool super)
        {
            //number of a node in this list: from its pointer, or the number read when the pointers were never set
            int cref(baseControl node, int number) => node != null ? prj_nr(node, ctrlList.Count, n => ctrlList[n]) : number;

            SWriter.WriteLine("{0} ! control nodes:", ctrlList.Count);
            if (ctrlList.Count > 0)
            {
                SWriter.WriteLine("! # typ seq f n  c1  c2 name");
            }
            for (int i = 1; i <= ctrlList.Count; i++)
            {
                baseControl cct = ctrlList[i];
                // Every control starts with the same common line, then its description line, then
                // a type-specific line chosen by the switch. Types without a case write nothing
                // more.
                prj_line(SWriter, i, cct.ctrl_name, cct.cseqnr, cct.flags, cct.inreq, cref(cct.cInputNode1, cct.cInputNodeNumber1),
                    cref(cct.cInputNode2, cct.cInputNodeNumber2), cct.Name);
                SWriter.WriteLine(cct.Description);
                switch (cct)
                {
                    case ct_sns s:
                        // The fourth value is always written as 0. A sensor without a species
                        // writes the word "none".
                        prj_line(SWriter, s.offset, s.scale, s.tau, 0f, s.source, s.stype, s.measure, s.X, s.Y, s.relHt, s.u_XYZ, s.species == null ? "none" : s.species.Name);
                        break;
                    case ct_sch s:
                        prj_line(SWriter, wsch_nr(s.cWSched));
                        break;
                    case ct_set s:
                        prj_line(SWriter, s.cValue);
                        break;
                    case ct_cdvf s:
                        prj_line(SWriter, s.cvalue_name);
                        break;
                    case ct_log s:
                        prj_line(SWriter, s.coffset, s.cscale, s.cudef, s.cheader, s.cunits);
                        break;
                    case ct_mod s:
                        prj_line(SWriter, s.coffset, s.cscale);
                        break;
                    case ct_hys s:
                        prj_line(SWriter, s.cslack, s.slope, s.coldsig);
                        break;
                    case ct_dls s:
                        //increasing and decreasing day schedules each on their own line
                        prj_line(SWriter, s.cdsincr == null ? 0 : schdata.GetDayScheduleNumberByName(s.cdsincr.Name));
                        prj_line(SWriter, s.cdsdecr == null ? 0 : schdata.GetDayScheduleNumberByName(s.cdsdecr.Name));
                        break;
                    case ct_dlx s:
                        prj_line(SWriter, TimeUtilities.IntTimeToStringTime(s.ctauincr), TimeUtilities.IntTimeToStringTime(s.ctaudecr));
                        break;
                    case ct_rav s:
                        prj_line(SWriter, TimeUtilities.IntTimeToStringTime(s.ctspan));
                        break;
                    case ct_bs s:
                        prj_line(SWriter, s.cband);
                        break;
                    case ct_pc1 s:
                        prj_line(SWriter, s.ckp);
                        break;
                    case ct_pi1 s:
                        prj_line(SWriter, s.ckp, s.cki, s.coldsig, s.colderr);
                        break;
                    case ct_ply s:
                        // A polynomial of degree n writes n followed by n+1 coefficients a[0..n].
                        // For example, n=2 gives "2 a0 a1 a2".
                        prj_line(SWriter, new object[] { s.n }.Concat(s.a.Take(s.n + 1).Cast<object>()).ToArray());
                        break;
                    case ct_sup s:
                        // The super element is numbered in the project's super element list. The
                        // input and output nodes are numbered in this list through cref.
                        prj_line(SWriter, s.cdef, prj_nr(s.sctrle, sctrleList.Count, sctrleList.GetByNumber), cref(s.cpin, s.cin), cref(s.cpout, s.cout));
                        break;
                    case ct_sumavg s:
                        // Node references are used when present, with a reference outside the list
                        // becoming 0. Without them, the stored numbers are written unchanged.
                        List<int> nodes = s.Nodes != null ? s.Nodes.ConvertAll(node => cref(node, 0)) : s.ctrlNumbers;
                        // The count is written first, then the node numbers on the same line.
                        SWriter.WriteLine("{0} {1}", nodes.Count, string.Join(" ", nodes));
                        break;
                }
            }
            // A list of super control nodes gets no closing UNK line here. Only the building's own
            // list is closed with one.
            if (!super)
            {
                prj_line(SWriter, UNK);
            }
        }

        private void system_save(StreamWriter SWriter)
        {
            SWriter.WriteLine("{0} ! simple AHS:", ahsList.Count);
            if (ahsList.Count > 0)
            {
                SWriter.WriteLine("! # zr# zs# pr# ps# px# clr name");
            }
            for (int i = 1; i <= ahsList.Count; i++)
            {
                AHSystem ahs = ahsList.GetByNumber(i);
                // The zone and path fields of each simple AHS are written as stored, not looked up
                // by reference.
                prj_line(SWriter, i, ahs.zone_r, ahs.zone_s, ahs.path_r, ahs.path_s, ahs.path_x, ahs.color, ahs.Name);
                SWriter.WriteLine(ahs.Description);
            }
            prj_line(SWriter, UNK);
        }

        private void zone_save(StreamWriter SWriter)
        {
            SWriter.WriteLine("{0} ! zones:", zoneList.Count);
            if (zoneList.Count > 0)
            {
                SWriter.WriteLine("! Z#  f  s#  c#  k#  l#  relHt    Vol  T0  P0  name  clr uH uT uP uV axs cdvf <cdvf name> cfd <cfd name> <1D data:>");
            }
            for (int i = 1; i <= zoneList.Count; i++)
            {
                Zone z = zoneList[i];
                // The field is "0" when there is no CFD zone name, otherwise "1 " plus the name.
                string cfd = string.IsNullOrEmpty(z.cfd_pname) ? "0" : "1 " + z.cfd_pname;
                // The 1D block is appended only when cdaxis is nonzero, which marks a 1D zone.
                string oneD = z.cdaxis == 0 ? "" : " 1D: " + string.Join(" ", Array.ConvertAll(new object[] { z.X1, z.Y1, z.H1, z.X2, z.Y2, z.H2, z.celldx, z.axialD, z.u_aD, z.u_Ht }, prj_word));
                // The relHt column is always written as 0. The level number comes from the zone's
                // level, and the last field joins the CFD and 1D text.
                prj_line(SWriter, i, z.flags, wsch_nr(z.sched), ctrl_nr(z.ctrl),
                    prj_nr(z.kinr, ctmdata.KineticList.Count, ctmdata.GetKineticReactionByNumber), levels.GetLevelNumber(z.pld), 0f, z.Vol, z.T0, z.P0,
                    z.Name, z.color, z.u_Ht, z.u_T, z.u_P, z.u_V, z.cdaxis, vf_words(z.vf_type, z.vf_node_name), cfd + oneD);
            }
            prj_line(SWriter, UNK);
            // Initial concentrations follow the zone section as their own section.
            ic_save(SWriter, zoneList.Count, n => zoneList[n].CC0, "zone");
        }

        //initial concentrations of zones or junctions, in the species order of the contaminant library
        private void ic_save(StreamWriter SWriter, int count, Func<int, List<InitialConcentration>> cc0, string what)
        {
            // Rows are written only when species exist. The count line still states count * nctms,
            // which is 0 when there are no species.
            int nctms = ctmdata.nCtms;
            // Example: 2 zones and 3 species give a count of 6, then two rows of a number followed
            // by 3 values.
            SWriter.WriteLine("{0} ! initial {1} concentrations:", count * nctms, what);
            for (int i = 1; nctms > 0 && i <= count; i++)
            {
                SWriter.Write("{0,3}", i);
                for (int j = 0; j < nctms; j++)
                {
                    ISpecies spcs = ctmdata.getCtmByIndex(j);
                    // Concentrations are matched to library species by name. A species with no
                    // entry for this item falls back to the species default concentration.
                    InitialConcentration ic = cc0(i).Find(c => c != null && c.spcs.Name == spcs.Name);
                    SWriter.Write(" {0}", (ic == null ? spcs.DefaultConcentration : ic.Conc).ToIG6String());
                }
                SWriter.WriteLine();
            }
            prj_line(SWriter, UNK);
        }

        private void path_save(StreamWriter SWriter)
        {
            SWriter.WriteLine("{0} ! flow paths:", pathList.Count);
            if (pathList.Count > 0)
            {
                SWriter.WriteLine("! P#    f  n#  m#  e#  f#  w#  a#  s#  c#  l#    X       Y      relHt  mult wPset wPmod wazm Fahs Xmax Xmin icn dir u[4] cdvf <cdvf name> cfd <cfd data[4]>");
            }
            for (int i = 1; i <= pathList.Count; i++)
            {
                Path p = pathList[i];
                // Without a CFD name the field is "0". With one, it is "1" followed by the name
                // and three CFD settings.
                string cfd = string.IsNullOrEmpty(p.cfd_pname) ? "0" : string.Format("1 {0} {1} {2} {3}", p.cfd_pname, p.cfd_ptyp, p.cfd_btyp, p.cfd_capp);
                // Both connected zones go through zone_nr, so the ambient side is written as -1.
                prj_line(SWriter, i, p.flags, zone_nr(p.zn), zone_nr(p.zm), prj_nr(p.afe, afedata.NumberOfFlowElements, afedata.GetFeByNumber), filter_nr(p.fltr),
                    prj_nr(p.wp, winddata.NumberOfWPProfiles, winddata.GetWPProfileByNumber), p.AHS_S ? prj_nr(p.ahs, ahsList.Count, ahsList.GetByNumber) : 0,
                    wsch_nr(p.sched), ctrl_nr(p.ctrl), levels.GetLevelNumber(p.ld), p.X, p.Y, p.relHt, p.mult, p.wPset, p.wPmod,
                    p.wazm, p.Fahs, p.LIM_F ? p.Fmax : p.Pmax, p.LIM_F ? p.Fmin : p.Pmin, p.icon, p.dir, p.color, p.u_Ht, p.u_XY, p.u_dP, p.u_F,
                    vf_words(p.vf_type, p.vf_node_name), cfd);
            }
            prj_line(SWriter, UNK);
        }

        private void jct_save(StreamWriter SWriter)
        {
            SWriter.WriteLine("{0} ! duct junctions:", jctList.Count);
            if (jctList.Count > 0)
            {
                SWriter.WriteLine("! J#  f  t  z#  d#  k#  s#  c#  l#    X     Y    relHt   T0   P0  icn clr u[5] cdvf <cdvf name> <terminal data>");
            }
            for (int i = 1; i <= jctList.Count; i++)
            {
                Junction j = jctList[i];
                // Terminal data is added only for junction types above 0, after a " T: " marker.
                // The values are converted with prj_word like the rest of the line.
                string term = (int)j.jtype <= 0 ? "" : " T: " + string.Join(" ", Array.ConvertAll(new object[] { filter_nr(j.fltr),
                    prj_nr(j.wpp, winddata.NumberOfWPProfiles, winddata.GetWPProfileByNumber), j.wPset, j.wPmod, j.wazm, j.bal, j.Ad, j.Af, j.Fdes, j.Ct, j.Cb,
                    j.Cbmax, j.u_A, j.u_F, j.ddir, j.fdir }, prj_word));
                // The junction's duct is numbered in ductList and its zone through zone_nr, so
                // ambient is written as -1.
                prj_line(SWriter, i, j.flags, j.jtype, zone_nr(j.zn), prj_nr(j.dd, ductList.Count, n => ductList[n]),
                    prj_nr(j.kr, ctmdata.KineticList.Count, ctmdata.GetKineticReactionByNumber), wsch_nr(j.sched), ctrl_nr(j.ctrl),
                    levels.GetLevelNumber(j.ld), j.X, j.Y, j.relHt, j.T0, 0f, j.icon, j.color, j.u_Ht, j.u_XY, j.u_T, j.u_dP,
                    vf_words(j.vf_type, j.vf_node_name) + term);
            }
            prj_line(SWriter, UNK);
            ic_save(SWriter, jctList.Count, n => jctList[n].CC0, "junction");
        }

        private void duct_save(StreamWriter SWriter)
        {
            SWriter.WriteLine("{0} ! duct segments:", ductList.Count);
            if (ductList.Count > 0)
            {
                SWriter.WriteLine("! D#  f  n#  m#  e#  f#  s#  c#  dir  length  Ain  Aout  sllc  clr  ul  ua  cdvf <cdvf name>");
            }
            for (int i = 1; i <= ductList.Count; i++)
            {
                Duct d = ductList[i];
                // Both end junctions are numbered by reference in jctList, and the flow element in
                // the duct element library.
                prj_line(SWriter, i, d.flags, prj_nr(d.jn, jctList.Count, n => jctList[n]), prj_nr(d.jm, jctList.Count, n => jctList[n]),
                    prj_nr(d.dfe, dfedata.NumberOfFlowElements, dfedata.GetFeByNumber), filter_nr(d.fltr), wsch_nr(d.sched),
                    ctrl_nr(d.ctrl), d.dir, d.length, 0f, 0f, d.sllc, d.color, d.u_l, 0, vf_words(d.vf_type, d.vf_node_name));
            }
            prj_line(SWriter, UNK);
        }

        private void oschd_save(StreamWriter SWriter)
        {
            SWriter.WriteLine("{0} ! occupancy schedules:", occDaySchedList.Count);
            for (int i = 1; i <= occDaySchedList.Count; i++)
            {
                OccupancySchedule os = occDaySchedList.GetByNumber(i);
                // The data point count written here tells the reader how many time lines follow
                // the description.
                prj_line(SWriter, i, os.DataPoints.Count, os.u_XYZ, os.Name);
                SWriter.WriteLine(os.Description);
                foreach (OccupancyDataPoint pt in os.DataPoints)
                {
                    // Each point is written as a time string, a zone number (-1 for ambient), then
                    // the position.
                    prj_line(SWriter, TimeUtilities.IntTimeToStringTime(pt.time), zone_nr(pt.zone), pt.X, pt.Y, pt.relHt);
                }
            }
            prj_line(SWriter, UNK);
        }

        private void pexp_save(StreamWriter SWriter)
        {
            SWriter.WriteLine("{0} ! exposures:", pexpList.Count);
            for (int i = 1; i <= pexpList.Count; i++)
            {
                Exposure cp = pexpList[i];
                // ogd.Count sets how many generation lines follow, after the description and
                // schedule lines.
                prj_line(SWriter, i, cp.gen, cp.ogd.Count, cp.cgmlt, cp.color);
                SWriter.WriteLine(cp.desc);
                // All occupancy schedule numbers of the exposure go on one line, each found by
                // reference, with 0 for one not in the list.
                prj_line(SWriter, Array.ConvertAll(cp.odsch, os => (object)prj_nr(os, occDaySchedList.Count, occDaySchedList.GetByNumber)));
                foreach (GenerationData gd in cp.ogd)
                {
                    // The generation species is written by name, the schedule by its number.
                    prj_line(SWriter, gd.spcs.Name, wsch_nr(gd.sched), gd.cgmax, gd.u_cg, vf_words(gd.vf_type, gd.vf_node_name));
                }
            }
            prj_line(SWriter, UNK);
        }

        private void note_save(StreamWriter SWriter)
        {
            SWriter.WriteLine("{0} ! annotations:", noteList.Count);
            for (int i = 1; i <= noteList.Count; i++)
            {
                Note cn = noteList[i];
                // Number, colour and note text are written with fixed field widths of 3 and 2,
                // with the text last.
                SWriter.WriteLine("{0,3} {1,2} {2}", i, cn.color, cn.note);
            }
            prj_line(SWriter, UNK);
        }
        #endregion
    }
}
