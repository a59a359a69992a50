using System.Collections.ObjectModel;

namespace ContamBase.nsElements.nsSourceSinkElements
{
    /// <summary>
    /// Super element (sup): a group of source/sink elements acting together.
    /// </summary>
    public class Super_Source : Simple_Source
    {
        public ObservableCollection<ITyped_Source> SubSourceList;

        public Super_Source()
            : base(enumSourceType.Super)
        {
            SubSourceList = new ObservableCollection<ITyped_Source>();
        }

        //the sub-elements are kept in SubSourceList, not as data values
        internal override float[] Data
        {
            get { return new float[0]; }
            set { }
        }

        internal override short[] DataUnits
        {
            get { return new short[0]; }
            set { }
        }

        public override ITyped_Source CopyTo(ITyped_Source src)
        {
            Super_Source dst = (Super_Source)base.CopyTo(src);
            dst.SubSourceList = new ObservableCollection<ITyped_Source>(SubSourceList);
            return dst;
        }
    }
}
