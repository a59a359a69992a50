/*
 * Loads a text file of ACH data into memory through clsBribemexReader, which hands out one
 * whitespace-separated token per call. ReadACHFile reads a header of start date, end date, time
 * step, two save flags and a volume value into the public fields, checks the flags, skips five
 * tokens, then fills ACHRecords with one ACHRecord per row of date, time and three rates. It
 * returns true after raising an error for an unsupported file and false after a full read.
 */
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.IO;
using ContamBase.nsDate;
using ContamBase.nsTime;

namespace ContamBase
{
    public class ACHFileReader
    {
        public short StartDate;
        public short EndDate;
        public int TimeStep;
        public short achsave;
        public short abwsave;
        public float Vcond;

        public List<ACHRecord> ACHRecords;

          /// <summary>
        /// Reads the ACH file.
        /// </summary>
        /// <param name="ACHPath">The ACH path.</param>
        /// <returns></returns>
        public bool ReadACHFile(string ACHPath)
        {
            // The using block closes the stream on every exit, including the early return after an
            // unsupported-flag error.
            using (StreamReader sr = new StreamReader(ACHPath))
            {
                clsBribemexReader walt = new clsBribemexReader(sr, false);
                StartDate = DateUtilities.StringDateXToIntDateX(walt.ReadString(clsBribemexReader.ReadTypes.nextword));
                EndDate = DateUtilities.StringDateXToIntDateX(walt.ReadString(clsBribemexReader.ReadTypes.nextword));
                TimeStep = walt.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Time Step", "ACH File");
                achsave = walt.ReadShort(clsBribemexReader.ReadTypes.nextword, "ach save", "ACH File");
                abwsave = walt.ReadShort(clsBribemexReader.ReadTypes.nextword, "abw save", "ACH File");
                Vcond = walt.ReadSingle(clsBribemexReader.ReadTypes.nextword, "volume cond", "ACH File");
                // Only a file with achsave nonzero and abwsave zero is read further; otherwise the
                // error is raised at level 2 and ACHRecords is left as it was, which is null on a
                // fresh instance.
                if (achsave == 0 || abwsave != 0)
                {
                    clsProject.MessagePasser.RaiseError(2, "The ACH reader does not support reading an ACH file without ach data or with ach box whisker data.");
                    return true;
                }
                // Five tokens are discarded here, the first word of the next line and the four
                // words after it, so the loop begins on the first record.
                walt.ReadString(clsBribemexReader.ReadTypes.firstwordnextline);
                walt.ReadString(clsBribemexReader.ReadTypes.nextword);
                walt.ReadString(clsBribemexReader.ReadTypes.nextword);
                walt.ReadString(clsBribemexReader.ReadTypes.nextword);
                walt.ReadString(clsBribemexReader.ReadTypes.nextword);
                // read in the ach values
                ACHRecords = new List<ACHRecord>();
                // The loop stops at EOF or when a token read returns null, so trailing blank text
                // at the end of the file adds no empty record.
                while (!walt.EOF())
                {
                    ACHRecord newrec = new ACHRecord();
                    string dstr = walt.ReadString(clsBribemexReader.ReadTypes.nextword);
                    if (dstr == null)
                        break;//this means we are at the end of the file; at least a heck of a lot more efficient than EOL
                    // this is usually for ACH files with empty junk at last line
                    newrec.Date = DateUtilities.StringDateXToIntDateX(dstr);
                    newrec.Time = TimeUtilities.StringTimeToIntTime(walt.ReadString(clsBribemexReader.ReadTypes.nextword));
                    newrec.ACRpath = walt.ReadSingle(clsBribemexReader.ReadTypes.nextword, "path ACH", "ACH Record");
                    newrec.ACRduct = walt.ReadSingle(clsBribemexReader.ReadTypes.nextword, "duct ACH", "ACH Record");
                    newrec.ACRtotal = walt.ReadSingle(clsBribemexReader.ReadTypes.nextword, "total ACH", "ACH Record");
                    ACHRecords.Add(newrec);
                }
            }
            return false;
        }

        public class ACHRecord
        {
            public short Date;
            public int Time;
            public float ACRpath;
            public float ACRduct;
            public float ACRtotal;
        }
    }
}
