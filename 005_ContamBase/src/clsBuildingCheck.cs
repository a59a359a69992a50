/*
 * Checks and repairs a sketched building model held by a project object, then compacts its element
 * lists into sketch order. bldg_check is the entry point: it relinks zones, paths, ducts,
 * junctions and sources to what the sketch grid shows on each level, optionally checks each
 * level's grid and the control network, repacks zones, paths, filters, ducts, junctions, sources,
 * exposures, notes and controls into top-to-bottom level and icon order while rewriting icon
 * numbers, rebuilds the sketch arrays, and then runs connectivity, control-order, 1D-geometry, CFD
 * and input-file checks chosen by the check type. Most helpers read and write prj.SketchArrays for
 * whichever level is current, so the caller must set the level (level_set, LevelUp) before calling
 * them, and the repairs must come before the packing that renumbers icons. Problems tied to a grid
 * cell go into ErrList through AddBldgCheckError, others are raised through MessagePasser, and
 * bldg_check returns true when any counted check fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ContamBase.nsControls;
using ContamBase.nsElements.nsAirflowElements;
using ContamBase.nsIcons;
using ContamBase.nsLevel;
using ContamBase.nsSearch;
using Path = ContamBase.nsIcons.Path;

namespace ContamBase
{
    public class clsBuildingCheck
	{
		/// <summary>
		/// Pair of 1-based node numbers for one airflow connection, built and consumed only by
		/// airnet_check. In connects1 both ends are zone numbers, in connects2 both are junction
		/// numbers, and in connects3 node1 is a junction and node2 the zone of the terminal at the
		/// duct's other end.
		/// </summary>
		struct CONNCT
		{
        public int node1;
        public int node2;
		}

        /// <summary>
        /// simple runs only the relinking, packing and rebuilding steps; full adds the grid,
        /// control, connectivity, ordering, geometry, terminal-direction, warning and
        /// weather/contaminant file checks; the CFD restrictions run for any type other than
        /// simple, but the CPL0 file check runs only for full.
        /// </summary>
        public enum bldgChecktypes { simple, full, cfd };
        /// <summary>
        /// Cast to int and used as an index into wth_test's table of expected first header words,
        /// so wth selects the first entry and ctm the second; the member order must match that
        /// table.
        /// </summary>
        private enum wthtypes { wth, ctm };
        private clsProject prj;
		/// <summary>
		/// Located errors from the most recent bldg_check; each entry carries a level, a grid row
		/// and column, and a message. The list is created on the first run and cleared at the start
		/// of every run, so entries never carry over between checks.
		/// </summary>
		private List<BuildingCheckError> ErrList;
		
		internal clsBuildingCheck(clsProject project)
		{
			prj = project;
		}

		/// <summary>
		/// Only records the entry; nothing is shown to the user from here. ErrList is created in
		/// bldg_check, so this helper, and every check that calls it, is only usable once
		/// bldg_check has run.
		/// </summary>
		private void AddBldgCheckError(ILevel lev, int row, int col, string msg)
		{
            BuildingCheckError bldgErr = new BuildingCheckError();
            bldgErr.col = col;
            bldgErr.row = row;
            bldgErr.lev = lev;
            bldgErr.msg = msg;
            ErrList.Add(bldgErr);
        }

		/// <summary>
		/// Runs the repair, pack and check pipeline for the requested check type and returns true
		/// when any check that sets indicate_error failed. The warning checks dep_rate_check and
		/// zone_sched_check add ErrList entries but never change the result.
		/// </summary>
		internal bool bldg_check(clsBuildingCheck.bldgChecktypes type)
		{
            if (ErrList == null)
            {
                ErrList = new List<BuildingCheckError>();
            }
            else
            {
                ErrList.Clear();
            }
			int i;
            bool indicate_error = false;

            // Every step below reads prj.SketchArrays, so when no arrays exist UseSkecthArrays is
            // called first to provide them.
            if (prj.SketchArrays == null)
            {
                prj.UseSkecthArrays(false);
            }

			/*******LEVEL CHECK*****/

			
			if(type == bldgChecktypes.full && prj.CtrlList.Count > 0)
			{
				// clear_pc removes the control links held by zones, paths, junctions, ducts and
				// controls so the sketch reads that follow can set them again; this, and turning
				// on doSumAvg, happens only for a full check of a project that has controls.
				clear_pc();
				prj.SketchArrays.doSumAvg = true;
			}
			/***LOOK AT SUPER NODES***/
			prj.SEdef = clsProject.enumSEdef.SuperNode;
			prj.SketchArrays.doSumAvg = false;
			if(type == bldgChecktypes.full && prj.CtrlList.Count > 0)
				prj.SketchArrays.doSumAvg = true;
			// Control lists are indexed from 1 to Count throughout this class; entries may be null
			// and are skipped here.
			for(i=1; i<=prj.CtrlList.Count; i++)
			{
				baseControl pp;
				pp = prj.CtrlList[i];
				if(pp != null && pp.control_type == baseControl.controlType.CT_SUP)
				{
					ct_sup p;
					p = (ct_sup) pp;
					prj.CurrentSubNodeList = p.pnl;
					prj.SketchArrays.sketch_read(p.sctrle.pld, false);
						
				}
			}
            // Switches back to ordinary node reading and resets doSumAvg with the same
            // full-and-has-controls rule before the per-level loop starts at the bottom level.
            prj.SEdef = clsProject.enumSEdef.Node;
            prj.SketchArrays.doSumAvg = false;
            if (type == bldgChecktypes.full && prj.CtrlList.Count > 0)
                prj.SketchArrays.doSumAvg = true;
			prj.SketchArrays.level_set(prj.levels.Bottom);
            do
            {
				// Per level, bottom upward: the grid check runs only for full checks, and once any
				// level fails, doSumAvg stays off for the levels that follow. level_fix runs on
				// every level regardless of the check result, so links are still repaired when
				// errors are reported.
				if (type == bldgChecktypes.full)
				{
					if (level_check())
					{
                        prj.SketchArrays.doSumAvg = false;
						indicate_error = true;
					}
				}
				level_fix();
			}
                // LevelUp advances the current level and returns false past the top, which ends
                // the loop after the top level has been handled.
                while (prj.SketchArrays.LevelUp())
                ;

			/***CTRL CHECK****/
			prj.SketchArrays.doSumAvg = false;
			if(type == bldgChecktypes.full && prj.CtrlList.Count > 0)
			{
				// Control input counts are only checked for a full check of a project that has
				// controls.
				if(ctrl_check())indicate_error = true;
			}

			/***ICONS PACK****/
			zones_pack();
			misc_pack();

			/***REBUILD ARRAYS***/
			prj.SketchArrays.sketch_clear(false);
			prj.SketchArrays.level_set(prj.levels.Bottom);
			while (prj.SketchArrays.LevelUp());
			prj.SketchArrays.sketch_save();
			wpc_fix();

			// For each super element: its sub node list is compacted, its sub node links are
			// cleared, and its level is read in SuperElement mode so links are rebuilt against the
			// compacted list. When CF_DEF is set and used is zero, its sub nodes are also
			// sequenced by ctrl_order, whose result is not kept here.
			foreach(ctrlse pp in prj.SctrleList)
			{
                SE_pack(pp);
				prj.SEdef = clsProject.enumSEdef.SuperElement;
				prj.CurrentSubNodeList = pp.pnl;
				clear_pcSubNodes(pp.pnl);
				if (pp.pld != null) prj.SketchArrays.sketch_read(pp.pld, false);
                prj.SEdef = clsProject.enumSEdef.Node;
				if (pp.CF_DEF && pp.used == 0)
					ctrl_order(pp.pnl.Count, pp);
			}

            // Runs after the super element loop because it copies each super node's sub nodes,
            // already compacted by SE_pack, into the new main control list.
            ctrl_pack();
            // A pending renumber request is converted into a request to save the project file, and
            // the request flag is then cleared.
            if (prj.renumber == true)
            {
                prj.saveprjf = true;
            }
            prj.renumber = false;

			/***SIMPLE CHECK****/
			if(type == bldgChecktypes.full)
			{
				// Flags zones and junctions that have no variable flow route to ambient.
				if(airnet_check())indicate_error = true; //check unlinked
			}

			// Sequencing the whole control network is skipped once an earlier check failed, since
			// it relies on input links that the failed checks may have left unset.
			if( type == bldgChecktypes.full && prj.CtrlList.Count > 0 && !indicate_error)
			{
				if(ctrl_order(prj.CtrlList.Count, null))indicate_error = true;
			}

			// The 1D geometry check runs only when sim_transportSolver is 1; geom_check returns
			// true on success, hence the negation.
			if(type == bldgChecktypes.full && prj.RunControlData.sim_transportSolver == 1)
			{
				if(!geom_check())
				{
					indicate_error = true;
				}
			}

			if(type == bldgChecktypes.full)
			{
				// Every return in term_dir_fix is true, so this step assigns terminal flow
				// directions without ever setting indicate_error.
				if(!term_dir_fix())
				{ //adjust jct dir
					indicate_error = true;
				}
			}

			if(type == bldgChecktypes.full)
			{
				// Warning-only checks: they add ErrList entries and their return values are
				// ignored, so they never make bldg_check fail.
				dep_rate_check();
			}

			if(type == bldgChecktypes.full)
			{
				zone_sched_check();
			}

            // CFD restrictions apply to any check type except simple and only when cfd_ctype is
            // positive; a cyclic contaminant simulation (sim_mf == 3) is rejected outright.
            if (type != bldgChecktypes.simple && prj.RunControlData.cfd_ctype > 0 && prj.RunControlData.sim_mf == 3)
            {
                clsProject.MessagePasser.RaiseError(1, "Cannot use CFD with a cyclic contaminant simulation.");
                indicate_error = true;
            }

            // For a coupled run with any contaminant simulation, one non-trace species is enough
            // to fail, and the loop stops after the first one so only one message is raised; more
            // than five contaminants also fail.
            if (type != bldgChecktypes.simple && prj.RunControlData.cfd_ctype > 0 && prj.RunControlData.sim_mf > 0)
            {
                foreach (var species in prj.ContamElements.SpeciesList)
                {
                    if (species.NonTrace == true)
                    {
                        clsProject.MessagePasser.RaiseError(1, "Cannot use non-trace contaminants in a coupled CFD simulation.");
                        indicate_error = true;
                        break;
                    }
                }
                if (prj.ContamElements.nCtms > 5)
                {
                    clsProject.MessagePasser.RaiseError(1, "No more than 5 contaminants are allowed in a coupled CFD simulation.");
                    indicate_error = true;
                }
            }
            if (type != bldgChecktypes.simple && prj.RunControlData.cfd_ctype > 0)
            {
                // CFD_check must pass before path boundary settings are assigned, and that
                // assignment happens only when cfd_ctype is above 1. The CPL0 files are read only
                // when no CFD error was found so far and the check type is full.
                indicate_error |= CFD_check();
                if( (!indicate_error) && prj.RunControlData.cfd_ctype > 1)
                {
                    indicate_error |= SetPathBCs();
                }
                if(!indicate_error && type == bldgChecktypes.full)
                {
                    for (int j = 1; j <= prj.ZoneList.Count; j++)
                    {
                        Zone zone = prj.ZoneList[j];
                        if(zone.CFDZN)
                        {
                            // The CPL0 file sits next to the project file and is named from the
                            // project name and the zone's CFD name; for example, project
                            // /proj/house.prj and zone name room1 give /proj/house_room1.cpl0.
                            String CPL0file, fname;
                            fname = System.IO.Path.GetFileNameWithoutExtension(prj.PrjPath);
                            fname += "_";
                            fname += zone.cfd_pname;
                            fname += ".cpl0";
                            CPL0file = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(prj.PrjPath), fname);

                            indicate_error |= ReadAndCheckCPL0(CPL0file);
                        }
                    }
                }
            }


			if(type == bldgChecktypes.full)
			{
				// The literal string "null" marks an unset file name. The weather file header is
				// checked only when sim_af is 1; a missing file and a bad header both fail the
				// check.
				if(prj.WTHfile != "null" && prj.RunControlData.sim_af == 1)
				{
					if(File.Exists(prj.WTHfile))
					{
                        int start = 0, end = 0;
                        // wth_test returns true when the header is invalid; start and end receive
                        // the dates read from the file, but only the returned flag is used here.
                        if (wth_test(prj.WTHfile, (int)wthtypes.wth, ref start, ref end))
                        {
                            clsProject.MessagePasser.RaiseError(2, "The weather file header is not valid.");
							indicate_error = true;
						}
					}
					else
					{
                        clsProject.MessagePasser.RaiseError(2, "The weather file path given is not valid.");
						indicate_error = true;
					}
				}
				// The contaminant file is checked only when sim_mf is above 1, with the same
				// missing-file and bad-header handling as the weather file.
				if(prj.CTMfile != "null" && prj.RunControlData.sim_mf > 1)
				{
                    if(File.Exists(prj.CTMfile))
					{
                        int start = 0, end = 0;
                        if (wth_test(prj.CTMfile, (int)wthtypes.ctm, ref start, ref end))
                        {
                            clsProject.MessagePasser.RaiseError(2, "The contaminant file header is not valid.");
							indicate_error = true;
						}
					}
					else
					{
                        clsProject.MessagePasser.RaiseError(2, "The contaminant file path given is not valid.");
						indicate_error = true;
					}
				}
			}
			return(indicate_error);
		}

		/// <summary>
		/// Warns about each deposition-rate source whose zone has a volume of exactly zero. Find
		/// locates the zone's icon so the entry gets a grid row and column; the entry's level comes
		/// from the zone itself.
		/// </summary>
		private bool dep_rate_check()
		{
			bool out_flag = false;
			int i;
			ContamBase.nsIcons.SourceSink pp;
			FindItem fndResult;

			for (i = 1; i <= prj.CssList.Count; i++)
			{
				pp = prj.CssList[i];
				// The volume test is an exact equality with zero, so only a zone whose volume is
				// precisely 0 is reported.
				if (pp.cse.Source_Type == nsElements.nsSourceSinkElements.enumSourceType.Deposition_Rate && pp.zone.Vol == 0)
				{
					fndResult = Find.FindItemByNumber(pp.zone.nr, eFndTypes.FT_ZON, prj);
					AddBldgCheckError(pp.zone.pld, fndResult.FindRow, fndResult.FindCol, @"Warning - A deposition rate source is located in a zone with zero volume.  This will prevent any deposition from occurring.");
					out_flag = true;
				}
			}

			return(out_flag);
		}

		/// <summary>
		/// Warns when any zone has a temperature schedule while tsdens is zero. Only the first such
		/// zone is reported, because the loop breaks after adding one entry.
		/// </summary>
		private bool zone_sched_check()
		{
			bool out_flag = false;
			FindItem fndResult;
			int i;
			Zone pp;

			// With a non-zero tsdens there is nothing to warn about, so the method returns false
			// without scanning zones.
			if (prj.RunControlData.tsdens != 0)
                return(false);

			for (i = 1; i <= prj.ZoneList.Count; i++)
			{
				pp = prj.ZoneList[i];
				if (pp.sched != null)
				{
					fndResult = Find.FindItemByNumber(pp.nr, eFndTypes.FT_ZON, prj);
					AddBldgCheckError(pp.pld, fndResult.FindRow, fndResult.FindCol, @"Warning - A zone uses a temperature schedule.  The vary density flag should be set in the simulation parameters.");
                    out_flag = true;
					break;
				}
			}
			return (out_flag);
		}

		/// <summary>
		/// Compacts a super element's sub node list to the sub nodes that have an icon on its own
		/// level, in icon order, and renumbers those icons to positions in the new list. The
		/// collection pass takes icons in the range CS_N..CTRLI, while the renumbering pass covers
		/// CL_EW..CTRLI, so each icon in that wider range gets the new position of the sub node it
		/// referred to.
		/// </summary>
		private void SE_pack(ctrlse SE)
		{
			int j;
			baseControl CPsp;
            clsIcon iconAdmin;

            IconList<baseControl> CtrlList2 = new IconList<baseControl>(); ;

			// A null element only raises an error; an element without a level is logged and keeps
			// its current sub node list unchanged.
			if (SE == null)
			{
				clsProject.MessagePasser.RaiseError(1, "Can not pack NULL Super Element");
				return;
			}

			if (SE.pld == null)
			{
                LogWriter.WriteLine("Super Element has no subnodes.");
                return;
			}
			foreach(clsIcon icn in SE.pld.Icons)
			{
				iconAdmin = icn;
				// Icons with number 0 or less do not refer to a sub node and are left out of the
				// new list.
				if (iconAdmin.number > 0 && iconAdmin.icon >= clsIcon.CS_N && iconAdmin.icon <= clsIcon.CTRLI)
				{
					CPsp = SE.pnl[iconAdmin.number];
					CtrlList2.Add(CPsp);
				}
			}
                
			// When no sub node icons were found, the renumbering pass is skipped and the element
			// ends up with an empty sub node list.
			if (CtrlList2.Count > 0)
			{
                foreach (clsIcon icn in SE.pld.Icons)
				{
					iconAdmin = icn;
					if (iconAdmin.number > 0 && iconAdmin.icon >= clsIcon.CL_EW && iconAdmin.icon <= clsIcon.CTRLI)
					{
						j = CtrlList2.GetItemNumber(SE.pnl[iconAdmin.number]);
						iconAdmin.number = j;
					}
				}
			}
			SE.pnl = CtrlList2;
		}

		/// <summary>
		/// Unlike clear_pc, this clears both input links of every sub node including phantom nodes,
		/// and empties the member lists of sum, average, maximum and minimum nodes so a later
		/// sketch read can fill them again.
		/// </summary>
		private void clear_pcSubNodes(IconList<baseControl> SubNodes)
		{
			foreach (var pp in SubNodes)
			{
                pp.cInputNode1 = pp.cInputNode2 = null;
				if (pp.control_type == baseControl.controlType.CT_SUM || pp.control_type == baseControl.controlType.CT_AVG ||
						pp.control_type == baseControl.controlType.CT_MAX || pp.control_type == baseControl.controlType.CT_MIN)
					((ct_sumavg) pp).Nodes.Clear();
			}
		}

		/// <summary>
		/// Rebuilds the main control list in sketch order, from the top level downward and in each
		/// level's icon order, then renumbers control icons to match. Each super node is followed
		/// directly by its sub nodes, so sub nodes get numbers in the main list too. For example,
		/// with icons numbered 3 on the top level and 1 below, the new list is old 3 then old 1,
		/// and those icons become 1 and 2.
		/// </summary>
		private void ctrl_pack()
		{
			int i,k;
			clsIcon anIcon;
			baseControl CPsp;
			ILevel pp;
			ct_sup p;

            IconList<baseControl> CtrlList2 = new IconList<baseControl>(); ;

			pp = prj.levels.Top;
			while (pp != null)
			{
				foreach(clsIcon icn in pp.Icons)
				{
					anIcon = icn;
					if (anIcon.number > 0)
					{
						// Only icons from CS_N to CTRLN, plus super node icons, add a control;
						// other control-range icons are handled only by the renumbering pass
						// below.
						if ((anIcon.icon >= clsIcon.CS_N && anIcon.icon <= clsIcon.CTRLN) || anIcon.icon == clsIcon.CTRLS)
						{
							CPsp = prj.CtrlList[anIcon.number];
							CtrlList2.Add(CPsp);
							if (anIcon.icon == clsIcon.CTRLS) /*super node*/
							{
								p = (ct_sup) CPsp;
								for (k = 1; k <= p.sctrle.pnl.Count; k++)
								{
									CtrlList2.Add(p.pnl[k]);
								}
							}
						}
					}
				}
				pp = pp.LevelBelow;
			}

            // Every icon in CL_EW..CTRLS is given the new position of the control its old number
            // pointed at. When the new list is empty this pass is skipped and the project is left
            // with an empty control list.
            if (CtrlList2.Count > 0)
			{
				pp = prj.levels.Top;
				while(pp != null)
				{
                    foreach (clsIcon icn in pp.Icons)
					{
						anIcon = icn;
						if (anIcon.number > 0)
						{
							if (anIcon.icon >= clsIcon.CL_EW && anIcon.icon <= clsIcon.CTRLS)
							{
								i = CtrlList2.GetItemNumber(prj.CtrlList[anIcon.number]);
								anIcon.number = i;
							}
						}
					}
					pp = pp.LevelBelow;
				}
			}
			prj.CtrlList = CtrlList2;
		}

		/// <summary>
		/// Recomputes the WPC flags of every path and junction from scratch: all are cleared first,
		/// and flags are set again only when the project uses WPC. A path touching ambient is
		/// flagged when it has an airflow element or AHS_O is set; AHS_R or AHS_X keep it
		/// unflagged; any other ambient path raises a definition error naming its list position.
		/// </summary>
		private void wpc_fix()
		{
			foreach(Path p in prj.PathList)
			{
				p.WPC_C = p.WPC_P = false;
				if(prj.UseWPC)
				{
					if(p.zn == prj.ambt || p.zm == prj.ambt)
					{
						if(p.afe != null) p.WPC_C = p.WPC_P = true;
						else if(p.AHS_O)  p.WPC_C = p.WPC_P = true;
						else if(p.AHS_R || p.AHS_X) p.WPC_C = p.WPC_P = false;
						else clsProject.MessagePasser.RaiseError(2, "WPC definition error for path " + (prj.PathList.GetItemNumber(p).ToString())); 
					}
				}
			}

			// A junction is flagged only when it is a terminalwithwind type sitting in the ambient
			// zone.
			foreach(Junction j in prj.JctList)
			{
				j.WPC_C = j.WPC_P = false;
				if(prj.UseWPC && j.jtype == Junction.jct_type.terminalwithwind && j.zn == prj.ambt)
				{
					j.WPC_C = j.WPC_P = true;
				}
			}
		}

//! check Control
/*! \returns false==no error
 */
		private bool ctrl_order(int nCtrlParm, ctrlse se)
		{
            List<baseControl> CtrlList3 = new List<baseControl>();
            List<baseControl> CtrlList4 = new List<baseControl>();

            //Add nodes with inreq=0, all others go to CtrlList4
            foreach (baseControl pp in (se != null ? se.pnl : prj.CtrlList))
            {
                if (se != null && pp == se.pin)
                {
                    CtrlList3.Add(pp);
                    pp.cseqnr = CtrlList3.Count;
                }
                else if (pp.inreq == 0 && pp.control_type != baseControl.controlType.CT_SPH)
                {
                    CtrlList3.Add(pp);
                    pp.cseqnr = CtrlList3.Count;
                }
                else
                {
                    CtrlList4.Add(pp);
                    pp.cseqnr = 0;
                }
            }

            //If CtrlList4 still has nodes to allocate, but we did not find any more nodes to add to CtrlList3
            //exit the loop and print error message about unordered nodes.
            bool gotAnother = true;
            // Each pass moves every waiting control whose inputs already have a sequence number,
            // and a control placed earlier in the same pass counts at once. The loop ends when all
            // are placed or a pass places nothing. Example: A has no inputs, B takes A, C takes B,
            // waiting in order C, B; pass one places B as 2 because C still sees B at 0, pass two
            // places C as 3.
            while (gotAnother && CtrlList4.Count>0)
            {
                List<baseControl> TempList = CtrlList4;
                CtrlList4 = new List<baseControl>();
                gotAnother = false;
                foreach (baseControl pp in TempList)
                {
                    bool nodeMoved = false;
                    if (pp.control_type == baseControl.controlType.CT_SPH)
                    {
                        if (se != null)
                        {
                            nodeMoved = true;
                        }
                        else if (pp.cInputNode1 != null && pp.cInputNode1.cseqnr != 0)
                        {
                            nodeMoved = true;
                        }
                    }
                    else if (pp.inreq == 1)
                    {
                        // A single-input super element input node is placed without looking at its
                        // input, which lies outside the element's list.
                        if (se != null && pp == se.pin)
                        {
                            nodeMoved = true;
                        }
                        else if (pp.cInputNode1.cseqnr != 0)
                        {
                            nodeMoved = true;
                        }
                    }
                    else if (pp.inreq == 2)
                    {
                        // A two-input super element input node waits only for its second input;
                        // other two-input controls wait for both.
                        if (se != null && pp == se.pin && pp.cInputNode2.cseqnr != 0)
                        {
                            nodeMoved = true;
                        }
                        else if (pp.cInputNode1.cseqnr != 0 && pp.cInputNode2.cseqnr != 0)
                        {
                            nodeMoved = true;
                        }
                    }
                    else if (pp.inreq > 2)
                    {
                        // Controls needing more than two inputs are treated as sum, average,
                        // maximum or minimum nodes and wait until every member has been placed; an
                        // empty member list makes the node ready at once, since the counter stops
                        // at 0 equal to Count.
                        ct_sumavg p = (ct_sumavg)pp;
                        int i = 0;
                        while (i < p.Nodes.Count)
                        {
                            if (p.Nodes[i].cseqnr == 0) break;
                            i++;
                        }
                        if (i == p.Nodes.Count)
                        {
                            nodeMoved = true;
                        }
                    }

                    if (nodeMoved)
                    {
                        CtrlList3.Add(pp);
                        pp.cseqnr = CtrlList3.Count;
                        gotAnother = true;
                    }
                    else
                    {
                        CtrlList4.Add(pp);
                    }
                }
            }

            // Failure is reported as a circular network, and the unsequenced controls are listed
            // in the log and in a second message by their positions in the project control list,
            // even when a super element was being ordered.
            if (nCtrlParm != CtrlList3.Count || CtrlList4.Count > 0)
            {
                clsProject.MessagePasser.RaiseError(2, "Circular control network");
                LogWriter.Write("  Unsequenced controls: ");
                string err="Unsequenced control nodes:" + Environment.NewLine;
                foreach(var ctrl in CtrlList4)
                {
					LogWriter.Write(prj.CtrlList.GetItemNumber(ctrl).ToString());
                    err += prj.CtrlList.GetItemNumber(ctrl).ToString();
                }
                LogWriter.WriteLine("");
                clsProject.MessagePasser.RaiseError(1, err);
                return true;
            }
            return false;
		}
		
//! check for unlinked nodes
		private bool airnet_check()
		{
            CONNCT[] connects1 = null;
            CONNCT[] connects2 = null;
            CONNCT[] connects3 = null;

			int[] zlinks;
			int[] jlinks;
			int nCONNECT1 = 0, nCONNECT2 = 0, nCONNECT3 = 0;
			int nz, nj;
			int i,j;
			bool oflag=false;
			bool azflag;
			
			// zlinks holds 1 for linked, 0 for not yet linked, indexed by zone number. Index 0
			// starts linked and stands for any end whose zone lookup gave -1 or 0. Zones without
			// VAR_P start linked, so they act as sources from which linking spreads alongside
			// index 0.
			zlinks = new int[prj.ZoneList.Count+1];
			zlinks[0] = 1;
			for(i=1; i<=prj.ZoneList.Count; i++) 
				if(!prj.ZoneList[i].VAR_P) zlinks[i] = 1;
			
			// Junctions that are not plain junctions start at -1, a value the propagation below
			// never reads as linked or unlinked, so they are neither linked nor reported; duct
			// terminals contribute only through the zone they sit in.
			jlinks = new int[prj.JctList.Count+1];
			for(i=1; i<=prj.JctList.Count; i++) if(prj.JctList[i].jtype != Junction.jct_type.junction) jlinks[i] = -1;

			//count the connections first, then fill them
			for(j=0; j<2; j++)
			{
				nCONNECT3 = nCONNECT2 = nCONNECT1 = 0;
				for(i=1; i<=prj.PathList.Count; i++)
				{
					var p = prj.PathList[i];
                    // Paths with AHS_P and paths whose element is a constant mass flow, constant
                    // volume flow or fan element are not added as connections.
                    if (!p.AHS_P && p.afe.afeType != typed_afe.enumAfe_type.FN_CMF && p.afe.afeType != typed_afe.enumAfe_type.FN_CVF
                                && p.afe.afeType != typed_afe.enumAfe_type.FN_FAN)
					{
						if(j>0)
						{
                            connects1[nCONNECT1].node1 = prj.ZoneList.GetItemNumber(p.zn);
                            connects1[nCONNECT1].node2 = prj.ZoneList.GetItemNumber(p.zm);
						}
						nCONNECT1++;
					}
				}

				for(i=1; i<=prj.DuctList.Count; i++)
				{
					var d=prj.DuctList[i];
                    // A duct joining two junctions goes to connects2, one joining two terminals
                    // links their zones in connects1, and one with a single junction end goes to
                    // connects3, pairing that junction with the zone of the terminal at the other
                    // end.
                    if (d.dfe.afeType != typed_afe.enumAfe_type.DD_CMF && d.dfe.afeType != typed_afe.enumAfe_type.DD_CVF &&
						  d.dfe.afeType != typed_afe.enumAfe_type.DD_FAN)
					{
						azflag = false;
						if(d.jn.jtype == Junction.jct_type.junction && d.jm.jtype == Junction.jct_type.junction)
						{
							azflag = true;
							if(j>0)
							{
                                connects2[nCONNECT2].node1 = prj.JctList.GetItemNumber(d.jn);
                                connects2[nCONNECT2].node2 = prj.JctList.GetItemNumber(d.jm);
							}
							nCONNECT2++;
						}
						if(d.jn.jtype != Junction.jct_type.junction && d.jm.jtype != Junction.jct_type.junction)
						{
							azflag = true;
							if(j>0)
							{
								connects1[nCONNECT1].node1 = prj.ZoneList.GetItemNumber(d.jn.zn);
								connects1[nCONNECT1].node2 = prj.ZoneList.GetItemNumber(d.jm.zn);
							}
							nCONNECT1++;
						}
						if(!azflag)
						{
							if(d.jn.jtype == Junction.jct_type.junction)
							{
								if(j>0)
								{
									connects3[nCONNECT3].node1 = prj.JctList.GetItemNumber(d.jn);
									connects3[nCONNECT3].node2 = prj.ZoneList.GetItemNumber(d.jm.zn);
								}
								nCONNECT3++;
							}
							if(d.jm.jtype == Junction.jct_type.junction)
							{
								if(j>0)
								{
									connects3[nCONNECT3].node1 = prj.JctList.GetItemNumber(d.jm);
									connects3[nCONNECT3].node2 = prj.ZoneList.GetItemNumber(d.jn.zn);
								}
								nCONNECT3++;
							}
						}
					}
				}
				// After the counting pass the arrays are allocated to the exact counts, so the
				// filling pass writes each slot once with the same index sequence.
				if(j==0)
				{
					connects1 = new CONNCT[nCONNECT1];
					connects2 = new CONNCT[nCONNECT2];
					connects3 = new CONNCT[nCONNECT3];
				}
			}

			// A lookup result of -1 cannot index zlinks, so such ends are folded into index 0; for
			// connects3 only the zone end needs this, since junction ends come from JctList
			// lookups.
			for(i=0; i<nCONNECT1; i++)
			{
				if(connects1[i].node1 == -1) connects1[i].node1 = 0;
				if(connects1[i].node2 == -1) connects1[i].node2 = 0;
			}
			for(i=0; i<nCONNECT3; i++)
			{
				if(connects3[i].node2 == -1) connects3[i].node2 = 0;
			}
			// Repeats full sweeps until one changes nothing, since a link found late in a sweep
			// can enable earlier connections. Example: ambient joined to zone 2 and zone 2 joined
			// to zone 3, both zones VAR_P; one sweep marks zone 2 and then zone 3, and a second
			// sweep finds no change and stops.
			oflag = true;
			while(oflag)
			{
				oflag = false;
				for(i=0; i<nCONNECT1; i++)
				{
					nz = connects1[i].node1;
					j =  connects1[i].node2;
					// A connection marks only when exactly one end is linked, so a -1 junction end
					// never spreads linking and never receives it.
					if((zlinks[nz] == 1 && zlinks[j] == 0) || (zlinks[nz] == 0 && zlinks[j] == 1))
					{
						oflag = true;
						zlinks[nz] = zlinks[j] = 1;
					}
				}
				for(i=0; i<nCONNECT2; i++)
				{
					nj = connects2[i].node1;
					j  =  connects2[i].node2;
					if((jlinks[nj] == 1 && jlinks[j] == 0) || (jlinks[nj] == 0 && jlinks[j] == 1))
					{
						oflag = true;
						jlinks[nj] = jlinks[j] = 1;
					}
				}
				for(i=0; i<nCONNECT3; i++)
				{
					nj = connects3[i].node1;
					j  = connects3[i].node2;
					if((jlinks[nj] == 1 && zlinks[j] == 0) || (jlinks[nj] == 0 && zlinks[j] == 1))
					{
						oflag = true;
						jlinks[nj] = zlinks[j] = 1;
					}
				}
			}

			// Index 0 is skipped, so only real zones and junctions left at 0 count as unlinked.
			oflag = false;
			for(i=1; i<=prj.ZoneList.Count; i++)
				if(zlinks[i] == 0) oflag = true;
			for(i=1; i<=prj.JctList.Count; i++)
				if(jlinks[i] == 0) oflag = true;
			if(oflag)
			{
				LogWriter.WriteLine("Unlinked nodes:");
				// pp ends on the highest-numbered level holding an unlinked zone or junction; only
				// that level's grid is scanned, so items on other levels appear only in the log.
				ILevel pp = prj.levels.Bottom;
				for(i=1; i<=prj.ZoneList.Count; i++)
				{
					if(zlinks[i] == 0)
					{
						LogWriter.WriteLine(string.Format("     zone: {0,3}", i));
						if(prj.levels.GetLevelNumber(prj.ZoneList[i].pld) > prj.levels.GetLevelNumber(pp))
							pp = prj.ZoneList[i].pld;
					}
				}
				for(i=1; i<=prj.JctList.Count; i++)
				{
					if(jlinks[i] == 0)
					{
						LogWriter.WriteLine(string.Format(" junction: {0,3}", i));
						if(prj.levels.GetLevelNumber(prj.JctList[i].ld) > prj.levels.GetLevelNumber(pp))
							pp = prj.JctList[i].ld;
					}
				}

				prj.SketchArrays.level_set(pp);
				// Scans the made-current level from the bottom-right cell toward the top-left,
				// adding an entry at each room or junction cell whose element number is still
				// unlinked.
				for (i = prj.Height - 2; i != 0; i--)
				{
					for (j = prj.Width - 1; j != 0; j--)
					{
						if(prj.SketchArrays.Paths[i, j] > 0)
						{
							if( prj.SketchArrays.Sketch[i, j] == (int) clsSketchArrays.sktvals.ROOM
									|| prj.SketchArrays.Sketch[i, j] == (int) clsSketchArrays.sktvals.ABROOM)
							{
								if(zlinks[prj.SketchArrays.Paths[i, j]] == 0)
                                    AddBldgCheckError(prj.SketchArrays.CurrentLevel, i, j,
                                                    "Zone not connected to ambient by variable flow link.");
							}
							if((prj.SketchArrays.Symbols[(int) prj.SketchArrays.Ducts[i, j]] & (int) clsSketchArrays.symbits.Junct) > 0)
							{
								if(jlinks[prj.SketchArrays.Paths[i, j]] == 0)
                                    AddBldgCheckError(prj.SketchArrays.CurrentLevel, i, j,
                                            "Junction not connected to ambient by variable flow link.");
							}
						}
					}
				}
                clsProject.MessagePasser.RaiseError(2, "Zones/junctions not connected to ambient by variable flow link." +
                    Environment.NewLine + "See CONTAMW2.LOG for list.");
			}
			return oflag;
		}

		/// <summary>
		/// Checks every control node and super node icon on every level: for nodes needing at most
		/// two inputs, the count of non-null input links must equal inreq. Example: a node with
		/// inreq 2 and only cInputNode1 set counts 1 and is reported. For a super node, each
		/// phantom sub node without a first input is also reported, once per such sub node.
		/// </summary>
		private bool ctrl_check()
		{
			bool out_flag=false;
			clsIcon anIcon;

			for(ILevel p= prj.levels.Bottom; p != null; p=p.LevelAbove)
			{
				foreach (clsIcon icn in p.Icons)
				{
					anIcon = icn;
					if(anIcon.icon == clsIcon.CTRLN || anIcon.icon == clsIcon.CTRLS)
					{
						if(anIcon.number > 0)
						{
							baseControl pp2 = prj.CtrlList[anIcon.number];
							int i = 0;
							if(pp2.inreq <= 2)
							{
								if(pp2.cInputNode1 != null)i++;
								if(pp2.cInputNode2 != null)i++;
								if(pp2.inreq != i)
								{
									out_flag = true;
                                    AddBldgCheckError(p, anIcon.row, anIcon.col,
                                        "A control has an incorrect number of inputs.");
								}
								if(pp2.control_type == baseControl.controlType.CT_SUP)
								{ //check phantoms
									ct_sup pp3 = (ct_sup) pp2;
									for(i=1; i<=pp3.sctrle.pnl.Count; i++)
									{
										baseControl cp = pp3.pnl[i];
										if(cp.control_type == baseControl.controlType.CT_SPH)
											if(cp.cInputNode1 == null)
											{
												out_flag = true;
                                                AddBldgCheckError(p, anIcon.row, anIcon.col,
                                                    "A super node has undefined phantom sub-nodes.");
											}
									}
								}
							}
						}
					}
				}
			}

			return out_flag;
		}

		/// <summary>
		/// Rebuilds the path, filter, junction, duct, source, exposure and note lists in
		/// top-to-bottom level and icon order, storing the value Add returns as each icon's new
		/// number. Filters have no icons of their own; they are gathered from the paths, junctions,
		/// ducts and AHS paths met along the way. Zone icons are skipped because zones_pack has
		/// already renumbered them.
		/// </summary>
		private void misc_pack()
		{
            clsIcon ca;
            ILevel p;
            int i;

            IconList<Path> PathList3 = new IconList<Path>();
            IconList<Filter> FilterList = new IconList<Filter>();
            IconList<Junction> JctList2 = new IconList<Junction>();
            IconList<Duct> DuctList2 = new IconList<Duct>();
            IconList<SourceSink> CssList2 = new IconList<SourceSink>();
            IconList<Exposure> PexpList2 = new IconList<Exposure>();
            IconList<Note> NoteList1 = new IconList<Note>();

			//ordering them on levels and position.
			p = prj.levels.Top;
			while(p != null)
			{
                foreach (clsIcon icon in p.Icons)
				{
					ca = icon;
					if(ca.number > 0)
					{
                        switch (ca.icon)
						{
							case (int) clsSketchArrays.sktvals.ROOM:
							case (int) clsSketchArrays.sktvals.ABROOM:
							case (int) clsSketchArrays.sktvals.SKYTEMP:
								break;
							case (byte) clsSketchArrays.sktpaths.AHS:
								// AHS icon numbers are 1-based while AhsList.Values is indexed
								// from 0, hence the -1. Only the filters of the AHS return and
								// supply paths are collected here; the AHS paths themselves are
								// appended after the loop.
								if(prj.PathList[prj.AhsList.Values[ca.number-1].path_r].fltr != null)
                                    FilterList.Add(prj.PathList[prj.AhsList.Values[ca.number - 1].path_r].fltr);
								if(prj.PathList[prj.AhsList.Values[ca.number-1].path_s].fltr != null)
                                    FilterList.Add(prj.PathList[prj.AhsList.Values[ca.number - 1].path_s].fltr);
								break;
							case (int) clsSketchArrays.sktpaths.CSPATH:
							case (int) clsSketchArrays.sktpaths.DOOR:
							case (int) clsSketchArrays.sktpaths.WINDOW:
							case (int) clsSketchArrays.sktpaths.HVAC:
							case (int) clsSketchArrays.sktpaths.ELEV:
							case (int) clsSketchArrays.sktpaths.LEAK:
							case (int) clsSketchArrays.sktpaths.TESTOPEN:
							case (int) clsSketchArrays.sktpaths.NOTYPE:
							case (int) clsSketchArrays.sktpaths.SUPPLY:
							case (int) clsSketchArrays.sktpaths.RETURN:
							{
                                Path pp = prj.PathList[ca.number];
                                ca.number = PathList3.Add(pp);
                                if (pp.fltr != null)
                                    FilterList.Add(pp.fltr);
                                break;
							}
							case (int) clsSketchArrays.sktjunctions.ELBOW:
							case (int) clsSketchArrays.sktjunctions.TEE:
							case (int) clsSketchArrays.sktjunctions.FCEILING:
							case (int) clsSketchArrays.sktjunctions.FFLOOR:
							case (int) clsSketchArrays.sktjunctions.TERMINAL:
							case (int) clsSketchArrays.sktjunctions.CROSS:
							case (int) clsSketchArrays.sktjunctions.TERMNJCT:
							{
								Junction pp2 = prj.JctList[ca.number];
                                ca.number = JctList2.Add(pp2);

								// Icons ordered before TERMINAL force the type to junction; icons
								// from TERMINAL onward turn any non-junction type,
								// terminalwithwind included, into terminal and leave junctions
								// unchanged.
								if(ca.icon < (int) clsSketchArrays.sktjunctions.TERMINAL)
								{ //change terminals to junctions
									pp2.jtype = Junction.jct_type.junction;
								}
								else if(pp2.jtype != Junction.jct_type.junction)
								{ //change interior junctions to terminals
									pp2.jtype = Junction.jct_type.terminal;
								}
								// A junction's attached duct is added here as well as through its
								// own duct icon, and its filter is collected along with it.
								if(pp2.dd != null)
								{
									Duct cp = pp2.dd;
									DuctList2.Add(cp);
									if(cp.fltr != null)
                                        FilterList.Add(cp.fltr);
								}
								if(pp2.fltr != null)
                                    FilterList.Add(pp2.fltr);
								break;
							}
							case (int) clsSketchArrays.symparts.H_DUCT:
							case (int) clsSketchArrays.symparts.U_DUCT:
							case (int) clsSketchArrays.symparts.D_U_DUCT:
							case (int) clsSketchArrays.symparts.V_DUCT:
							{
								Duct pp3 = prj.DuctList[ca.number];
                                ca.number = DuctList2.Add(pp3);
								if(pp3.fltr != null)
                                    FilterList.Add(pp3.fltr);
								break;
							}
							case (int) clsSketchArrays.symparts.SRC:
								ca.number = CssList2.Add(prj.CssList[ca.number]);
								break;
							case (int) clsSketchArrays.symparts.EXP:
								ca.number = PexpList2.Add(prj.PexpList[ca.number]);
								break;
							case (int) clsSketchArrays.sktvals.NOTE:
								ca.number = NoteList1.Add(prj.NoteList[ca.number]);
								break;
						}
					}
				}
				p = p.LevelBelow;
			}

			// The return, supply and other path of each AHS are appended after all icon paths, and
			// each AHS stores the values Add returns, so its path numbers point into the new list.
			for(i=0; i<prj.AhsList.Count; i++)
			{
				AHSystem ap;

                ap = prj.AhsList.Values[i];
                ap.path_r = PathList3.Add(prj.PathList[ap.path_r]);
                ap.path_s = PathList3.Add(prj.PathList[ap.path_s]);
                ap.path_x = PathList3.Add(prj.PathList[ap.path_x]);

			}

			// The new lists replace the project's lists only after every level has been walked, so
			// prj.PathList and the others still hold the old numbering during the loop that reads
			// them.
			prj.PathList = PathList3;
			prj.FilterList = FilterList;
			prj.DuctList = DuctList2;
			prj.JctList = JctList2;
			prj.CssList = CssList2;
			prj.PexpList = PexpList2;
			prj.NoteList = NoteList1;
		}

		/// <summary>
		/// Relinks the elements on the current level from the grid, scanning bottom-right to
		/// top-left. Cells in the sketch layer go to path_fix, zone_fix or css_fix by symbol bits,
		/// cells found only in the duct layer with duct bits go to duct_fix. Junctions wait for a
		/// second scan because jct_fix searches DuctList for a duct ending at the junction, which
		/// needs the duct ends set by duct_fix in the first scan.
		/// </summary>
		private void level_fix()
		{
			int i,j;
			int stype;
			for(i=prj.Height-2; i>0; i--)
			{
				for(j=prj.Width-1; j>0; j--)
					{
					if(prj.SketchArrays.Paths[i,j] > 0)
					{
						int key=prj.SketchArrays.Paths[i,j];
						if(prj.SketchArrays.Sketch[i,j] != 0)
						{
							stype = prj.SketchArrays.Symbols[prj.SketchArrays.Sketch[i,j]];
							if((stype & (int)clsSketchArrays.symbits.Path) != 0)
							{
								path_fix(key,i,j);
							}
							else if((stype & (int)clsSketchArrays.symbits.Room) != 0)
							{
								zone_fix(key, i,j);
							}
							else if((stype & (int)clsSketchArrays.symbits.Source) != 0)
							{
								css_fix(key,i,j);
							}
						}
						else if(prj.SketchArrays.Ducts[i,j] != 0)
						{
							stype = prj.SketchArrays.Symbols[prj.SketchArrays.Ducts[i,j]];
							if((stype & (int)clsSketchArrays.symbits.Duct) != 0)
							{
								duct_fix(key, i,j);
							}
						}
					}
				}
			}

			/**TERMINALS LAST--BECAUSE OF DUCT/ZONE*/
			for(i=prj.Height-2; i>0; i--)
			{
				for(j=prj.Width-1; j>0; j--)
				{
					if(prj.SketchArrays.Paths[i,j] > 0)
					{
						int key=prj.SketchArrays.Paths[i,j];
						if(prj.SketchArrays.Ducts[i,j] != 0)
						{
							stype = prj.SketchArrays.Symbols[prj.SketchArrays.Ducts[i,j]];
							if((stype & (int)clsSketchArrays.symbits.Junct) != 0)
							{
								jct_fix(key,i, j);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets a junction's zone from the cell: -1 gives ambient and upgrades a terminal to
		/// terminalwithwind; a positive zone gives that zone, clears the wind pressure data and
		/// downgrades terminalwithwind to terminal; any other value leaves no zone. The attached
		/// duct, if any, is relinked as well, and Ad is then taken from a duct connected to this
		/// junction.
		/// </summary>
		private void jct_fix(int n, int row, int col)
		{
			Duct dp;
			Junction pp = prj.JctList[n];

			if(prj.SketchArrays.Zones[row, col] == -1)
			{
				pp.zn = prj.ambt;
				if(pp.jtype == Junction.jct_type.terminal) pp.jtype = Junction.jct_type.terminalwithwind;
			}
			else if(prj.SketchArrays.Zones[row, col] > 0)
			{
				pp.zn = prj.ZoneList[prj.SketchArrays.Zones[row, col]];
				pp.wpp = null;
				pp.wPset = 0.0f;
				pp.wPmod = 0.0f;
				pp.wazm = 0.0f;
				if(pp.jtype == Junction.jct_type.terminalwithwind) pp.jtype = Junction.jct_type.terminal;
			}
			else
			{
				pp.zn = null;
			}
			if(pp.dd != null)
			{
				dp = pp.dd;
				duct_fix(prj.DuctList.GetItemNumber(dp), row, col);
			}
			// Ad is recalculated only when the junction type's numeric value is above zero;
			// otherwise it is left untouched.
			if((int)pp.jtype > 0)
			{
				dp = null;
				if(pp.dd != null)
				{
					dp = pp.dd;
				}
				else
				{ /*find TOP DUCT to set floor/ceiling*/
					// Takes the first duct in list order that has this junction at either end; dp
					// is reset to null for each duct that does not match, so it stays null when
					// none does.
					bool bFound = false;
					for (int i = 1; i <= prj.DuctList.Count; i++)
					{
					    dp = prj.DuctList[i];
						if(dp.jm != null && dp.jm == pp) {
							bFound = true;
							break;
						}
						if(dp.jn != null && dp.jn == pp) {
							bFound = true;
							break;
						}
						dp = null;
						if(bFound) break;
					}
                    // With no matching duct, the same cell on the level above is searched for an
                    // icon of FCEILING, FFLOOR or TERMNJCT with a positive number, and that
                    // junction's attached duct is used; when several match, the last one wins.
                    if (dp == null && pp.ld != null && pp.ld.LevelAbove != null)
					{
                        foreach (var ciTop in pp.ld.LevelAbove.Icons)
                        {
                            if (ciTop.icon == (int)clsSketchArrays.sktjunctions.FCEILING
                             || ciTop.icon == (int)clsSketchArrays.sktjunctions.FFLOOR
                             || ciTop.icon == (int)clsSketchArrays.sktjunctions.TERMNJCT)
                            {
                                if (ciTop.row == row
                                 && ciTop.col == col
                                 && ciTop.number > 0)
                                {
                                    dp = prj.JctList[ciTop.number].dd;
                                }
                            }
                        }
					}
				}
				if(dp != null)
				{
                    // The area is read from the duct element's own data, from Area for DD_PLR and
                    // from dd.area for the other listed types; element types not listed leave Ad
                    // as it was.
                    typed_afe.enumAfe_type afe1 = dp.dfe.afeType;
                    switch (afe1)
					{
						default:
							break;
						case typed_afe.enumAfe_type.DD_DWC:
                        {
                            dd_dwc dddwc = (dd_dwc)dp.dfe;
                            pp.Ad = dddwc.dd.area;
							break;
						}
						case typed_afe.enumAfe_type.DD_PLR:
						{
                             pl_orfc ddplr = (pl_orfc)dp.dfe;
                            pp.Ad = ddplr.Area;
							break;
						}
						case typed_afe.enumAfe_type.DD_FCN:
						{
                             pl_fcn ddfcn = (pl_fcn)dp.dfe;
                            pp.Ad = ddfcn.dd.area;
							break;
						}
						case typed_afe.enumAfe_type.DD_QCN:
						{
                             pl_qcn ddqcn = (pl_qcn)dp.dfe;
                            pp.Ad = ddqcn.dd.area;
							break;
						}
						case typed_afe.enumAfe_type.DD_FAN:
						{
                             fn_fan ddFan = (fn_fan)dp.dfe;
                            pp.Ad = ddFan.dd.area;
							break;
						}
						case typed_afe.enumAfe_type.DD_CMF:
						{
                             fn_cmf ddcmf = (fn_cmf)dp.dfe;
                            pp.Ad = ddcmf.dd.area;
							break;
						}
						case typed_afe.enumAfe_type.DD_CVF:
						{
                            fn_cvf ddcvf = (fn_cvf)dp.dfe;
                            pp.Ad = ddcvf.dd.area;
							break;
						}
						case typed_afe.enumAfe_type.DD_BDF:
						{
                            pl_bdf ddbdf = (pl_bdf)dp.dfe;
                            pp.Ad = ddbdf.dd.area;
							break;
						}
						case typed_afe.enumAfe_type.DD_BDQ:
						{
                             pl_bdq ddbdq = (pl_bdq)dp.dfe;
                            pp.Ad = ddbdq.dd.area;
							break;
						}
					}
				}
				else
				{
					// When no duct could be found at all, Ad falls back to the fixed constant
					// 0.0314.
					pp.Ad = 0.0314f;	
				}
			}
		}

		/// <summary>
		/// Resets the duct's grid symbol and icon from its direction, then finds its two end
		/// junctions. Horizontal directions follow the duct along the grid in both directions with
		/// duct_follow; up and down take the junction numbers of this cell and of the same cell on
		/// the sublevel. An end number of zero or less leaves that end without a junction.
		/// </summary>
		private void duct_fix(int nr, int row, int col)
		{
			int node1=0, node2=0;
			Duct dp;

			dp = prj.DuctList[nr];

		    switch(dp.dir) {
	            case Path.path_direction.StoN:
                    // The symbol written back depends only on dp.dir, so the sketch and the icon
                    // are brought into line with the stored direction.
                    prj.SketchArrays.Ducts[row, col] = dp.icon = (int)clsSketchArrays.symparts.H_DUCT;
		            node1 = prj.SketchArrays.duct_follow((int)clsSketchArrays.symparts.U_ARROW, prj.SketchArrays.Ducts, prj.SketchArrays.Paths, row, col, nr);
			        node2 = prj.SketchArrays.duct_follow((int)clsSketchArrays.symparts.D_ARROW, prj.SketchArrays.Ducts, prj.SketchArrays.Paths, row, col, nr);
					break;
	            case Path.path_direction.WtoE:	//W to E
                    prj.SketchArrays.Ducts[row, col] = dp.icon = (int)clsSketchArrays.symparts.U_DUCT;
		            node1 = prj.SketchArrays.duct_follow((int)clsSketchArrays.symparts.R_ARROW, prj.SketchArrays.Ducts, prj.SketchArrays.Paths, row, col, nr);
			        node2 = prj.SketchArrays.duct_follow((int)clsSketchArrays.symparts.L_ARROW, prj.SketchArrays.Ducts, prj.SketchArrays.Paths, row, col, nr);
					break;
	            case Path.path_direction.up:
		            node1 = prj.SketchArrays.SLPaths[row, col];
			        node2 = prj.SketchArrays.Paths[row, col];
					break;
	            case Path.path_direction.NtoS:
                    prj.SketchArrays.Ducts[row, col] = dp.icon = (int)clsSketchArrays.symparts.D_U_DUCT;
		            node1 = prj.SketchArrays.duct_follow((int)clsSketchArrays.symparts.D_ARROW, prj.SketchArrays.Ducts, prj.SketchArrays.Paths, row, col, nr);
			        node2 = prj.SketchArrays.duct_follow((int)clsSketchArrays.symparts.U_ARROW, prj.SketchArrays.Ducts, prj.SketchArrays.Paths, row, col, nr);
					break;
	            case Path.path_direction.EtoW:		//E to W
                    prj.SketchArrays.Ducts[row, col] = dp.icon = (int)clsSketchArrays.symparts.V_DUCT;
		            node1 = prj.SketchArrays.duct_follow((int)clsSketchArrays.symparts.L_ARROW, prj.SketchArrays.Ducts, prj.SketchArrays.Paths, row, col, nr);
			        node2 = prj.SketchArrays.duct_follow((int)clsSketchArrays.symparts.R_ARROW, prj.SketchArrays.Ducts, prj.SketchArrays.Paths, row, col, nr);
					break;
			case Path.path_direction.down:
				node1 = prj.SketchArrays.Paths[row, col];
				node2 = prj.SketchArrays.SLPaths[row, col];
				break;
			}

			if (node1 > 0)
				dp.jn = prj.JctList[node1];
			else
				dp.jn = null;

			if (node2 > 0)
				dp.jm = prj.JctList[node2];
			else
				dp.jm = null;
		}
			
		/// <summary>
		/// A source takes the zone number of its cell; ambient (-1) and undefined cells both leave
		/// it with no zone.
		/// </summary>
		private void css_fix(int n, int row, int col)
		{
			SourceSink pp=prj.CssList[n];
			if (prj.SketchArrays.Zones[row, col] > 0)
			{
				pp.zone = prj.ZoneList[prj.SketchArrays.Zones[row, col]];
			}
			else
			{
				pp.zone = null;
			}
		}

		/// <summary>
		/// Only plain room cells are handled; a zone whose stored level differs from the current
		/// level is moved to it, and the move is reported as a level 1 message.
		/// </summary>
		private void zone_fix(int n, int row, int col)
		{
			if (prj.SketchArrays.Sketch[row, col] != (int)clsSketchArrays.sktvals.ROOM)
				return;

			Zone pp = prj.ZoneList[n];

			if (pp.pld != prj.SketchArrays.CurrentLevel)
			{
				clsProject.MessagePasser.RaiseError(1, "Possible level error for zone " + (prj.ZoneList.GetItemNumber(pp)).ToString() + " fixed");
				pp.pld = prj.SketchArrays.CurrentLevel;
			}
		}

		/// <summary>
		/// AHS cells are skipped. A supply sets only the path's second zone and a return only its
		/// first, from the cell's own zone. Other paths get both zones from path_dir, and when
		/// neither side is ambient their wind settings are cleared. Any path whose stored level
		/// differs from the current one is moved to it and reported.
		/// </summary>
		private void path_fix(int n, int row, int col)
		{
			if(prj.SketchArrays.Sketch[row, col] == (int) clsSketchArrays.sktpaths.AHS)
				return;

			Path pp;

			pp = prj.PathList[n];
			if (prj.SketchArrays.Sketch[row, col] == (int) clsSketchArrays.sktpaths.SUPPLY)
			{
				if (prj.SketchArrays.Zones[row, col] > 0)
					pp.zm = prj.ZoneList[prj.SketchArrays.Zones[row, col]];
				else
					pp.zm = null;
			}
			else if (prj.SketchArrays.Sketch[row, col] == (int) clsSketchArrays.sktpaths.RETURN)
			{
				if (prj.SketchArrays.Zones[row, col] > 0)
					pp.zn = prj.ZoneList[prj.SketchArrays.Zones[row, col]];
				else
					pp.zn = null;
			}
			else
			{
				path_dir(pp, row, col);
				if(pp.zm != prj.ambt && pp.zn != prj.ambt)
				{
					pp.WIND = false;
					pp.wp = null;
					pp.wPset = 0.0f;
					pp.wPmod = 0.0f;
					pp.wazm = 0.0f;
				}
			}

			if(pp.ld != prj.SketchArrays.CurrentLevel)
			{
				clsProject.MessagePasser.RaiseError(1, "Possible level error for path " + (prj.PathList.GetItemNumber(pp)).ToString() + " fixed");
				pp.ld = prj.SketchArrays.CurrentLevel;
			}
		}

		/// <summary>
		/// Picks the zone numbers on the two sides of a path, n for the side the direction starts
		/// from and m for the side it points to. Example: a WtoE path at row 5, column 7 takes n
		/// from column 6 and m from column 8; an up path takes n from the sublevel's cell and m
		/// from this level's cell. -1 becomes ambient, a positive number becomes that zone, and
		/// everything else, -3 included, leaves no zone.
		/// </summary>
		private void path_dir(Path path, int row, int col)
		{
			int n, m;

			n = m = 0;
            switch (path.dir)
            {
				case Path.path_direction.StoN:
					n = prj.SketchArrays.Zones[row+1,col];
					m = prj.SketchArrays.Zones[row-1,col];
					break;
				case Path.path_direction.WtoE:	//W to E
					n = prj.SketchArrays.Zones[row,col-1];
					m = prj.SketchArrays.Zones[row,col+1];
					break;
				case Path.path_direction.up:		//up
					n = prj.SketchArrays.SLZones[row,col];
					m = prj.SketchArrays.Zones[row,col];
					break;
				case Path.path_direction.NtoS:
					n = prj.SketchArrays.Zones[row-1,col];
					m = prj.SketchArrays.Zones[row+1,col];
					break;
				case Path.path_direction.EtoW:		//E to W
					n = prj.SketchArrays.Zones[row,col+1];
					m = prj.SketchArrays.Zones[row,col-1];
					break;
				case Path.path_direction.down:		//down
					n = prj.SketchArrays.Zones[row,col];
					m = prj.SketchArrays.SLZones[row,col];
					break;
			}
		
			if(n == -1)
				path.zn = prj.ambt;
			else if(n == -3)
				path.zn = null;
			else if(n > 0)
				path.zn = prj.ZoneList[n];
			else
				path.zn = null;
		
			if(m == -1)path.zm = prj.ambt;
			else if(m == -3)path.zm = null;
			else if(m > 0)path.zm = prj.ZoneList[m];
			else path.zm = null;
		}
		
		/// <summary>
		/// Returns true when P's projection on the zone's axis, from point 1 to point 2, falls
		/// within the axis length widened by 0.005 at each end; the distance off the axis is not
		/// checked. Example: axis from (0,0,0) to (4,0,0) and P at (2,3,0) projects to 2, so the
		/// point is in bounds.
		/// </summary>
		private bool PointOnAxis(Zone zone, Vertex P)
		{
			bool inBound=true;
			float PosInf = 0.005f;
			Vertex unit = new Vertex();
			Vertex vec1 = new Vertex();
			float vlen, scprod;

			unit.x = zone.X2 - zone.X1;
			unit.y = zone.Y2 - zone.Y1;
			unit.z = zone.H2 - zone.H1;
			vlen = unit.ComputeVectorLength();
			// The axis direction is divided by its length, so the dot product below yields
			// distance along the axis in the same units as the length.
			unit.x /= vlen; unit.y /= vlen; unit.z /= vlen;
			vec1.x = P.x - zone.X1;
			vec1.y = P.y - zone.Y1;
			vec1.z = P.z - zone.H1;

			scprod = vec1.ComputeDotProduct(unit);
			if(scprod < (0.0-PosInf) || scprod > (vlen+PosInf))
				inBound = false;

			return inBound;
		}
		

		/// <summary>
		/// Validates 1D zones and every location that refers to one: zone axis and cell settings,
		/// then source extents, junctions, zone sensors, both sides of paths and occupancy schedule
		/// points. Returns false at the first level 2 failure, so later items are not checked;
		/// level 1 messages are warnings and checking continues. Returns true only when nothing
		/// failed.
		/// </summary>
		private bool geom_check()
		{
			Vertex vertex = new Vertex();
			Vertex vec1 = new Vertex();
			float vlen;
			float PosInf = 0.01f;

            
			foreach (Zone p in prj.ZoneList)
			{
				if(p != null && p.cdaxis != (int)clsProject.enum1Daxis.NStype)
				{
					vec1.x = p.X2-p.X1;
					vec1.y = p.Y2-p.Y1;
					vec1.z = p.H2-p.H1;
					vlen = vec1.ComputeVectorLength();
					// An axis shorter than 0.01 fails; a length between 0.01 and 1.0 only warns,
					// as does a cell length below 0.01, while a negative axial diffusion
					// coefficient fails.
					if(vlen < PosInf)
					{
                        clsProject.MessagePasser.RaiseError(2, string.Format("{0} {1} {2} {3} {4}", 
                            "Zone ", prj.ZoneList.GetItemNumber(p), "1D axis length (", vlen, " m) must be greater than 0.01 m."));
						return false;
					}
					if(vlen < 1.0f)
					{
                        clsProject.MessagePasser.RaiseError(1, string.Format("{0} {1} {2} {3} {4}",  
                            "Zone ", prj.ZoneList.GetItemNumber(p), "1D axis length (", vlen, " m) is less than 1.0 m."));
					}
					if(p.celldx < PosInf)
					{
                        clsProject.MessagePasser.RaiseError(1, string.Format("{0} {1} {2}{3} {4}",
                            "Zone ", prj.ZoneList.GetItemNumber(p), "1D cell length (", p.celldx, " m) is less than 0.01 m."));
					}
					if(p.axialD < 0.0)
					{
                        clsProject.MessagePasser.RaiseError(2, string.Format("{0} {1} {2}", "Zone ", prj.ZoneList.GetItemNumber(p),
                            " axial diffusion coef. must be greater than 0.0."));
						return false;
					}
				}
			}

			foreach (SourceSink p in prj.CssList)
			{
				Zone pz = p.zone;
				if(pz.cdaxis != (int)clsProject.enum1Daxis.NStype)
				{
					// Both the minimum and the maximum corner of the source must project onto its
					// zone's axis.
					vertex.x = p.Xmin;
					vertex.y = p.Ymin;
					vertex.z = p.Hmin;
					if(!PointOnAxis(pz, vertex))
					{
                        clsProject.MessagePasser.RaiseError(2, string.Format("{0} {1} {2}", "Source ", prj.CssList.GetItemNumber(p),
                            "Min point not located within extent of 1D zone axis."));
						return false;
					}
					vertex.x = p.Xmax;
					vertex.y = p.Ymax;
					vertex.z = p.Hmax;
					if(!PointOnAxis(pz, vertex))
					{
                        clsProject.MessagePasser.RaiseError(2, string.Format("{0} {1} {2}", "Source ", prj.CssList.GetItemNumber(p),
                            "Max point not located within extent of 1D zone axis."));
						return false;
					}
				}
			}

			// Junctions are checked against the 1D axis of their own zone, and the message names
			// junction or terminal from the junction type.
			foreach (Junction p in prj.JctList)
			{
				Zone pz = p.zn;
				if(pz.cdaxis != (int)clsProject.enum1Daxis.NStype)
				{
					vertex.x = p.X;
					vertex.y = p.Y;
					vertex.z = p.relHt;
					if(!PointOnAxis(pz, vertex))
					{
						if(p.jtype == Junction.jct_type.junction) 
                            clsProject.MessagePasser.RaiseError(2, string.Format("{0} {1} {2}", "Junction ", prj.JctList.GetItemNumber(p),
                                "location not within extent of 1D zone axis."));
						else
                            clsProject.MessagePasser.RaiseError(2, string.Format("{0} {1} {2}", "Terminal ", prj.JctList.GetItemNumber(p),
                                "location not within extent of 1D zone axis."));
						return false;
					}
				}
			}

            foreach (var control in prj.CtrlList)
			{
				if(control.control_type == baseControl.controlType.CT_SNS)
				{
					ct_sns sp = (ct_sns) control;
					// Only zone sensors with S_CELL set are placed on the axis; other sensors are
					// not checked.
					if(sp.stype == ct_sns.sensorType.zone)
					{
						Zone pz = (Zone)sp.src;
						if(pz.cdaxis != (int)clsProject.enum1Daxis.NStype && sp.S_CELL == true)
						{
							vertex.x = sp.X;
							vertex.y = sp.Y;
							vertex.z = sp.relHt;
							if(!PointOnAxis(pz, vertex))
							{
                                clsProject.MessagePasser.RaiseError(2, string.Format("{0} {1} {2}", "Sensor ", prj.CtrlList.GetItemNumber(control),
                                    "location not within extent of 1D zone axis."));
								return false;
							}
						}
					}
				}
			}

			foreach (Path pp in prj.PathList)
			{
				// Each path is checked against both the zone on its first side and the zone on its
				// second side, using the same location for both.
				for(int j=0; j<=1; j++)
				{
					Zone pz;
					if(j==0)pz = pp.zn;
					else pz = pp.zm;
					if(pz.cdaxis != (int)clsProject.enum1Daxis.NStype)
					{
						vertex.x = pp.X;
						vertex.y = pp.Y;
						vertex.z = pp.relHt;
						if(!PointOnAxis(pz, vertex))
						{
							string objtxt;
							if(pp.icon == (int)clsSketchArrays.sktpaths.SUPPLY)
								objtxt = "Supply";
							else if(pp.icon == (int)clsSketchArrays.sktpaths.RETURN)
								objtxt = "Return";
							else
								objtxt = "Path";
                            clsProject.MessagePasser.RaiseError(2, string.Format("{0} {1} {2}", objtxt, prj.PathList.GetItemNumber(pp),
                                "location not within extent of 1D zone axis."));
							return false;
						}
					}
				}
			}

            foreach (OccupancySchedule ocsch in prj.OccDaySchedList)
			{
				for(int i=0; i<ocsch.DataPoints.Count-1; i++)
				{
					if(ocsch.DataPoints.Values[i].zone != null
						 && ocsch.DataPoints.Values[i].zone.cdaxis != (int)clsProject.enum1Daxis.NStype)
					{
						Zone pz = ocsch.DataPoints.Values[i].zone;
						vertex.x = ocsch.DataPoints.Values[i].X;
						vertex.y = ocsch.DataPoints.Values[i].Y;
						vertex.z = ocsch.DataPoints.Values[i].relHt;
						if(!PointOnAxis(pz, vertex))
						{
                            clsProject.MessagePasser.RaiseError(2, string.Format("{0} {1} {2} {3} {4} {5} {6} {7} {8}",
                                                    "Occupancy Schedule:", ocsch.Name, "at time",
				                                    nsTime.TimeUtilities.IntTimeToStringTime(ocsch.DataPoints.Values[i].time), 
				                                    "Level:", pz.pld.Name, "Zone:", pz.Name,
                                                     System.Environment.NewLine + "Location not within extent of 1D zone axis."));
							return false;
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Sets the flow direction of every terminal from its neighbouring duct cells on each
		/// level, testing north, south, east, then west and taking the first non-empty one.
		/// Example: a terminal with a duct in the cell above gets NtoS. CROSS junctions get down
		/// and TERMNJCT junctions get up. The level that was current before the call is restored at
		/// the end, since level_set changes shared state.
		/// </summary>
		private bool term_dir_fix()
		{
			ILevel pHold=prj.SketchArrays.CurrentLevel;
			int i;
			int j;

			Junction pJct;
            ILevel pp = prj.levels.Bottom;
			while(pp != null)
			{
				prj.SketchArrays.level_set(pp);
				for(i=1; i<=prj.Height-1; i++)
				{
					for(j=1; j<=prj.Width-1; j++)
					{
						if(prj.SketchArrays.Ducts[i,j] == (int) clsSketchArrays.sktjunctions.TERMINAL)
						{
							pJct = prj.JctList[prj.SketchArrays.Paths[i,j]];
							if(prj.SketchArrays.Ducts[i-1,j] != 0)
							{
								pJct.fdir = Path.path_direction.NtoS;
							}
							else if(prj.SketchArrays.Ducts[i+1,j] != 0)
							{
								pJct.fdir = Path.path_direction.StoN;
							}
							else if(prj.SketchArrays.Ducts[i,j+1] != 0)
							{
								pJct.fdir = Path.path_direction.EtoW;
							}
							else if(prj.SketchArrays.Ducts[i,j-1] != 0)
							{
								pJct.fdir = Path.path_direction.WtoE;
							}
						}
						else if(prj.SketchArrays.Ducts[i,j] == (int) clsSketchArrays.sktjunctions.CROSS)
						{
							pJct = prj.JctList[prj.SketchArrays.Paths[i,j]];
							pJct.fdir = Path.path_direction.down;
						}
						else if(prj.SketchArrays.Ducts[i,j] == (int) clsSketchArrays.sktjunctions.TERMNJCT)
						{
							pJct = prj.JctList[prj.SketchArrays.Paths[i,j]];
							pJct.fdir = Path.path_direction.up;
						}
					}
				}
				pp = pp.LevelAbove;
			}

			prj.SketchArrays.level_set(pHold);
			return true;
		}

		/// <summary>
		/// Returns true when the header is invalid. The first three words must be the expected
		/// header word for the file type, a fixed program tag and "2.0". On a mismatch the reader
		/// rewinds, reports the first line and returns early. Otherwise one more line is read, and
		/// the first word of the next line and the word after it are converted to integer dates in
		/// first and last.
		/// </summary>
		private bool wth_test(string name,int filetype, ref int first, ref int last)
		{
			string  wthstrhdr = "WeatherFile";
			string  ctmstrhdr = "SpeciesFile";
			string[] hdrconv = new string[2]{wthstrhdr,  ctmstrhdr};
			bool out_flag=false;

			string str;
			using (StreamReader inStream = FileIO.GetInputStream(name))
			{
                clsBribemexReader inFile = new clsBribemexReader(inStream, false);
				str = inFile.ReadString(clsBribemexReader.ReadTypes.nextword);

				if(str != hdrconv[filetype])
				{
					out_flag = true;
				}
                str = inFile.ReadString(clsBribemexReader.ReadTypes.nextword);
				if(str != "ContamW") 
				{
					out_flag = true;
				}
                str = inFile.ReadString(clsBribemexReader.ReadTypes.nextword);
				if(str != "2.0") 
				{
					out_flag = true;
				}
				if(out_flag)
				{
                    inFile.Rewind();
                    str = inFile.ReadString(clsBribemexReader.ReadTypes.restofthisline);
					clsProject.MessagePasser.RaiseError(1, "Invalid header data: " + str);
					return out_flag;
				}
                str = inFile.ReadString(clsBribemexReader.ReadTypes.allofnextline);

                first = nsDate.DateUtilities.StringDateXToIntDateX(inFile.ReadString(clsBribemexReader.ReadTypes.firstwordnextline));
                last = nsDate.DateUtilities.StringDateXToIntDateX(inFile.ReadString(clsBribemexReader.ReadTypes.nextword));
			}

			return out_flag;
		}

		/// <summary>
		/// Clears the control links of every zone, path, junction and duct, and the input links of
		/// every control except phantom nodes, whose first input is kept; sum, average, maximum and
		/// minimum nodes also lose their member lists. Null list entries are skipped.
		/// </summary>
		private void clear_pc()
		{
			for(int i=1; i<=prj.ZoneList.Count; i++)
			{
				Zone p = prj.ZoneList[i];
				if(p != null)p.ctrl = null;
			}

			for(int i=1; i<=prj.PathList.Count; i++)
			{
				Path p = prj.PathList[i];
				if(p!= null) p.ctrl = null;
			}

			for(int i=1; i<=prj.JctList.Count; i++)
			{
				Junction p = prj.JctList[i];
				if(p != null) p.ctrl = null;
			}

			for(int i=1; i<=prj.DuctList.Count; i++)
			{
				Duct p = prj.DuctList[i];
				if(p != null) p.ctrl = null;
			}

			for(int i=1; i<=prj.CtrlList.Count; i++)
			{
				baseControl p = prj.CtrlList[i];
				if(p != null) 
				{
					if(p.control_type != baseControl.controlType.CT_SPH)
					{
						p.cInputNode1 = p.cInputNode2 = null;
					}
					if(p.control_type == baseControl.controlType.CT_SUM || p.control_type == baseControl.controlType.CT_AVG ||
					   p.control_type == baseControl.controlType.CT_MAX || p.control_type == baseControl.controlType.CT_MIN)
						((ct_sumavg) p).Nodes.Clear();
				}
			}
		}

		/// <summary>
		/// Rebuilds the zone list in top-to-bottom level and icon order, renumbering room icons by
		/// the value Add returns. After each level's rooms, the return and supply zones of the AHS
		/// icons on that level are appended and their new numbers are stored in the AHS.
		/// </summary>
		private void zones_pack()
		{
            Zone zona;
			ILevel p;
            clsIcon anIcon;
			AHSystem ap;
            List<int> miniList = new List<int>();

            ZoneList ZoneList2 = new ZoneList();

            p = prj.levels.Top;
			while(p != null)
			{
				miniList.Clear();
                foreach (clsIcon icn in p.Icons)
				{
					anIcon = icn;
					if(anIcon.icon == (int) clsSketchArrays.sktvals.ROOM && anIcon.number > 0)
					{
						zona = prj.ZoneList[anIcon.number];
                        anIcon.number = ZoneList2.Add(zona);
					}
					else if(anIcon.icon == (int) clsSketchArrays.sktpaths.AHS && anIcon.number > 0)
					{
					    miniList.Add(anIcon.number);
					}
				}
			    for (int i = 0; i < miniList.Count; i++)
				{
					ap = prj.AhsList.Values[miniList[i]-1];
                    ap.zone_r = ZoneList2.Add(prj.ZoneList[ap.zone_r]);
                    ap.zone_s = ZoneList2.Add(prj.ZoneList[ap.zone_s]);
				}
				p = p.LevelBelow;
			}

			// Other-room icons are renumbered only after every level's room icons are in the new
			// list, so GetItemNumber can find the zone even when its room icon lies on a lower
			// level.
			p = prj.levels.Top;
            while (p != null)
            {
                foreach (clsIcon icn in p.Icons)
                {
                    anIcon = icn;
                    if (anIcon.icon == (int)clsSketchArrays.sktvals.ABROOM && anIcon.number > 0)
                    {
                        anIcon.number = ZoneList2.GetItemNumber(prj.ZoneList[anIcon.number]);
                    }
                }
                p = p.LevelBelow;
            }

            prj.ZoneList = ZoneList2;
		}

		/// <summary>
		/// Checks the control link icon at one cell. The icon type sets act: 3 for control and
		/// super nodes, with no neighbour to look at; 2 for the SENSE_ links, which look at the
		/// next cell with dir 0 for north or south and 1 for east or west; 1 for the RMS_S_ links,
		/// which look at the next cell. Example: RMS_S_E at row 3, column 5 checks row 3, column 6.
		/// Returns true when a mismatch is found.
		/// </summary>
		private bool csa_check(short row, short col)
		{
			int k = prj.SketchArrays.Ctrls[row,col];
            int type = prj.SketchArrays.Links[row, col];
			baseControl ctrl=prj.CtrlList[k];
			bool out_flag = false;
			int act;
			int dir = 0; /*0=top; 1=bot; */
            short nrow = row, ncol = col;

            switch (type)
            {
                case (int)clsSketchArrays.ctrltypes.CONTMIN:
                case (int)clsSketchArrays.ctrltypes.CONTMAX:
                case (int)clsSketchArrays.ctrltypes.OPERATION:
                    act = 3;
                    break;
                case (int)clsSketchArrays.ctrltypes.SENSE_N:
                    act = 2;
                    nrow--;
                    dir = 0;
                    break;
                case (int)clsSketchArrays.ctrltypes.SENSE_E:
                    act = 2;
                    ncol++;
                    dir = 1;
                    break;
                case (int)clsSketchArrays.ctrltypes.SENSE_S:
                    act = 2;
                    nrow++;
                    dir = 0;
                    break;
                case (int)clsSketchArrays.ctrltypes.SENSE_W:
                    act = 2;
                    ncol--;
                    dir = 1;
                    break;
                case (int)clsSketchArrays.ctrltypes.RMS_S_N:
                    act = 1;
                    nrow--;
                    break;
                case (int)clsSketchArrays.ctrltypes.RMS_S_E:
                    act = 1;
                    ncol++;
                    break;
                case (int)clsSketchArrays.ctrltypes.RMS_S_S:
                    act = 1;
                    nrow++;
                    break;
                case (int)clsSketchArrays.ctrltypes.RMS_S_W:
                    act = 1;
                    ncol--;
                    break;
				default:
					act = 0;
					break;
			}
			// For act 1 the control is treated as a sensor, and its source must be the object
			// drawn in the neighbouring cell, taken from the duct layer first and the sketch layer
			// otherwise; for an AHS that object is its return path.
			if(act == 1) /*sensor/PATH*/
			{
				ct_sns sp = (ct_sns) ctrl;
				int ptr = prj.SketchArrays.Paths[nrow, ncol];
				int stype = prj.SketchArrays.Ducts[nrow, ncol];
                if (stype == 0) stype = prj.SketchArrays.Sketch[nrow, ncol];
				switch(stype)
				{
                    case (int)clsSketchArrays.symparts.H_DUCT:
                    case (int)clsSketchArrays.symparts.U_DUCT:
                    case (int)clsSketchArrays.symparts.D_U_DUCT:
                    case (int)clsSketchArrays.symparts.V_DUCT:
						if(sp.src != prj.DuctList[ptr])
						{
							out_flag = true;
						}
						break;
                    case (int)clsSketchArrays.sktpaths.CSPATH:
                    case (int)clsSketchArrays.sktpaths.DOOR:
                    case (int)clsSketchArrays.sktpaths.WINDOW:
                    case (int)clsSketchArrays.sktpaths.HVAC:
                    case (int)clsSketchArrays.sktpaths.ELEV:
                    case (int)clsSketchArrays.sktpaths.LEAK:
                    case (int)clsSketchArrays.sktpaths.TESTOPEN:
                    case (int)clsSketchArrays.sktpaths.NOTYPE:
                    case (int)clsSketchArrays.sktpaths.SUPPLY:
                    case (int)clsSketchArrays.sktpaths.RETURN:
						if(sp.src != prj.PathList[ptr])
						{
							out_flag = true;
						}
						break;
                    case (int)clsSketchArrays.sktpaths.AHS:
						{
							AHSystem ap = prj.AhsList.Values[ptr - 1];
							if(sp.src != prj.PathList[ap.path_r])
							{
								out_flag=true;
							}
						}
						break;
					case (int)clsSketchArrays.sktjunctions.ELBOW:
					case (int)clsSketchArrays.sktjunctions.TEE:
					case (int)clsSketchArrays.sktjunctions.FCEILING:
					case (int)clsSketchArrays.sktjunctions.FFLOOR:
					case (int)clsSketchArrays.sktjunctions.TERMINAL:
					case (int)clsSketchArrays.sktjunctions.CROSS:
					case (int)clsSketchArrays.sktjunctions.TERMNJCT:
						if(sp.src != prj.JctList[ptr])
						{
							out_flag = true;
						}
						break;
                    case (int)clsSketchArrays.sktvals.ROOM:
                    case (int)clsSketchArrays.sktvals.ABROOM:
						if(sp.src != prj.ZoneList[ptr])
						{
							out_flag = true;
						}
						break;
                    case (int)clsSketchArrays.sktvals.SKYTEMP:
						if(sp.src != prj.ambt)
						{
							out_flag = true;
						}
						break;
                    case (int)clsSketchArrays.symparts.EXP:
						if(sp.src != prj.PexpList[ptr])
						{
							out_flag = true;
						}
						break;
					// With no recognised object in the neighbouring cell, the sensor must point at
					// the zone containing the link cell itself, or at ambient.
					default:
						ptr = prj.SketchArrays.Zones[row, col];
						if(sp.src == prj.ZoneList[ptr] || sp.src == prj.ambt)
						{
						}
						else out_flag = true;
						break;
				}
			}
			else if(act == 2) /*path/duct/*/
			{ //paths, ducts, controls
				// For act 2 the neighbouring cell is read from the duct layer, then the sketch
				// layer, then the link layer, so a control icon is found only when no building
				// object occupies that cell.
				int ptr = prj.SketchArrays.Paths[nrow, ncol];
				int stype = prj.SketchArrays.Ducts[nrow, ncol]; //dp
                if (stype == 0) stype = prj.SketchArrays.Sketch[nrow, ncol]; //dp
                if (stype == 0) stype = prj.SketchArrays.Links[nrow, ncol]; //cp

				switch(stype)
				{
					case (int)clsSketchArrays.symparts.H_DUCT:
					case (int)clsSketchArrays.symparts.U_DUCT:
					case (int)clsSketchArrays.symparts.D_U_DUCT:
					case (int)clsSketchArrays.symparts.V_DUCT:
        		    case (int)clsSketchArrays.sktjunctions.ELBOW:
		            case (int)clsSketchArrays.sktjunctions.TEE:
		            case (int)clsSketchArrays.sktjunctions.FCEILING:
		            case (int)clsSketchArrays.sktjunctions.FFLOOR:
		            case (int)clsSketchArrays.sktjunctions.TERMINAL:
		            case (int)clsSketchArrays.sktjunctions.CROSS:
		            case (int)clsSketchArrays.sktjunctions.TERMNJCT:
        		    case (int)clsSketchArrays.symparts.SRC:
        		    case (int)clsSketchArrays.sktpaths.CSPATH:
        		    case (int)clsSketchArrays.sktpaths.DOOR:
        		    case (int)clsSketchArrays.sktpaths.WINDOW:
        		    case (int)clsSketchArrays.sktpaths.HVAC:
        		    case (int)clsSketchArrays.sktpaths.ELEV:
        		    case (int)clsSketchArrays.sktpaths.LEAK:
        		    case (int)clsSketchArrays.sktpaths.TESTOPEN:
        		    case (int)clsSketchArrays.sktpaths.NOTYPE:
        		    case (int)clsSketchArrays.sktpaths.SUPPLY:
        		    case (int)clsSketchArrays.sktpaths.RETURN:
        		    case (int)clsSketchArrays.sktpaths.AHS:
        		    case (int)clsSketchArrays.sktvals.ROOM:
        		    case (int)clsSketchArrays.sktvals.ABROOM:
					//these should have already been check in icons_chk
						break;

                    case (int)clsSketchArrays.ctrltypes.CONTMIN:
                    case (int)clsSketchArrays.ctrltypes.CONTMAX:
                    case (int)clsSketchArrays.ctrltypes.OPERATION:
						// A neighbouring control with fewer than three inputs is checked with
						// act_ctrl; nodes taking three or more inputs are accepted as they are.
						ptr = prj.SketchArrays.Ctrls[nrow, ncol];
						ctrl = prj.CtrlList[ptr];
						if(ctrl.inreq >= 3)
						{}
						else out_flag = prj.SketchArrays.act_ctrl(ptr, k, dir);
						break;
					default:
						{
							out_flag = true;
                            clsProject.MessagePasser.RaiseError(2, "NO (or incorrect) icon next to actuator");
							break;
						}
				}

			}
			// For a super control whose super element has CF_SNS set, every sensor sub node takes
			// its source from this cell: the zone number, or the junction number when a junction
			// icon from ELBOW to FFLOOR is in the duct layer. A zone sensor with -1 gets ambient,
			// other sensors get the junction; nothing is assigned when the number is 0 or below
			// -1.
			if(type == (int)clsSketchArrays.ctrltypes.OPERATION)
			{ //super ctrl
				ct_sup sp = (ct_sup) ctrl;
				int ptr = prj.SketchArrays.Zones[row, col];
				int stype = prj.SketchArrays.Ducts[row, col];
				ctrlse se;
				baseControl cp;

				int i=0;
				int nsub=0;
				se = sp.sctrle;
				if(se != null)
				{
					if(se.CF_SNS)
					{
                        if (stype >= (int)clsSketchArrays.sktjunctions.ELBOW && stype <= (int)clsSketchArrays.sktjunctions.FFLOOR)
						{
							ptr = prj.SketchArrays.Paths[row, col];
						}
						if(ptr > 0 || ptr==-1)
						{
							IconList<baseControl> ctrllist = sp.pnl;
							nsub = se.pnl.Count;
							for(i=1; i<=nsub; i++)
							{
								cp = ctrllist[i];
								if(cp.control_type == baseControl.controlType.CT_SNS)
								{
									ct_sns pc = (ct_sns) cp;
									pc.source = ptr;
									if(pc.stype == ct_sns.sensorType.zone)
									{
										if(ptr==-1)
											pc.src = prj.ambt;
										else
											pc.src = prj.ZoneList[ptr];
									}
									else
										pc.src = prj.JctList[ptr];
								}
							}
						}
					}
				}
			}
			return out_flag;
		}

		/// <summary>
		/// Checks the current level's grid and returns true on any error. Walls and zones are set
		/// first, and when zones_set reports a problem the method returns at once, since the scans
		/// below rely on the zone layer. The scans then cover undefined zones, ambient
		/// restrictions, wall paths and junctions, undefined items, and finally each control link
		/// through csa_check.
		/// </summary>
		private bool level_check()
		{
			int stype;
			short row, col;
			bool out_flag=false;
			bool lflag=false;

			/**walls-set()**/
			prj.SketchArrays.walls_set(false);

			/***zones_set()***/
			out_flag = prj.SketchArrays.zones_set(false, true);
			if(out_flag) return out_flag;

			// SBcolors is allocated afresh at grid size for each level checked.
			prj.SketchArrays.SBcolors = new byte[prj.Height, prj.Width];
			for(row=1; row<=prj.Height-2; row++)
			{
				for(col=1; col<=prj.Width-1; col++)
				{
					// A zone value of 0 or -2 counts as undefined; only the first such cell on a
					// level adds an entry and fails the check. The zero-volume entries below apply
					// only to these cells, only when sim_mf is above 1 with a non-zero transport
					// solver, and they never set out_flag.
					if(prj.SketchArrays.Zones[row, col] == 0 || prj.SketchArrays.Zones[row, col] == -2)
					{
						if(lflag == false)
						{
                            AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col, 
                                "At least one zone is not defined on level: " + prj.SketchArrays.CurrentLevel.Name);
							lflag = true;
							out_flag = true;
						}
						if(prj.RunControlData.sim_mf > 1 && prj.RunControlData.sim_transportSolver != 0)
						{
							if(prj.SketchArrays.Sketch[row, col] == (int)clsSketchArrays.sktvals.ROOM
								&& prj.SketchArrays.Paths[row, col] > 0)
							{
								Zone pp = prj.ZoneList[prj.SketchArrays.Zones[row, col]];
								if(pp.Vol <= 0)
								{
                                    AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col,
                                        "The zone named <" + pp.Name + "> on level <"
                                        + prj.SketchArrays.CurrentLevel.Name + "> has zero volume.");

								}
							}
							else if(prj.SketchArrays.Sketch[row, col] == (int)clsSketchArrays.sktpaths.AHS
								&& prj.SketchArrays.Paths[row, col] > 0)
							{
								AHSystem rp = prj.AhsList.Values[prj.SketchArrays.Paths[row, col] - 1];
								if(prj.ZoneList[rp.zone_r].Vol <= 0)
								{
                                    AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col, 
                                        "The simple AHS named <" + rp.Name + 
                                        "> has a return zone with zero volume.");
								}
								if(prj.ZoneList[rp.zone_s].Vol <= 0)
								{
                                    AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col, 
                                        "The simple AHS named <" + rp.Name + 
                                        "> has a supply zone with zero volume.");
								}
							}
						}
					}
				}
			}

			for(row=1; row<=prj.Height-2; row++)
			{
				for(col=1; col<=prj.Width-1; col++)
				{
					if(prj.SketchArrays.Sketch[row, col] != 0)
					{
						stype = prj.SketchArrays.Sketch[row, col];
						int key = prj.SketchArrays.Symbols[stype];
                        // Cells in the ambient zone may not hold an AHS supply, an AHS return or
                        // any source symbol; each case adds an entry and fails.
                        if (prj.SketchArrays.Zones[row, col] == -1)
						{
                            if (stype == (int)clsSketchArrays.sktpaths.SUPPLY)
							{
								out_flag = true;
                                AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col,
                                    "AHS supply not permitted in ambient zone");
							}
							else if(
                                    prj.SketchArrays.Sketch[row, col] == (int)clsSketchArrays.sktpaths.RETURN)
							{
								out_flag = true;
                                AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col,
                                    "AHS return not permitted in ambient zone");
							}
							else if((key & (int) clsSketchArrays.symbits.Source) != 0)
							{
								out_flag = true;
                                AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col,
                                    "Contaminant source not permitted in ambient zone");
							}
						}
						// Wall paths other than AHS, supply and return are checked against the
						// walls and zones around them.
						if((key & (int) clsSketchArrays.symbits.Path) != 0)
                            if (prj.SketchArrays.Sketch[row, col] != (int)clsSketchArrays.sktpaths.AHS
                                && prj.SketchArrays.Sketch[row, col] != (int)clsSketchArrays.sktpaths.SUPPLY
                                && prj.SketchArrays.Sketch[row, col] != (int)clsSketchArrays.sktpaths.RETURN)
							{
								out_flag |= path_check(row, col);
							}
					}
					// A junction on this level and a junction in the sublevel's duct layer at the
					// same cell are both checked with jct_check, which always reads this level's
					// cell and its sublevel counterpart.
					if(prj.SketchArrays.Ducts[row, col] != 0)
					{
						stype = prj.SketchArrays.Symbols[prj.SketchArrays.Ducts[row, col]];
                        if ((stype & (int)clsSketchArrays.symbits.Junct) != 0)
						{
							out_flag |= jct_check(row, col);
						}
					}
					if(prj.SketchArrays.SLDucts[row, col] != 0)
					{
						stype = prj.SketchArrays.Symbols[prj.SketchArrays.SLDucts[row, col]];
                        if ((stype & (int)clsSketchArrays.symbits.Junct) != 0)
						{
							out_flag |= jct_check(row, col);
						}
					}
				}
			}

			for(row=1; row<=prj.Height-2; row++)
			{
				for(col=1; col<=prj.Width-1; col++)
				{
					// A symbol whose element number is zero or below is undefined; the check fails
					// even for symbol types with no message of their own.
					if(prj.SketchArrays.Paths[row, col] <= 0 && prj.SketchArrays.Sketch[row, col] != 0)
					{
						switch (prj.SketchArrays.Sketch[row, col])
						{
							case (int) clsSketchArrays.sktvals.ROOM:
                                AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col, "A zone is not defined.");
								break;
							case (int) clsSketchArrays.sktpaths.CSPATH:
							case (int) clsSketchArrays.sktpaths.DOOR:
							case (int) clsSketchArrays.sktpaths.WINDOW:
							case (int) clsSketchArrays.sktpaths.HVAC:
							case (int) clsSketchArrays.sktpaths.ELEV:
							case (int) clsSketchArrays.sktpaths.LEAK:
							case (int) clsSketchArrays.sktpaths.TESTOPEN:
							case (int) clsSketchArrays.sktpaths.NOTYPE:
                                AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col, "A path is not defined.");
								break;
							case (int) clsSketchArrays.sktpaths.SUPPLY:
                                AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col, "An AHS supply is not defined.");
								break;
							case (int) clsSketchArrays.sktpaths.RETURN:
                                AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col, "An AHS return is not defined.");
								break;
							case (int) clsSketchArrays.sktvals.NOTE:
                                AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col, "A annotation is not defined.");
								break;
							case (int) clsSketchArrays.sktpaths.AHS:
                                AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col, "A simple AHS is not defined.");
								break;
							case (int) clsSketchArrays.symparts.EXP:
                                AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col, "A personal exposure is not defined.");
								break;
							case (int) clsSketchArrays.symparts.SRC:
                                AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col, "A source/sink is not defined.");
								break;
						}
						out_flag = true;
					}
					// A duct symbol with element number exactly 0 is undefined and fails the
					// check.
					if(prj.SketchArrays.Paths[row, col] == 0 && prj.SketchArrays.Ducts[row, col] != 0)
					{
						switch (prj.SketchArrays.Ducts[row, col])
						{
							case (int) clsSketchArrays.symparts.H_DUCT:
							case (int) clsSketchArrays.symparts.U_DUCT:
							case (int) clsSketchArrays.symparts.D_U_DUCT:
							case (int) clsSketchArrays.symparts.V_DUCT:
                                AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col, "A duct segment is not defined.");
								break;
							case (int) clsSketchArrays.sktjunctions.ELBOW:
							case (int) clsSketchArrays.sktjunctions.TEE:
							case (int) clsSketchArrays.sktjunctions.FCEILING:
							case (int) clsSketchArrays.sktjunctions.FFLOOR:
                                AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col, "A duct junction is not defined.");
								break;
							case (int) clsSketchArrays.sktjunctions.TERMINAL:
							case (int) clsSketchArrays.sktjunctions.CROSS:
							case (int) clsSketchArrays.sktjunctions.TERMNJCT:
                                AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col, "A duct terminal is not defined.");
								break;
						}
						out_flag = true;
					}
					// A link symbol with no control number is undefined; SENSE_ and other unlisted
					// link types fail without a message.
					if(prj.SketchArrays.Ctrls[row, col] == 0 && prj.SketchArrays.Links[row, col] != 0)
					{
						switch(prj.SketchArrays.Links[row, col])
						{
                            case (int)clsSketchArrays.ctrltypes.RMS_S_N:
                            case (int)clsSketchArrays.ctrltypes.RMS_S_E:
                            case (int)clsSketchArrays.ctrltypes.RMS_S_S:
                            case (int)clsSketchArrays.ctrltypes.RMS_S_W:
                                AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col, "A control sensor is not defined.");
								break;
                            case (int)clsSketchArrays.ctrltypes.CONTMIN:
                            case (int)clsSketchArrays.ctrltypes.CONTMAX:
                                AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col, "A control node is not defined.");
								break;
                            case (int)clsSketchArrays.ctrltypes.OPERATION:
                                AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col, "A super control node is not defined.");
								break;
						}
						out_flag = true;
					}
					// For a constant-minimum control icon, a CVF or DVF control whose name
					// cdvn_test reports against the project's CVFfile or DVFfile is recorded as
					// undefined and fails the check.
					if(prj.SketchArrays.Links[row, col] == (int)clsSketchArrays.ctrltypes.CONTMIN &&
							prj.SketchArrays.Ctrls[row, col] != 0)
					{
						baseControl pp=prj.CtrlList[prj.SketchArrays.Ctrls[row, col]];
						if(pp != null)
						{
							if(pp.control_type == baseControl.controlType.CT_CVF)
							{
								ct_cdvf cp = (ct_cdvf) pp;
								if(prj.CVFfile.cdvn_test(cp.Name))
								{
                                    AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col, "A CVF control node is not defined.");
									out_flag = true;
								}
							}
							else if(pp.control_type == baseControl.controlType.CT_DVF)
							{
								ct_cdvf cp = (ct_cdvf) pp;
								if(prj.DVFfile.cdvn_test(cp.Name))
								{
                                    AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col, "A DVF control node is not defined.");
									out_flag = true;
								}
							}
						}
					}
				}
			}

			/*****CHECK CONTROLS****/
			for(row=1; row<=prj.Height-2; row++)
			{
				for(col=1; col<=prj.Width-1; col++)
				{
					// Every cell holding a link icon is checked, and any failure fails the level.
					if(prj.SketchArrays.Links[row, col] != 0)
					{
						if(csa_check(row, col))
							out_flag = true;
					}
				}
			}

			return out_flag;
		}

		/// <summary>
		/// Checks a path drawn on a wall. Walls value 0 marks a floor path, which needs a level
		/// below, no sublevel wall in that cell and different zones above and below. U_ARROW
		/// compares the zones north and south, L_ARROW those west and east. Matching zones fail
		/// unless the shared value is -2 or 0; any other wall value fails without a message.
		/// </summary>
		private bool path_check(short row, short col)
		{
			bool out_flag = false;
			int stype;
			stype = prj.SketchArrays.Walls[row, col];

			if(stype == 0)	/*horizontal*/
			{
				if(prj.SketchArrays.CurrentLevel.LevelBelow == null)
				{
					out_flag = true;
                    AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col, "Path is not above a sublevel");
				}
				else if(prj.SketchArrays.SLWalls[row, col] != 0)
				{
					out_flag = true;
                    AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col, "Path is above a sublevel wall");
				}
				else if(prj.SketchArrays.Zones[row, col] 
					   == prj.SketchArrays.SLZones[row, col])
				{
					if(prj.SketchArrays.Zones[row, col] != -2 && prj.SketchArrays.Zones[row, col] != 0)
					{
						out_flag = true;
                        AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col, "Same zone on both sides of \"floor\"");
					}
				}
			}
            else if (stype == (int)clsSketchArrays.symparts.U_ARROW)
			{
				if (prj.SketchArrays.Zones[row - 1, col]
				   == prj.SketchArrays.Zones[row + 1, col])
				{
					if(prj.SketchArrays.Zones[row - 1, col] != -2 && prj.SketchArrays.Zones[row - 1, col] != 0)
					{
						out_flag = true;
                        AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col, "Same zone on both sides of wall");
					}
				}


			}
            else if (stype == (int)clsSketchArrays.symparts.L_ARROW)
			{
				if (prj.SketchArrays.Zones[row, col - 1]
				   == prj.SketchArrays.Zones[row, col + 1])
				{
					if(prj.SketchArrays.Zones[row, col - 1] != -2 && prj.SketchArrays.Zones[row, col - 1] != 0)
					{
						out_flag = true;
                        AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col, "Same zone on both sides of wall");
					}
				}
			}
			else
			{
				out_flag = true;
			}

			return out_flag;
		}

		/// <summary>
		/// Checks a junction cell on the current level. hflag is set when this cell connects
		/// downward (FCEILING, FFLOOR, TERMNJCT) and lflag when the sublevel cell connects upward
		/// (TEE, FFLOOR, CROSS); either without the other fails. lflag is computed only when a
		/// level below exists, so FCEILING on the bottom level always fails.
		/// </summary>
		private bool jct_check(short row, short col)
		{
			int stype;
			int count = 0;
			int key;
			bool hflag=false;
			bool lflag=false;
			bool out_flag=false;

			stype = prj.SketchArrays.Ducts[row, col];
            if (stype == (int)clsSketchArrays.sktjunctions.FCEILING
                || stype == (int)clsSketchArrays.sktjunctions.FFLOOR
                || stype == (int)clsSketchArrays.sktjunctions.TERMNJCT)
            {
                hflag = true;
            }

            if (prj.SketchArrays.CurrentLevel.LevelBelow != null)
            {
                key = prj.SketchArrays.SLDucts[row, col];
                if (key == (int)clsSketchArrays.sktjunctions.TEE
                    || key == (int)clsSketchArrays.sktjunctions.FFLOOR
                    || key == (int)clsSketchArrays.sktjunctions.CROSS)
                {
                    lflag = true;
                }
                else
                {
                    lflag = false;
                }
            }
            if (hflag && lflag == false)
            {
                out_flag = true;
                if (prj.SketchArrays.Ducts[row, col] == (int)clsSketchArrays.sktjunctions.FCEILING || prj.SketchArrays.Ducts[row, col] == (int)clsSketchArrays.sktjunctions.FFLOOR)
                {
                    AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col,
                        "A junction requires an upward junction from the level below.");
                }
                else
                {
                    AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col,
                        "A terminal requires an upward junction from the level below.");
                }
            }
            if (lflag && hflag == false)
            {
                out_flag = true;
                if (prj.SketchArrays.Ducts[row, col] == (int)clsSketchArrays.sktjunctions.TEE || prj.SketchArrays.Ducts[row, col] == (int)clsSketchArrays.sktjunctions.FFLOOR)
                {
                    AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col,
                        "A junction requires a downward junction from the level above.");
                }
                else
                {
                    AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col,
                        "A terminal requires a downward junction from the level above.");
                }
            }
            // With no vertical mismatch, the four neighbouring duct cells are counted: an ELBOW
            // needs at least two, TEE and FCEILING at least one, a TERMINAL at least one. Example:
            // an ELBOW with a duct only to its west counts 1 and fails.
            if (out_flag == false && stype != 0)
            {
                if (prj.SketchArrays.Ducts[row, col - 1] != 0) count++;
                if (prj.SketchArrays.Ducts[row - 1, col] != 0) count++;
                if (prj.SketchArrays.Ducts[row, col + 1] != 0) count++;
                if (prj.SketchArrays.Ducts[row + 1, col] != 0) count++;
                if (stype == (int)clsSketchArrays.sktjunctions.ELBOW && count < 2)
                {
                    out_flag = true;
                    AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col,
                                "A junction must connect to at least two horizontal ducts.");
                }
                if (stype == (int)clsSketchArrays.sktjunctions.TEE ||
                     stype == (int)clsSketchArrays.sktjunctions.FCEILING)
                {
                    if (count < 1)
                    {
                        out_flag = true;
                        AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col,
                                    "A junction must connect to at least one horizontal duct");
                    }
                }
                if (stype == (int)clsSketchArrays.sktjunctions.TERMINAL && count < 1)
                {
                    out_flag = true;
                    AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col,
                                    "A terminal must connect to one horizontal duct.");
                }
            }
            // On the top level, TEE, FFLOOR and CROSS fail because they connect upward to a level
            // that does not exist.
            if (out_flag == false && stype != 0 && prj.SketchArrays.CurrentLevel.LevelAbove == null)
            {
                if (stype == (int)clsSketchArrays.sktjunctions.TEE
                    || stype == (int)clsSketchArrays.sktjunctions.FFLOOR
                    || stype == (int)clsSketchArrays.sktjunctions.CROSS)
                {
                    out_flag = true;
                    if (stype == (int)clsSketchArrays.sktjunctions.TEE || stype == (int)clsSketchArrays.sktjunctions.FFLOOR)
                    {
                        AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col,
                            "A junction cannot connect upward from highest level");
                    }
                    else
                    {
                        AddBldgCheckError(prj.SketchArrays.CurrentLevel, row, col,
                            "A terminal cannot connect upward from highest level");
                    }
                }
            }
			return out_flag;
		}


		/// <summary>
		/// Checks the stored number of every icon on every level against the size of the list its
		/// type refers to, raising a level 2 message per bad icon and writing nothing to ErrList.
		/// Zones accept 1 to Count and -1 or -2; walls must be 0; the main duct symbols need 1 to
		/// Count; ambient temperature icons must be -1; most other types accept 0 to Count; any
		/// unlisted icon type is reported as invalid.
		/// </summary>
		internal void icons_chk()
		{
			for(ILevel p=prj.levels.Bottom; p != null; p=p.LevelAbove)
			{
                for (int i = 0; i < p.Icons.Count; i++)
                {
                    clsIcon ia = p.Icons[i];
					string ms = ": level " + prj.levels.GetLevelNumber(p) + " icon (" 
						+ ia.icon + " " + ia.col + " " + ia.row + " " + ia.number + ")";
					switch(ia.icon)
					{
						case (int) clsSketchArrays.sktvals.ROOM:
						case (int) clsSketchArrays.sktvals.ABROOM:
							if(ia.number > prj.ZoneList.Count
								   || ia.number < -2 || ia.number == 0)
                                clsProject.MessagePasser.RaiseError(2, "Invalid zone #" + ms);
							break;
                    case (int)clsSketchArrays.symparts.WALL:
                    case (int)clsSketchArrays.symparts.D_WALL:
                    case (int)clsSketchArrays.symparts.FLOOR:
                    case (int)clsSketchArrays.symparts.CEILING:
                    case (int)clsSketchArrays.symparts.L_ARROW:
                    case (int)clsSketchArrays.symparts.R_ARROW:
                    case (int)clsSketchArrays.symparts.U_ARROW:
                    case (int)clsSketchArrays.symparts.D_ARROW:
                    case clsIcon.WL_NW: case clsIcon.WL_NE: case clsIcon.WL_NES: case clsIcon.WL_ESW:
                    case clsIcon.WL_NSW: case clsIcon.WL_NEW: case clsIcon.WL_NESW:
							if(ia.number != 0)
                                clsProject.MessagePasser.RaiseError(2, "Invalid wall #" + ms);
							break;
                    case (int)clsSketchArrays.sktpaths.CSPATH:
                    case (int)clsSketchArrays.sktpaths.DOOR:
                    case (int)clsSketchArrays.sktpaths.WINDOW:
                    case (int)clsSketchArrays.sktpaths.HVAC:
                    case (int)clsSketchArrays.sktpaths.ELEV:
                    case (int)clsSketchArrays.sktpaths.LEAK:
                    case (int)clsSketchArrays.sktpaths.TESTOPEN:
                    case (int)clsSketchArrays.sktpaths.NOTYPE:
                    case (int)clsSketchArrays.sktpaths.SUPPLY:
                    case (int)clsSketchArrays.sktpaths.RETURN:
							if(ia.number > prj.PathList.Count || ia.number < 0)
                                clsProject.MessagePasser.RaiseError(2, "Invalid path #" + ms);
							break;
						case (int) clsSketchArrays.sktvals.NOTE:
							if(ia.number > prj.NoteList.Count || ia.number < 0)
                                clsProject.MessagePasser.RaiseError(2, "Invalid note #" + ms);
							break;
						case (int) clsSketchArrays.sktpaths.AHS:
							if(ia.number > prj.AhsList.Count || ia.number < 0)
                                clsProject.MessagePasser.RaiseError(2, "Invalid AHS #" + ms);
							break;
						case (int) clsSketchArrays.symparts.EXP:
						case clsIcon.PERSON:
							if(ia.number > prj.PexpList.Count || ia.number < 0)
                                clsProject.MessagePasser.RaiseError(2, "Invalid exposure #" + ms);
							break;
						case (int) clsSketchArrays.symparts.SRC:
						case clsIcon.CONT_RX:
							if(ia.number > prj.CssList.Count || ia.number < 0)
                                clsProject.MessagePasser.RaiseError(2, "Invalid source #" + ms);
							break;
                    case (int)clsSketchArrays.dispvals.S_H_DUCT:
                    case (int)clsSketchArrays.dispvals.S_U_DUCT:
                    case (int)clsSketchArrays.dispvals.S_D_U_DUCT:
                    case (int)clsSketchArrays.dispvals.S_V_DUCT:
                    case (int)clsSketchArrays.dispvals.S_ELBOW:
                    case (int)clsSketchArrays.dispvals.S_TEE:
                    case (int)clsSketchArrays.dispvals.S_F:
                    case clsIcon.DCT_NW: case clsIcon.DCT_NE: case clsIcon.DCT_EWg: case clsIcon.DCT_NSg:
							if(ia.number > prj.DuctList.Count || ia.number < 0)
                                clsProject.MessagePasser.RaiseError(2, "Invalid duct #" + ms);
							break;
						case (int) clsSketchArrays.symparts.H_DUCT:
						case (int) clsSketchArrays.symparts.U_DUCT:
						case (int) clsSketchArrays.symparts.D_U_DUCT:
						case (int) clsSketchArrays.symparts.V_DUCT:
							if(ia.number > prj.DuctList.Count || ia.number < 1)
                                clsProject.MessagePasser.RaiseError(2, "Invalid duct #" + ms);
							break;
						case (int) clsSketchArrays.sktjunctions.ELBOW:
						case (int) clsSketchArrays.sktjunctions.TEE:
						case (int) clsSketchArrays.sktjunctions.FCEILING:
						case (int) clsSketchArrays.sktjunctions.FFLOOR:
						case (int) clsSketchArrays.sktjunctions.TERMINAL:
						case (int) clsSketchArrays.sktjunctions.CROSS:
						case (int) clsSketchArrays.sktjunctions.TERMNJCT:
							if(ia.number > prj.JctList.Count || ia.number < 0)
                                clsProject.MessagePasser.RaiseError(2, "Invalid junction #" + ms);
							break;
						case (int) clsSketchArrays.sktvals.SKYTEMP:
							if(ia.number != -1)
                                clsProject.MessagePasser.RaiseError(2, "Invalid AMBT #" + ms);
							break;
						case (int) clsSketchArrays.ctrltypes.RMS_S_N:
						case (int) clsSketchArrays.ctrltypes.RMS_S_E:
						case (int) clsSketchArrays.ctrltypes.RMS_S_S:
						case (int) clsSketchArrays.ctrltypes.RMS_S_W:
						case (int) clsSketchArrays.ctrltypes.CONTMIN:
						case (int) clsSketchArrays.ctrltypes.CONTMAX:
						case (int) clsSketchArrays.ctrltypes.OPERATION:
						case clsIcon.CTRLO:
						case clsIcon.CTRLI:
							if(ia.number > prj.CtrlList.Count || ia.number < 0)
                                clsProject.MessagePasser.RaiseError(2, "Invalid control #" + ms);
							break;
						case (int) clsSketchArrays.ctrltypes.SENSE_N:
						case (int) clsSketchArrays.ctrltypes.SENSE_E:
						case (int) clsSketchArrays.ctrltypes.SENSE_S:
						case (int) clsSketchArrays.ctrltypes.SENSE_W:
						case (int) clsSketchArrays.ctrltypes.ACT_N:
						case (int) clsSketchArrays.ctrltypes.ACT_E:
						case (int) clsSketchArrays.ctrltypes.ACT_S:
						case (int) clsSketchArrays.ctrltypes.ACT_W:
						case clsIcon.CL_ES: case clsIcon.CL_SW: case clsIcon.CL_NW: case clsIcon.CL_NE: case clsIcon.CL_X:
							if(ia.number > prj.CtrlList.Count || ia.number < 0)
                                clsProject.MessagePasser.RaiseError(2, "Invalid link #" + ms);
							break;
						case (int) clsSketchArrays.symparts.MASS:
						case (int) clsSketchArrays.symparts.CMASS:
						case (int) clsSketchArrays.symparts.TMASS:
						case clsIcon.WDW_EW: case clsIcon.WDW_NS: case clsIcon.RAD_INT:
							if(ia.number > prj.MassList.Count || ia.number < 0)
                                clsProject.MessagePasser.RaiseError(2, "Invalid mass #" + ms);
							break;
						case (int) clsSketchArrays.symparts.HEAT:
							if(ia.number > prj.HeatList.Count || ia.number < 0)
                                clsProject.MessagePasser.RaiseError(2, "Invalid heat #" + ms);
							break;
						default:
                            clsProject.MessagePasser.RaiseError(2, "Invalid icon" + ms);
							break;
					}
				}
			}
		}


        /// <summary>
        /// Runs the CFD restriction checks in a fixed order and stops at the first that reports, so
        /// only that group's entries are added; a problem found by a later group shows up only
        /// after the earlier ones pass.
        /// </summary>
        private bool CFD_check()
        {
            bool out_flag = false;
            if( CheckAdjacentCFDZones())
            {
                out_flag = true;
            }
            else if( CheckForDuctsInCFDZone())
            {
                out_flag = true;
            }
            else if (CheckCFDPaths())
            {
                out_flag = true;
            }
            else if (CheckCFDSources())
            {
                out_flag = true;
            }
            return out_flag;
        }
        /// <summary>
        /// A path whose zones on both sides are CFD zones is reported at the path's sketch
        /// location, found by its position in the list.
        /// </summary>
        private bool CheckAdjacentCFDZones()
        {
            bool out_flag = false;
            for (int i = 1; i <= prj.PathList.Count; i++)
            {
                var path = prj.PathList[i];
                if (path.zm.CFDZN && path.zn.CFDZN)
                {
                    FindItem fndResult = Find.FindItemByNumber(i, eFndTypes.FT_AFP, prj);
                    AddBldgCheckError(fndResult.pld, fndResult.FindRow, fndResult.FindCol, "Error: Adjacent CFD Zones are not allowed.  Two adjacent CFD zones are connected by this path.");
                    out_flag = true;
                }
            }
            return out_flag;
        }
        /// <summary>
        /// Any junction or terminal inside a CFD zone is reported, since ducts may not reach into
        /// such zones.
        /// </summary>
        private bool CheckForDuctsInCFDZone()
        {
            bool out_flag = false;
            for (int i = 1; i <= prj.JctList.Count; i++)
            {
                var jct = prj.JctList[i];
                if (jct.zn.CFDZN)
                {
                    FindItem fndResult = Find.FindItemByNumber(i, eFndTypes.FT_JCT, prj);
                    AddBldgCheckError(fndResult.pld, fndResult.FindRow, fndResult.FindCol, "Error: Ducts are not allowed in CFD zones.");
                    out_flag = true;
                }
            }
            return out_flag;
        }
        /// <summary>
        /// A path with a CFD zone on either side needs a non-empty CFD name; here the path is
        /// located by its nr field and its own level.
        /// </summary>
        private bool CheckCFDPaths()
        {
            bool out_flag = false;
            for (int i = 1; i <= prj.PathList.Count; i++)
            {
                var path = prj.PathList[i];
                if (path.zn.CFDZN || path.zm.CFDZN) //one of the zones is a CFD zone.
                {
                    if (path.cfd_pname.Length==0)
                    {
                        //path must have an ID.
                        FindItem fndResult = Find.FindItemByNumber(path.nr, eFndTypes.FT_AFP, prj);
                        AddBldgCheckError(path.ld, fndResult.FindRow, fndResult.FindCol, "Error: Path connected to a CFD zone does not have an ID.");
                        out_flag = true;
                    }
                }
            }
            return out_flag;
        }
        /// <summary>
        /// A source in a CFD zone needs a CFD name and must be of the constant-coefficient type;
        /// one source can add both entries.
        /// </summary>
        private bool CheckCFDSources()
        {
            bool out_flag = false;
            for (int i = 1; i <= prj.CssList.Count; i++)
            {
                var src = prj.CssList[i];

                if (src.zone.CFDZN && src.cfd_name.Length==0)
                {
                    FindItem fndResult = Find.FindItemByNumber(src.nr, eFndTypes.FT_SRC, prj);
                    AddBldgCheckError(src.zone.pld, fndResult.FindRow, fndResult.FindCol, "Error: A Source/Sink inside of a CFD zone does not have a CFD ID.");
                    out_flag = true;
                }
                if (src.zone.CFDZN && src.cse.Source_Type != nsElements.nsSourceSinkElements.enumSourceType.Constant_Coefficient)
                {
                    FindItem fndResult = Find.FindItemByNumber(src.nr, eFndTypes.FT_SRC, prj);
                    AddBldgCheckError(src.zone.pld, fndResult.FindRow, fndResult.FindCol, "Error: Only constant coefficient sources are allowed inside of a CFD zone.");
                    out_flag = true;
                }
            }
            return out_flag;
        }
        /// <summary>
        /// Assigns CFD boundary settings to every path that has a CFD name and returns true when
        /// any of them uses a disallowed element; all paths are still processed after a failure.
        /// </summary>
        private bool SetPathBCs()
        {
            bool flag = false;
            for (int i = 1; i <= prj.PathList.Count; i++)
            {
                var path = prj.PathList[i];
                if (path.cfd_pname.Length >0)
                {
                    flag |= SetAPathBC(path,i,1);
                }
            }
            return(flag);
        }

        /// <summary>
        /// Powerlaw elements get boundary type 1 and the matching value, constant mass and volume
        /// flow elements get 0; two-way, quadratic, performance-curve fan, cubic spline and super
        /// elements are rejected, with an ErrList entry only when bldgCheck is non-zero. Any other
        /// element type leaves the settings unchanged and is accepted.
        /// </summary>
        private bool SetAPathBC(Path pp, int nr, int bldgCheck)
        {
            FindItem fndResult;
            switch (pp.afe.afeType)
            {
                case typed_afe.enumAfe_type.PL_ORFC:
                case typed_afe.enumAfe_type.PL_LEAK1:
                case typed_afe.enumAfe_type.PL_LEAK2:
                case typed_afe.enumAfe_type.PL_LEAK3:
                case typed_afe.enumAfe_type.PL_CONN:
                case typed_afe.enumAfe_type.PL_QCN:
                case typed_afe.enumAfe_type.PL_FCN:
                case typed_afe.enumAfe_type.PL_TEST1:
                case typed_afe.enumAfe_type.PL_TEST2:
                case typed_afe.enumAfe_type.PL_CRACK:
                case typed_afe.enumAfe_type.PL_STAIR:
                case typed_afe.enumAfe_type.PL_SHAFT:
                case typed_afe.enumAfe_type.PL_BDQ:
                case typed_afe.enumAfe_type.PL_BDF:
                    pp.cfd_btyp = 1;
                    pp.cfd_capp = 1;
                    break;
                case typed_afe.enumAfe_type.FN_CMF:
                case typed_afe.enumAfe_type.FN_CVF:
                    pp.cfd_btyp = 0;
                    pp.cfd_capp = 0;
                    break;
                case typed_afe.enumAfe_type.DR_DOOR:
                case typed_afe.enumAfe_type.DR_PL2:
                    if (bldgCheck != 0)
                    {
                         fndResult = Find.FindItemByNumber(nr, eFndTypes.FT_AFP, prj);
                        AddBldgCheckError(fndResult.pld, fndResult.FindRow, fndResult.FindCol, "Error: Two way airflow elements cannot be used for CFD interface paths.");
                    }
                    return (true);
                case typed_afe.enumAfe_type.QF_QAB:
                case typed_afe.enumAfe_type.QF_FAB:
                case typed_afe.enumAfe_type.QF_CRACK:
                case typed_afe.enumAfe_type.QF_TEST2:
                    if (bldgCheck != 0)
                    {
                        fndResult = Find.FindItemByNumber(nr, eFndTypes.FT_AFP, prj);
                        AddBldgCheckError(fndResult.pld, fndResult.FindRow, fndResult.FindCol, "Error: Quadratic Model airflow elements cannot be used for CFD interface paths.");
                    }
                    return (true);
                case typed_afe.enumAfe_type.FN_FAN:
                    if (bldgCheck != 0)
                    {
                        fndResult = Find.FindItemByNumber(nr, eFndTypes.FT_AFP, prj);
                        AddBldgCheckError(fndResult.pld, fndResult.FindRow, fndResult.FindCol, "Error: Performance Curve fans cannot be used for CFD interface paths.");
                    }
                    return (true);
                case typed_afe.enumAfe_type.CS_FSP:
                case typed_afe.enumAfe_type.CS_QSP:
                case typed_afe.enumAfe_type.CS_PSF:
                case typed_afe.enumAfe_type.CS_PSQ:
                    if (bldgCheck != 0)
                    {
                        fndResult = Find.FindItemByNumber(nr, eFndTypes.FT_AFP, prj);
                        AddBldgCheckError(fndResult.pld, fndResult.FindRow, fndResult.FindCol, "Error: Cubic Spline airflow elements cannot be used for CFD interface paths.");
                    }
                    return (true);
                case typed_afe.enumAfe_type.AF_SUP:
                    if (bldgCheck != 0)
                    {
                        fndResult = Find.FindItemByNumber(nr, eFndTypes.FT_AFP, prj);
                        AddBldgCheckError(fndResult.pld, fndResult.FindRow, fndResult.FindCol, "Error: Super airflow elements cannot be used for CFD interface paths.");
                    }
                    return (true);
                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Returns true when the CPL0 file is missing, its three header words differ from the
        /// expected tag, program word and "3.0", or it names a path or source CFD ID the project
        /// lacks. After the header come a path count and one ID per line, then a source count and
        /// IDs; the first unknown ID ends the check.
        /// </summary>
        private bool ReadAndCheckCPL0(string CPL0file)
        {
            if (!FileIO.FileExists(CPL0file))
            {
                clsProject.MessagePasser.RaiseError(2, "CPL0 file does not exist:" + CPL0file);
                return (true);
            }
            using (var inStream = new StreamReader(CPL0file))
            {
                clsBribemexReader inFile = new clsBribemexReader(inStream, false);

                //CPL0file header
                bool out_flag=false;
                string str = inFile.ReadString(clsBribemexReader.ReadTypes.nextword);
                if (str != "CPL0file")
                {
                    out_flag = true;
                }
                if (inFile.ReadString(clsBribemexReader.ReadTypes.nextword) != "ContamW")
                {
                    out_flag = true;
                }
                if (inFile.ReadString(clsBribemexReader.ReadTypes.nextword) != "3.0")
                {
                    out_flag = true;
                }
                if (out_flag)
                {
                    clsProject.MessagePasser.RaiseError(2, "Invalid header in the CPL0 file:" + CPL0file);
                    return (true);
                }

                int nPaths = inFile.ReadInteger(clsBribemexReader.ReadTypes.nextword, "number of paths", "CPL0 file");
                for(int n = 0; n < nPaths; n++)
                {
                    string id = inFile.ReadString(clsBribemexReader.ReadTypes.firstwordnextline);
                    if(FindPathByCFDID(id)==null)
                    {
                        clsProject.MessagePasser.RaiseError(2, "CPL0 file - Path CFD ID (" + id + ") from:\n" + CPL0file + 
                            "\nis not present in this CONTAM project.");
                        return (true);
                    }
                }
                nPaths = inFile.ReadInteger(clsBribemexReader.ReadTypes.nextword, "number of sources", "CPL0 file");
                for (int n = 0; n < nPaths; n++)
                {
                    string id = inFile.ReadString(clsBribemexReader.ReadTypes.firstwordnextline);
                    if (FindSourceByCFDID(id) == null)
                    {
                        clsProject.MessagePasser.RaiseError(2, "CPL0 file - Source/Sink CFD ID (" + id + ") from:\n" + CPL0file +
                            "\nis not present in this CONTAM project.");
                        return (true);
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Linear search returning the first path whose CFD name equals id, or null; null list
        /// entries are skipped, and the comparison is exact and case-sensitive.
        /// </summary>
        private Path FindPathByCFDID(string id)
        {
            for (int i = 1; i <= prj.PathList.Count; i++)
            {
                var path = prj.PathList[i];
                if (path != null && path.cfd_pname == id)
                {
                    return (path);
                }
            }
            return (null);
        }
        /// <summary>
        /// Same search over sources by their CFD name, returning the first match or null.
        /// </summary>
        private SourceSink FindSourceByCFDID(string id)
        {
            for (int i = 1; i <= prj.CssList.Count; i++)
            {
                var src = prj.CssList[i];
                if (src != null && src.cfd_name == id)
                {
                    return (src);
                }
            }
            return (null);
        }
    }
}
