[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("ContamTools.Tests")]

namespace ContamBase
{
    public partial class clsProject
    {
        /// <summary>
        /// Passes the messages of the library (notes, warnings, errors) to whoever listens.
        /// </summary>
        public static UserIO MessagePasser = new UserIO();

        //ContamW versions of the PRJ file, oldest first: 1.0 can only be upgraded,
        //a project is read at Versions[cversion] (Versions[cversion_ht] for Contam_HT)
        public static readonly string[] Versions = { "1.0", "2.0", "2.1", "2.4", "3.0", "3.1", "3.2", "3.4" };
        /// <summary>
        /// Index into Versions; 7 selects "3.4". It must stay within the array and be updated
        /// together with it.
        /// </summary>
        private const int cversion = 7;
        /// <summary>
        /// Same rule as cversion, applied to Contam_HT projects.
        /// </summary>
        private const int cversion_ht = 7;
        //revision of the current version (third number of the header version) that this reader knows
        private const int patch = 0;

        /// <summary>
        /// What the building check is working on: the building, a super control node or a super control element.
        /// </summary>
        public enum enumSEdef { Node, SuperNode, SuperElement }

        /// <summary>
        /// Axis of a 1D zone (Zone.cdaxis); NStype is a zone that is not 1D.
        /// </summary>
        public enum enum1Daxis { NStype = 0 }

        public delegate void SimDateTimeChangeEventHandler(short Date, int Time_index, string BeginningOfDay, string EndOfDay, int NumberOfTimeSteps, bool EndOfSim);
    }

    public static class Element
    {
        /// <summary>
        /// Value-file types of a node (vf_type) that are followed by the name of the node in the CVF or DVF.
        /// </summary>
        public enum VF { node_NO = 1, node_NV = 2 }
    }
}
