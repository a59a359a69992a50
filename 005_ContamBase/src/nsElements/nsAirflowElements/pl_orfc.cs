/*
 * Models an orifice from its area, diameter, discharge coefficient and a Reynolds number Re, all
 * fed to the shared helper with equation type 1. The duct variant DD_PLR adds icon 155 and a
 * duct_info.
 */
namespace ContamBase.nsElements.nsAirflowElements
{
    public class pl_orfc
        : generic_powerlaw_afe
    {
        public float Area;
        public short u_Area;
        public float Dia;
        public short u_Dia;
        public float Coef;
        public float Re;
        public duct_info dd;

        public pl_orfc(bool duct)
            : base(23, enumAfe_type.PL_ORFC)
        {
            Area = 0.01f;
            // The default Dia equals the diameter of a circle with the default Area,
            // sqrt(4*0.01/π) ≈ 0.112838. It is not recomputed when Area changes.
            Dia = 0.112838f;
            Coef = 0.6f;
            Re = 30.0f;
            if (duct)
            {
                icon = 155;
                Afe_Type = enumAfe_type.DD_PLR;
                dd = new duct_info();
            }
        }

        protected override float setLamCoef()
        {
            // Unlike pl_conn, the length and Reynolds number come from the Dia and Re fields
            // rather than from sqrt(Area) and RE_LT.
            Turb = SQRT2 * Coef * Area;
            return setLamCoef(Turb, Expt, Area, Dia, Re, 1, Name);
        }

        public pl_orfc Copy()
        {
            pl_orfc retVal = new pl_orfc(dd != null);
            retVal.Area = this.Area;
            retVal.u_Area = this.u_Area;
            retVal.Coef = this.Coef;
            if (dd != null)
            {
                retVal.dd = dd.Copy();
            }
            retVal.Description = Description;
            retVal.Dia = this.Dia;
            retVal.u_Dia = this.u_Dia;
            retVal.Expt = this.Expt;
            retVal.icon = icon;
            retVal.Name = Name;
            retVal.Re = this.Re;
            retVal.Turb = this.Turb;
            return retVal;
        }
    }
}
