/*
 * Holds one simulation's settings as private fields behind plain get/set properties, with defaults
 * filled in by the constructor. Copy() builds a second instance field by field, so a caller can
 * edit the copy without touching the source. NumContam is the only derived value: it counts how
 * many of the five contaminant scalars are active. No setter checks or clamps its value, so ranges
 * and consistency between fields are left to the callers.
 */
using CFD0_Project.nsVar;

namespace CFD0_Project
{
    /// <summary>
    /// Every private field is written in the constructor and again in Copy(), so a field added here
    /// must be set in both places or a copy will silently fall back to the constructor default.
    /// </summary>
    public class CFD0_SimParams
    {
        /// <summary>
        /// Each scalar gets its display label at creation, and the labels are never changed later
        /// in this class.
        /// </summary>
        public CFD0_SimParams()
        {
            // Default values
            sp = new scalar("Pressure (Pa)");
            // Temperature is the only scalar whose Initial is changed here; the other scalars keep
            // whatever scalar's own constructor sets.
            st = new scalar("Temperature (C)"); st.Initial = 20;
            sc1 = new scalar("C1 (kg/kg)");
            sc2 = new scalar("C2 (kg/kg)");
            sc3 = new scalar("C3 (kg/kg)");
            sc4 = new scalar("C4 (kg/kg)");
            sc5 = new scalar("C5 (kg/kg)");
            // The airflow vector takes a group label plus one label for each of its three
            // components.
            airflow = new vectord("Airflow", "U Speed","V Speed","W Speed");
            sek = new scalar("ek");
            sed = new scalar("ed");
            senut = new scalar("enut");
            vtt = new scalar("Air Speed (m/s)");
            // Several defaults share one line; astep, fa and la are doubles, so values such as 30
            // and 360 are stored as 30.0 and 360.0.
            con = false; aob = false; astep = 30; fa = 0; la = 360; loce = 0.22; loct = 370; refe = 0.14;
            refh = 10; reft = 270; refv = 5; wpp = false; steadyc = true; _prjtitle = "Untitled"; buoy = true; pf = 5;
            tm = 1;
            steady = true; modifyout = false; usemidmon = true; usemidpref = true;
            cp = 0.02624; density = 1.1774; apr = 0.71; amp = 101325; nu = 0.00001569; trefmax = 20;
            spec = 1005.6; restart = false; imon = 1; ipref = 1; jmon = 1; jpref = 1; kmon = 1; kpref = 1;
            maxi = 1000; maxr = 0.01; maxcr = 0.000001; unsteady_first = 1000; ftch = 300;
            // The chained assignment evaluates right to left, so all six fields end up at 1.
            oif = oil = ois = ojf = ojl = ojs = 1;
            unsteady_delta = 1;
            unsteady_total = 1000;
            unsteady_output = 100;
        }
        /// <summary>
        /// The object initializer runs after the parameterless constructor, so the defaults and
        /// fresh scalars are built first and then overwritten. Private fields can be set here
        /// because the initializer sits inside the same class. Scalar and vectord members are taken
        /// from their own Copy() calls rather than by sharing the reference. If any of them has
        /// been set to null through its setter, the Copy() call on it throws a
        /// NullReferenceException.
        /// </summary>
        public CFD0_SimParams Copy()
        {
            return new CFD0_SimParams()
            {
                airflow = airflow.Copy(),
                amp = amp,
                _prjtitle = _prjtitle,
                aob = aob,
                apr=apr,
                astep = astep,
                buoy=buoy,
                con=con,
                cp=cp,
                density=density,
                fa=fa,
                ftch=ftch,
                imon=imon,
                ipref=ipref,
                jmon=jmon,
                jpref=jpref,
                kmon=kmon,
                kpref=kpref,
                la=la,
                loce=loce,
                loct=loct,
                maxcr=maxcr,
                maxi=maxi,
                maxr=maxr,
                modifyout=modifyout,
                nu=nu,
                oif=oif,
                oil=oil,
                ois=ois,
                ojf=ojf,
                ojl=ojl,
                ojs=ojs,
                pf=pf,
                refe=refe,
                refh=refh,
                reft=reft,
                refv=refv, 
                restart=restart,
                vtt= vtt.Copy(),
                sc1 = sc1.Copy(),
                sc2 = sc2.Copy(),
                sc3 = sc3.Copy(),
                sc4 = sc4.Copy(),
                sc5 = sc5.Copy(),
                sed = sed.Copy(),
                sek = sek.Copy(),
                senut = senut.Copy(),
                sp = sp.Copy(),
                spec=spec,
                st=st.Copy(),
                steady=steady,
                steadyc=steadyc,
                tm=tm,
                trefmax=trefmax,
                unsteady_delta=unsteady_delta,
                unsteady_first=unsteady_first,
                unsteady_output=unsteady_output,
                unsteady_total=unsteady_total,
                usemidmon=usemidmon,
                usemidpref=usemidpref,
                wpp=wpp
            };
        }
        bool buoy;
        public bool Buoy
        {
            get { return buoy; }
            set { buoy = value; }
        }
        /// <summary>
        /// Pf defaults to 5, and Tm on the next lines defaults to 1.
        /// </summary>
        int pf; public int Pf { get { return pf; } set { pf = value; } }
        int tm;
        public int Tm
        {
            get { return tm; }
            set { tm = value; }
        }
        bool steady;

        public bool Steady
        {
            get { return steady; }
            set { steady = value; }
        }
        bool usemidmon;
        public bool Usemidmon
        {
            get { return usemidmon; }
            set { usemidmon = value; }
        }
        bool usemidpref;
        public bool Usemidpref
        {
            get { return usemidpref; }
            set { usemidpref = value; }
        }
        double cp;
        double density;
        double nu;
        double apr;
        double amp;
        /// <summary>
        /// These five doubles default to 0.02624, 1.1774, 0.00001569, 0.71 and 101325, in the order
        /// cp, density, nu, apr, amp.
        /// </summary>
        public double Cp { get { return cp; } set { cp = value; } }
        public double Density { get { return density; } set { density = value; } }
        public double Nu { get { return nu; } set { nu = value; } }
        public double Apr { get { return apr; } set { apr = value; } }
        public double Amp { get { return amp; } set { amp = value; } }

        /// <summary>
        /// The six o-fields come in matching i and j groups of three, and all of them start at 1.
        /// </summary>
        int oif;
        public int Oif { get { return oif; } set { oif = value; } }
        int oil;
        public int Oil { get { return oil; } set { oil = value; } }
        int ois;
        public int Ois { get { return ois; } set { ois = value; } }
        int ojf;
        public int Ojf { get { return ojf; } set { ojf = value; } }
        int ojl;
        public int Ojl { get { return ojl; } set { ojl = value; } }
        int ojs;
        public int Ojs { get { return ojs; } set { ojs = value; } }

        /// <summary>
        /// The title starts as "Untitled" rather than null, so readers of Prjtitle get a string
        /// unless a caller sets null.
        /// </summary>
        string _prjtitle;
        public string Prjtitle { get { return _prjtitle; } set { _prjtitle = value; } }

        bool con;
        public bool Con { get { return con; } set { con = value; } }
        bool aob;
        public bool Aob { get { return aob; } set { aob = value; } }
        double astep;
        public double Astep { get { return astep; } set { astep = value; } }
        double fa;
        public double Fa { get { return fa; } set { fa = value; } }
        double la;
        public double La { get { return la; } set { la = value; } }
        double loce;
        public double Loce { get { return loce; } set { loce = value; } }
        double loct;
        public double Loct { get { return loct; } set { loct = value; } }
        double refe;
        public double Refe { get { return refe; } set { refe = value; } }
        double refh;
        public double Refh { get { return refh; } set { refh = value; } }
        double reft;
        public double Reft { get { return reft; } set { reft = value; } }
        double refv;
        public double Refv { get { return refv; } set { refv = value; } }
        bool wpp;
        public bool Wpp { get { return wpp; } set { wpp = value; } }
        bool steadyc;
        public bool Steadyc { get { return steadyc; } set  { steadyc = value; } }
        int ftch;
        public int Ftch { get { return ftch; } set { ftch = value; } }
        /// <summary>
        /// The count is rebuilt from the five Sc properties on every read and is never stored. The
        /// result always lies between 0 and 5.
        /// </summary>
        public int NumContam
        {
            get
            {
                // Any nonzero active value counts as on. For example, if only Sc1 and Sc3 have
                // active set to 1, this returns 2.
                int i = 0;
                if (Sc1.active != 0) i++;
                if (Sc2.active != 0) i++;
                if (Sc3.active != 0) i++;
                if (Sc4.active != 0) i++;
                if (Sc5.active != 0) i++;
                return i;
            }
        }
        double trefmax;
        public double Trefmax { get { return trefmax; } set { trefmax = value; } }
        /// <summary>
        /// The four unsteady values are doubles, defaulting to first 1000, delta 1, total 1000 and
        /// output 100.
        /// </summary>
        double unsteady_first;
        public double Unsteady_first { get { return unsteady_first; } set { unsteady_first = value; } }
        double  unsteady_output;
        public double Unsteady_output { get { return unsteady_output; } set { unsteady_output = value; } }
        double unsteady_delta;
        public double Unsteady_delta { get { return unsteady_delta; } set { unsteady_delta = value; } }
        double unsteady_total;
        public double Unsteady_total { get { return unsteady_total; } set { unsteady_total = value; } }
        bool modifyout;
        public bool Modifyout { get { return modifyout; } set { modifyout = value; } }
        double spec;
        public double Spec { get { return spec; } set { spec = value; } }
        bool restart;
        public bool Restart { get { return restart; } set { restart = value; } }
        int imon;
        public int Imon { get { return imon; } set { imon = value; } }
        int ipref;
        public int Ipref { get { return ipref; } set { ipref = value; } }
        int jmon;
        public int Jmon { get { return jmon; } set { jmon = value; } }
        int jpref;
        public int Jpref { get { return jpref; } set { jpref = value; } }
        int kmon;
        public int Kmon { get { return kmon; } set { kmon = value; } }
        int kpref;
       public int Kpref { get { return kpref; } set { kpref = value; } }
        /// <summary>
        /// Maxi is an int defaulting to 1000, while Maxr and Maxcr are doubles defaulting to 0.01
        /// and 0.000001.
        /// </summary>
        int maxi;
        public int Maxi { get { return maxi; } set { maxi = value; } }
        double maxr;
        public double Maxr { get { return maxr; } set { maxr = value; } }
        double maxcr;
        public double Maxcr { get { return maxcr; } set { maxcr = value; } }
        /// <summary>
        /// The scalar setters replace the whole object, so later edits made through the old
        /// reference no longer reach this instance.
        /// </summary>
        scalar sp;
        public scalar Sp { get { return sp; } set { sp = value; } }
        scalar st;
        public scalar St { get { return st; } set { st = value; } }
        scalar sc1;
        public scalar Sc1 { get { return sc1; } set { sc1 = value; } }
        scalar sc2;
        public scalar Sc2 { get { return sc2; } set { sc2 = value; } }
        scalar sc3;
        public scalar Sc3 { get { return sc3; } set { sc3 = value; } }
        scalar sc4;
        public scalar Sc4 { get { return sc4; } set { sc4 = value; } }
        scalar sc5;
        public scalar Sc5 { get { return sc5; } set { sc5 = value; } }
        /// <summary>
        /// Airflow is the only vectord member and is copied the same way as the scalars.
        /// </summary>
        vectord airflow;
        public vectord Airflow { get { return airflow; } set { airflow = value; } }
        scalar sek;
        public scalar Sek { get { return sek; } set { sek = value; } }
        scalar sed;
        public scalar Sed { get { return sed; } set { sed = value; } }
       scalar senut;
        public scalar Senut { get { return senut; } set { senut = value; } }
        /// <summary>
        /// Unlike every other member, vtt is a public field with no property wrapper, yet Copy()
        /// still handles it through vtt.Copy().
        /// </summary>
        public scalar vtt;
    }
}
