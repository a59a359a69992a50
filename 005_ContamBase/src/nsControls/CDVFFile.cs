using System;
using System.Collections.Generic;
using System.IO;
using ContamBase.nsControls;
using ContamBase.nsDate;
using ContamBase.nsElements;
using ContamBase.nsIcons;
using ContamBase.nsLevel;

namespace ContamBase.nsControls
{
    /// <summary>
    /// Represents a Continuous Value File
    /// </summary>
    public class CDVFFile
    {
        /// <summary>
        /// Indicates the file type.
        /// </summary>
        public enum enumFileType
        {
            /// <summary>
            /// Indicates a continuous value file
            /// </summary>
            CVF,
            /// <summary>
            /// Indicates a discrete value file
            /// </summary>
            DVF
        }
        /// <summary>
        /// List of the identifiers in the file.
        /// </summary>
        public List<string> Names;
        /// <summary>
        /// Description of the file contents.
        /// </summary>
        public string desc;
        short start;
        short end;

        public string FileName;

        CDVFFile.enumFileType fType;

        /// <summary>
        /// Indicates what type of data is stored in the object.
        /// For internal use - do not change.
        /// </summary>
        public enumFileType FileType
        {
            get
            {
                return fType;
            }
        }
        /// <summary>
        /// Creates an instance of a CVF or DVF file reader.
        /// </summary>
        /// <param name="FType">The type of file to create - CVF or DVF.</param>
        public CDVFFile(CDVFFile.enumFileType FType)
        {
            fType = FType;
            FileName = "null";
            Names = new List<string>();
        }

        /// <summary>
        /// Reads in a CVF or DVF file.
        /// </summary>
        /// <returns>False if no errors were encountered.</returns>
        private bool cdvf_read()
        {
            bool err=false;
            string[] ftname=new string[] { "ContinuousValuesFile","DiscreteValuesFile"};
            clsBribemexReader REN;
            int ncont=0, i;

            if (this.FileName == "null" || this.FileName.Length == 0) return true;
            

            string filename = this.FileName;
            using (StreamReader tr1 = FileIO.GetInputStream(filename))
            {
                REN = new clsBribemexReader(tr1, false);

                if (!err)
                {
                    string tst = REN.ReadString(clsBribemexReader.ReadTypes.nextword);
                    if (tst != ftname[(int)(this.fType)]) err = true;
                    tst = REN.ReadString(clsBribemexReader.ReadTypes.nextword);
                    if (tst != "ContamW") err = true;
                    tst = REN.ReadString(clsBribemexReader.ReadTypes.nextword);
                    if (tst != "2.1") err = true;
                    if (err)
                    {
                        REN.Rewind();
                        tst = REN.ReadString(clsBribemexReader.ReadTypes.restofthisline);
                        clsProject.MessagePasser.RaiseError(2, "Bad CDVF File: " + this.FileName + System.Environment.NewLine + "Invalid header data: " + tst);
                    }
                }

                if (!err)
                {
                    this.desc = REN.ReadString(clsBribemexReader.ReadTypes.allofnextline);
                    this.start = DateUtilities.StringDateXToIntDateX( REN.ReadString(clsBribemexReader.ReadTypes.firstwordnextline));
                    this.end = DateUtilities.StringDateXToIntDateX(REN.ReadString(clsBribemexReader.ReadTypes.nextword));

                    ncont = REN.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "Number of Names", "CDVF file");
                    if (ncont < 1)
                    {
                        clsProject.MessagePasser.RaiseError(2, "CDVF File must have at least one named value");
                        err = true;
                    }
                }

                if (!err)
                {
                    for (i = 0; i < ncont; i++)
                    {
                        this.Names.Add(REN.ReadString(clsBribemexReader.ReadTypes.firstwordnextline));
                    }
                }

                if(err)
                {
                    this.start = this.end = 1;
                    FileName = "null";
                }
            }

            return err;
        }

        /// <summary>
        /// Returns a boolean indicating whether a name is in the current CDVF
        /// file so may not be used as a key.
        /// </summary>
        /// <param name="name">Name to test for.</param>
        /// <returns><b>true</b> if the specified name is not in the current CDVF
        /// file.</returns>
        internal bool cdvn_test(string name)
        {
            int i;
            for(i=0;i<this.Names.Count;i++)
            {
                if (this.Names[i] == name) 
                    break;
            }
            if (i < this.Names.Count)
                return false;
            return true;
        }
    }


}
