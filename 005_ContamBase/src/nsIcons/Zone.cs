/*
 * Holds one zone's data: six status booleans, volume, initial temperature and pressure, corner and
 * height coordinates, links to a schedule, control, kinetic reaction and level, CFD cell data,
 * result values and unit codes. The flags property converts between the booleans and one packed
 * short. Copy builds a new Zone from these fields, giving it its own lists and arrays, while the
 * element links are assigned as they are.
 */
using ContamBase.nsControls;
using ContamBase.nsElements;
using System.Collections.Generic;

namespace ContamBase.nsIcons {
    public class Zone : IBaseIcon {
        public bool VAR_P;
        public bool VAR_C;
        public bool VAR_T;
        public bool SYS_N;
        public bool UNCZN;
        public bool CFDZN;

        private int _nr;

        public float Vol;
        public float T0;
        public float P0;

        public WeekSchedule sched;
        public baseControl ctrl;
        public KineticReaction kinr;
        public ContamBase.nsLevel.ILevel pld;
        public float X1;
        public float Y1;
        public float H1;
        public float X2;
        public float Y2;
        public float H2;
        public float celldx;
        public float axialD;
        public short cdaxis;
        public short color;
        public List<InitialConcentration> CC0;
        public float age;
        public int afn_nr; // AFN Zone number to connect with CONTAM zone
        public short vf_type;
        public string vf_node_name; // CONTAM VENT name for type 0
        private string name;

        // CFD information
        public string cfd_pname;
        public float PressureResult;
        public float TemperatureResult;
        public float DensityResult;
        public float[] ConcentrationResults;
        public int numberOfCells; // For CFD zone
        public float[] cellData; // CFD zone;

        public short u_Ht;
        public short u_V;
        public short u_T;
        public short u_P;
        public short u_aD;
        public short u_L;

        /// <summary>
        /// Sets starting values only for these fields; the booleans, nr, unit codes, name, the
        /// element links and both float arrays keep their C# defaults (false, 0 or null), which is
        /// why Copy checks the arrays for null.
        /// </summary>
        public Zone() {
            Vol = 0.0f;
            T0 = 284.0f;
            X1 = 0.0f;
            X2 = 0.0f;
            Y1 = 0.0f;
            Y2 = 0.0f;
            H1 = 0.0f;
            H2 = 0.0f;
            celldx = 0.1f;
            P0 = 0.0f;
            axialD = 0.0f;
            PressureResult = 0.0f;
            TemperatureResult = 0.0f;
            DensityResult = 0.0f;
            CC0 = new List<InitialConcentration>();
            cfd_pname = "";
        }

        /// <summary>
        /// Packs the booleans into bits: VAR_P 0x1, VAR_C 0x2, VAR_T 0x4, SYS_N 0x8, UNCZN 0x10,
        /// CFDZN 0x20. For example, VAR_P and VAR_T set give 0x5.
        /// </summary>
        public short flags {
            get {
                int tmp = 0;
                if (VAR_P) { tmp |= 0x1; }
                if (VAR_C) { tmp |= 0x2; }
                if (VAR_T) { tmp |= 0x4; }
                if (SYS_N) { tmp |= 0x8; }
                if (UNCZN) { tmp |= 0x10; }
                if (CFDZN) { tmp |= 0x20; }

                return (short)tmp;
            }
            // Every boolean is overwritten from its own bit, so 0x22 sets VAR_C and CFDZN and
            // clears the other four; bits above 0x20 are ignored and will not appear when the
            // getter is read.
            set {
                VAR_P = (value & 0x1) > 0 ? true : false;
                VAR_C = (value & 0x2) > 0 ? true : false;
                VAR_T = (value & 0x4) > 0 ? true : false;
                SYS_N = (value & 0x8) > 0 ? true : false;
                UNCZN = (value & 0x10) > 0 ? true : false;
                CFDZN = (value & 0x20) > 0 ? true : false;
            }
        }

        public int nr {
            get { return _nr; }
            set {
                _nr = value;
            }
        }

        public string Name {
            get { return name; }
            set {
                name = value;
            }
        }

        /// <summary>
        /// Builds a separate Zone field by field; each CC0 entry goes through
        /// InitialConcentration.Copy, so the new zone has its own list.
        /// </summary>
        public Zone Copy() {
            Zone newZone = new Zone();
            newZone.nr = this.nr;
            newZone.afn_nr = this.afn_nr;
            newZone.age = this.age;
            newZone.axialD = this.axialD;
            foreach (InitialConcentration initialConc in CC0) {
                newZone.CC0.Add(initialConc.Copy());
            }

            newZone.cdaxis = this.cdaxis;
            newZone.celldx = this.celldx;
            newZone.color = this.color;

            // A null array stays null in the copy; otherwise every element is copied into a new
            // array of the same length, so later edits to either zone's results do not affect the
            // other.
            if (ConcentrationResults != null) {
                newZone.ConcentrationResults = new float[ConcentrationResults.GetLength(0)];
                for (int i = 0; i < ConcentrationResults.GetLength(0); i++) {
                    newZone.ConcentrationResults[i] = ConcentrationResults[i];
                }
            }


            // ctrl, kinr, pld and sched are assigned directly rather than run through a Copy call,
            // so both zones refer to the same linked elements.
            newZone.ctrl = this.ctrl;
            newZone.DensityResult = this.DensityResult;
            // Assigning flags rebuilds all six booleans in the new zone from the value this zone's
            // getter packs.
            newZone.flags = this.flags;
            newZone.H1 = this.H1;
            newZone.H2 = this.H2;
            newZone.kinr = this.kinr;

            newZone.name = this.name;
            newZone.nr = this.nr;
            newZone.P0 = this.P0;
            newZone.pld = this.pld;
            newZone.PressureResult = this.PressureResult;
            newZone.sched = this.sched;
            newZone.T0 = this.T0;
            newZone.TemperatureResult = this.TemperatureResult;
            newZone.Vol = this.Vol;
            newZone.X1 = this.X1;
            newZone.X2 = this.X2;
            newZone.Y1 = this.Y1;
            newZone.Y2 = this.Y2;
            newZone.u_aD = this.u_aD;
            newZone.u_Ht = this.u_Ht;
            newZone.u_L = this.u_L;
            newZone.u_P = this.u_P;
            newZone.u_T = this.u_T;
            newZone.u_V = this.u_V;

            newZone.numberOfCells = this.numberOfCells;
           
            newZone.vf_type = this.vf_type;
            newZone.vf_node_name = this.vf_node_name;

            // cellData is handled like ConcentrationResults: it stays null if it is null, and
            // otherwise it is copied element by element into a new array.
            if (this.cellData != null) {
                newZone.cellData = new float[cellData.GetLength(0)];
                for (int i = 0; i < cellData.GetLength(0); i++) {
                    newZone.cellData[i] = cellData[i];
                }
            }

            return newZone;
        }
    }
}
