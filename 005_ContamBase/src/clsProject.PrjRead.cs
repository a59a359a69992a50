/*
 * Loads a project file into this object's lists and data holders. It returns true when loading
 * stops with an error and false on success. prjRead first loops over the header line. It sends
 * older ContamW files through clsProjectUpgrader and restarts on the rewritten file until the
 * version matches the current one or the check fails. It then reopens the file, checks the header
 * again and reads every section in the fixed order it appears, reading the heat-transfer sections
 * only for Contam_HT files. Afterward it links junctions to ducts, sets controller pointers,
 * corrects path icons on every level through fixIcons, and copies the file to a backup.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using ContamBase.nsControls;
using ContamBase.nsIcons;
using ContamBase.nsLibraries;
using ContamBase.nsLevel;
using ContamBase.nsProjectUpgrade;
using Path = ContamBase.nsIcons.Path;

namespace ContamBase
{
public partial class clsProject
{
        /// <summary>
        /// Returns true on any failure or refusal and false only when the whole file was read.
        /// AllowUpgrade decides whether an older file may be rewritten through the upgrader or is
        /// rejected with a message.
        /// </summary>
        public bool prjRead(string prjFilePath, bool AllowUpgrade)
        {
            // cPrjFilePath keeps the path as passed, for messages and the backup copy, while
            // prjFile can be changed by the upgrader through its ref parameter.
            cPrjFilePath = prjFilePath; 
            string prjFile = prjFilePath;
            // PrjChkDone becomes true only after a version match; leaving the loop with it still
            // false (via break) makes the method return true below.
            bool PrjChkDone = false;
            bool contam_ht = false;
            string[] ContamHeader = null;
            // Check the file type
            while (!PrjChkDone)
            {
                // Each pass reopens prjFile, so after an upgrade the continue reads the header of
                // the file the upgrader left behind.
                using (StreamReader prjReader = FileIO.GetInputStream(prjFile))
                {
                    // Header is the line: ContamW <space> Version
                    clsBribemexReader reader = new ContamBase.clsBribemexReader(prjReader,true);
                    string headerline = reader.ReadLine();
                    // Splitting on tabs and spaces with empty entries dropped puts the file type
                    // in element 0 and the dotted version in element 1.
                    ContamHeader = headerline.Split(new char[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    // Continue with the rest of the file, check file type.
                    if (ContamHeader[0] == "Contam_HT")
                    {
                        // Contam_HT.  Use that version
                        contam_ht = true;
                    }
                    else if (ContamHeader[0] != "ContamW")
                    {
                        contam_ht = false;
                        // ContamW, but old version 1.0.  Abort or convert
                        int level = reader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "level", "Header Line");
                        if (level != 5)
                        {
                            MessagePasser.RaiseError(2, "Cannot convert this project to ContamW " + Versions[Cversion]);
                            return true;
                        }
                        else if (AllowUpgrade)
                        {
                            clsProjectUpgrader updater = new clsProjectUpgrader();
                            // UpgradeProject returning false counts as success here; the loop then
                            // starts over with the updated prjFile.
                            if (!updater.UpgradeProject(ref prjFile, 0))
                                // Successful upgrade
                                continue;
                            else
                                return true;
                        }
                        else
                        {
                            MessagePasser.RaiseError(2, cPrjFilePath + " is a ContamW 1.0 file." + Environment.NewLine + Environment.NewLine +
                                "The project must be version " + Versions[Cversion] + ".");
                            break;
                        }
                    }
                    else
                        contam_ht = false;

                    // The second item in the header line contains the version the project
                    // was saved in.  If it is not the same as the current version, try
                    // to update it.
                    string[] versionsplit = ContamHeader[1].Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                    string projectVersion = versionsplit[0] + "." + versionsplit[1];
                    int n;
                    if (contam_ht)
                    {
                        // The empty loop body leaves n at the matching index of Versions, or at -1
                        // when nothing matches. A Contam_HT mismatch is not rejected here but in
                        // the second check below.
                        for (n = cversion_ht; n >= 0 && projectVersion != Versions[n]; n--);
                    }
                    else
                    {
                        for (n = Cversion; n >= 0 && projectVersion != Versions[n]; n--);
                        // Both no match (n is -1) and a match at index 0 are rejected.
                        if (n < 1)
                        {
                            MessagePasser.RaiseAndLogError(2, cPrjFilePath + " is a ContamW " + projectVersion + " file.");
                            return true;
                        }
                        else if (n < Cversion & AllowUpgrade)
                        {
                            clsProjectUpgrader updater = new clsProjectUpgrader();
                            // Next three lines: upgrader overwrites the prj file.  Some data needs to be read from the file
                            // that was passed, but when that data is being read in this function, we need the
                            // new file.  But if the file has been overwritten by the updater, CLOSE IT FIRST.
                            prjReader.Close();
                            // A true result means the upgrade failed, so break leaves PrjChkDone
                            // false and the method returns true. Otherwise the upgrade flag is set
                            // and the loop rechecks the rewritten file.
                            if (updater.UpgradeProject(ref prjFile, n))
                                break;
                            upgrade = true;
                            continue;
                        }
                        else if (n < Cversion && !AllowUpgrade)
                        {
                            MessagePasser.RaiseError(2, cPrjFilePath + " is a ContamW " + projectVersion + " file." +
                                Environment.NewLine + Environment.NewLine + "The project must be version " + Versions[Cversion] + ".");
                            break;
                        }
                        // n == Cversion
                    }
                    // n == cversion_ht or n = Cversion
                    PrjChkDone = true;
                }
            }
            if(!PrjChkDone)
                // No further testing
                return true;

            // The file is opened again from the start, so the header words are read a second time
            // before the sections. The finally block disposes this stream on every return path,
            // including the early error returns and any exception from the reads.
            StreamReader prjreader = FileIO.GetInputStream(prjFile);
            try
            {
                clsBribemexReader reader = new ContamBase.clsBribemexReader(prjreader,true);
                // Read the heading from the file.
                string label = reader.ReadString(clsBribemexReader.ReadTypes.nextword);
                if (contam_ht)
                {
                    if (label != "Contam_HT")
                    {
                        MessagePasser.RaiseAndLogError(2, prjFile + Environment.NewLine + 
                            string.Format("Not a Contam_HT {0} file", Versions[Cversion]));
                        return true;
                    }
                }
                else if (label != "ContamW")
                {
                    MessagePasser.RaiseAndLogError(2, prjFile + Environment.NewLine +
                         string.Format("Not a ContamW {0} file", Versions[Cversion]));
                    return true;
                }
                // Second word on the header line is the version number
                string session = reader.ReadString(clsBribemexReader.ReadTypes.nextword);
                string[] nums = session.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                // Four dotted parts are required because the third part is parsed as the patch
                // number; int.Parse throws if it is not numeric.
                if (nums.Length < 4)
                {
                    MessagePasser.RaiseAndLogError(2, "The version string in this file does not have four components: " + session);
                    return true;
                }
                int Cpatch = int.Parse(nums[2]);
                string projectVersion = nums[0] + "." + nums[1];
                int n;
                if (contam_ht)
                {
                    for(n = cversion_ht; n >= 0 && projectVersion != Versions[n]; n--);
                    // For Contam_HT only the newest entry, cversion_ht, is accepted, since no
                    // upgrade runs for that file type.
                    if (n != cversion_ht)
                    {
                        MessagePasser.RaiseAndLogError(2, prjFile + Environment.NewLine + string.Format(" is a Contam_HT {0} file", projectVersion));
                        return true;
                    }
                }
                else
                {
                    for (n = Cversion; n >= 0 && projectVersion != Versions[n]; n--) ;
                    if (n != Cversion)
                    {
                        MessagePasser.RaiseAndLogError(2, prjFile + Environment.NewLine + string.Format(" is a ContamW {0} file", projectVersion));
                        return true;
                    }
                }
                // A newer patch than this program's patch only produces a message; reading
                // continues.
                if (Cpatch > patch)
                    MessagePasser.RaiseAndLogError(2, "PRJ file may require revision (" + Cpatch.ToString() + ") of ContamW " + Versions[Cversion] + Environment.NewLine + "Updated ContamW may be needed.");

                Echo = reader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Echo value","Header Line");
                Description = reader.ReadString(clsBribemexReader.ReadTypes.allofnextline);
                // Read the run data, then the constituents.
                if (run_read(reader, contam_ht))
                    return true;
                ctmdata.spcs_read(reader,true);
                // Zone concentrations are updated from ambt right after the species list is read.
                UpdateInitialZoneConcentrations(ambt);
                level_read(reader);
                schdata.dschd_read(reader);
                schdata.wschd_read(reader);
                winddata.wind_read(reader);
                ctmdata.kinetic_read(reader);
                ctmdata.flte_read(reader);
                filter_read(reader);
                ctmdata.cselmt_read(reader);
                //                 'OTHER ELEMENTS:  READ
                afedata.afelmt_read(reader);
                dfedata.afelmt_read(reader);
                // The heat-transfer element sections are read only for Contam_HT files, between
                // the airflow elements and the control elements.
                if (contam_ht)
                {
                    heatTransferElements.solid_read(reader);
                    heatTransferElements.wall_read(reader);
                    heatTransferElements.optic_read(reader);
                    heatTransferElements.hse_read(reader);
                }
                //   Control System Elements
                ctrlse_read(reader);
                ctrl_read(reader, false, ctrlList);
                system_read(reader);
                //    READ DATA FOR ICONS
                zone_read(reader);
                path_read(reader);
                jct_read(reader);
                duct_read(reader);
                // Link the junctions to their ducts
                if (jctList.Count > 0)
                {
                    // jctList is indexed from 1 to Count here. A junction whose dnr is positive
                    // gets its dd reference set to the duct at that index, which requires
                    // duct_read to have run already. A dnr of zero or less leaves dd unchanged.
                    for (var i = 1; i <= jctList.Count; i++)
                    {
                        Junction junc = jctList[i];
                        if (junc.dnr > 0)
                        {
                            junc.dd = ductList[junc.dnr];
                        }
                    }
                }
                css_read(reader);
                oschd_read(reader);
                pexp_read(reader);
                note_read(reader);
                if (contam_ht)
                {
                    mass_read(reader);
                    heat_read(reader);
                }
                // reader closes, file complete.
            }
            finally
            {
                if (prjreader != null)
                    prjreader.Dispose();
            }
            // Supporting code
            // Identify any blocking elements, check path and duct pressure
            // exponents.
            bldgChecker.icons_chk(); 
            // Setup pointers between controllers.
            if (ctrlList.Count > 0)
                ctrl_ptrs();
            //
            //  CHECK FOR CORRECT PATH ICON LABELS
            fixIcons();
            // The copy is made from cPrjFilePath, the path passed in, to project.bkp in the user
            // application data folder.
            FileIO.FileCopy(cPrjFilePath, System.IO.Path.Combine(Application.UserAppDataPath, "project.bkp"));
            if (sketchArrays != null)
            {
                // level_set is given the bottom level once the file is fully loaded.
                sketchArrays.level_set(levels.Bottom);
            }

            return false;
        }
        // Correct icons for internal paths and ducts if necessary
        private void fixIcons()
        {
            // Levels are walked from the bottom one upward through LevelAbove until it returns
            // null.
            for (ILevel lvl = levels.Bottom; lvl != null; lvl = lvl.LevelAbove)
            {
                for (int i = 0; i < lvl.Icons.Count; i++)
                {
                    clsIcon icn = lvl.Icons[i];
                    // Only icons with a path number of at least 1 and an icon code from 23 to 31
                    // are examined; icn.number indexes pathList directly.
                    if (icn.number >= 1 && icn.icon <= 31 && icn.icon >= 23)
                    {
                        Path pth = pathList[icn.number];                          // Double ducts and doors read first
                        if (pth.icon >= 23 && pth.icon <= 25)                       // is the path a duct or door?
                        {                                                           // Fix icon to path icon
                            // When the path's own icon is 23, 24 or 25, the level icon takes that
                            // value, which is below 28 and so skips the direction step.
                            icn.icon = pth.icon;
                        }
                        // For codes 28 to 31 the code is reset from the path's direction: StoN or
                        // up gives 30, WtoE gives 28, NtoS or down gives 31, and EtoW gives 29.
                        // For example, an icon stored as 28 on a path whose dir is EtoW becomes
                        // 29. Directions not listed leave the code as it is.
                        if (icn.icon >= 28)   // In levels, icons aren't supposed to blow flow
                        {
                            switch (pth.dir)
                            {
                                case Path.path_direction.StoN:
                                case Path.path_direction.up:
                                    icn.icon = 30;
                                    break;

                                case Path.path_direction.WtoE:
                                    icn.icon = 28;
                                    break;

                                case Path.path_direction.NtoS:
                                case Path.path_direction.down:
                                    icn.icon = 31;
                                    break;

                                case Path.path_direction.EtoW:
                                    icn.icon = 29;
                                    break;
                            }
                        }
                    }
                }
            }

        }
    } // End class clsProject
} // End namespace ContamBase
