namespace CFD0_Project.nsVar
{
    /// One solved variable: its solver settings and the results read for it.
    public class scalar
    {
        public scalar(string name)
        {
            Name = name;
            Conv = 1;
            Urf = 1.0;
            Urfp = 0.8;
            Fts = 1.0e30;
            Ii = 1.0e30;
            Minimum = -1.0e30;
            Maximum = 1.0e30;
        }

        public string Name { get; set; }
        public int active { get; set; }
        public bool isactive() { return active != 0; }
        public double[,,] ResultData { get; set; }
        public double datamin { get; set; }
        public double datamax { get; set; }

        /// Convection scheme: 1 upwind, 2 power law
        public int Conv { get; set; }
        /// Linear relaxation
        public double Urf { get; set; }
        /// Pressure relaxation
        public double Urfp { get; set; }
        /// False time step
        public double Fts { get; set; }
        /// False time step after the step change
        public double Ii { get; set; }
        public double Minimum { get; set; }
        public double Maximum { get; set; }
        public double Initial { get; set; }

        public scalar Copy()
        {
            return (scalar)MemberwiseClone();
        }
    }
}
