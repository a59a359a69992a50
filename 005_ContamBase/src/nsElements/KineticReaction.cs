using System;
using System.Collections.Generic;
using ContamBase.nsUnits;
using ContamBase.nsTime;
using ContamBase.nsExtensionMethods;

namespace ContamBase.nsElements {
    /// <summary>
    /// A Kinetic Reaction element for the CONTAM simulation
    /// </summary>
    public class KineticReaction : BaseElement, IComparable<KineticReaction> {
        public List<ReactionData> ReactionDataList;


        /// <summary>
        /// Creates the new Kinetic Reaction element
        /// </summary>
        public KineticReaction()
            : base(ElementGroup.KR) {
            ReactionDataList = new List<ReactionData>();
        }

        #region KineticReaction

        int IComparable<KineticReaction>.CompareTo(KineticReaction kr) {
            return BaseElement.CompareNames(this.Name, kr.Name);
        }



        /// <summary>
        /// Makes a copy of the reaction
        /// </summary>
        /// <returns>A new reaction</returns>
        public KineticReaction Copy() {
            KineticReaction newKR = new KineticReaction();
            foreach (ReactionData data in ReactionDataList) {
                newKR.ReactionDataList.Add(data.Copy());
            }
            newKR.Description = this.Description;
            newKR.Name = this.Name;
            return newKR;

        }
        #endregion




    }

}
