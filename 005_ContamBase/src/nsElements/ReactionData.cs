namespace ContamBase.nsElements {
    /// <summary>
    /// Represents each term in the Kinetics Reaction. Each term is incomplete without the species and concentrations.
    /// </summary>
    public class ReactionData {
        public ISpecies product;
        public ISpecies source;
        public float ReactionCoefficient;

        public ReactionData(ISpecies Product, ISpecies Source, float Coefficient) {
            this.product = Product;
            this.source = Source;
            this.ReactionCoefficient = Coefficient;
        }

        private ReactionData() { }

        public ReactionData Copy() {
            return new ReactionData() { 
                product = this.product,
                ReactionCoefficient = this.ReactionCoefficient,
                source = this.source
            };
        }
    }
}
