namespace ContamBase.nsUnits
{
    /// <summary>
    /// Object representation of the 2 components of an element data - units and value.
    /// </summary>
    public class UnitData
    {
        #region Data Storage Fields
        private short units; //unit code from the XML array
        private float value; //initial value as it appears in the element window
        #endregion

        #region Field Accessors
        /// <summary>
        /// the value of the units index for this instance of a unit
        /// </summary>
        public short Units
        {
            get { return this.units; }
            set { this.units = value; }
        }
        /// <summary>
        /// value as it appears in the element window with its corresponding units
        /// </summary>
        public float Value
        {
            get { return this.value; }
            set { this.value = value; }
        }
        #endregion

        public UnitData Copy()
        {
            return new UnitData(){units = this.units, value = this.value};

        }

        //The object output will enclude just the value and units indeces
        public override string ToString()
        {
            return Value.ToString() + " " + Units.ToString();
        }
    }
}
