/*
 * Holds a blockage boundary with its kind, its heat and five further coefficients, and can copy
 * all of them into a new blockage.
 */
namespace CFD0_Project.nsBoundary
{
    public class Blockage : Boundary
    {
        private int Bktype;
        private double Tt;
        private double Bc1;
        private double Bc2;
        private double Bc3;
        private double Bc4;
        private double Bc5;

        /// 0 solid, 1 fluid
        public int bktype { get { return Bktype; } set { Bktype = value; } }
        /// Heat (W)
        public double tt { get { return Tt; } set { Tt = value; } }
        public double bc1 { get { return Bc1; } set { Bc1 = value; } }
        public double bc2 { get { return Bc2; } set { Bc2 = value; } }
        public double bc3 { get { return Bc3; } set { Bc3 = value; } }
        public double bc4 { get { return Bc4; } set { Bc4 = value; } }
        public double bc5 { get { return Bc5; } set { Bc5 = value; } }

        public Blockage()
        {
            // Every new blockage gets the BLOCKAGE type, including copies, because Copy builds its
            // result with this constructor.
            type = BEDMODE.BLOCKAGE;
        }

        public Blockage Copy()
        {
            Blockage result = new Blockage();
            // The inherited Copy is given the new blockage and its result is cast back, so it has
            // to return a Blockage or the cast throws. The blockage's own fields are copied after
            // it.
            result = (Blockage)Copy(result);
            result.bktype = this.bktype;
            result.tt = this.tt;
            result.bc1 = this.bc1;
            result.bc2 = this.bc2;
            result.bc3 = this.bc3;
            result.bc4 = this.bc4;
            result.bc5 = this.bc5;
            return result;
        }
    }
}
