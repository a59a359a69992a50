using System;
using ContamBase.nsElements;
using ContamBase.nsElements.nsHeatTransferElements;

namespace ContamBase.nsLibraries
{
    /// <summary>
    /// The heat transfer elements of a Contam_HT project: solids, walls made of them, optical elements
    /// and heat source/sink elements, numbered as they are in the PRJ file.
    /// </summary>
    public class HeatTransferLibrary
    {
        private SortedElementList<ElementName, SolidElement> solidList = new SortedElementList<ElementName, SolidElement>();
        public SortedElementList<ElementName, WallElement> WallList = new SortedElementList<ElementName, WallElement>();
        public SortedElementList<ElementName, OpticalElement> OpticalList = new SortedElementList<ElementName, OpticalElement>();
        public SortedElementList<ElementName, HeatSSElement> HeatSSList = new SortedElementList<ElementName, HeatSSElement>();

        /// <summary>
        /// Each solid: number, k, rho, Cp, their units, name, description.
        /// </summary>
        public void solid_read(clsBribemexReader reader)
        {
            read(reader, "solids", solidList, x => new SolidElement { k = x.F(0), rho = x.F(0), Cp = x.F(0), u_k = x.S(0), u_rho = x.S(0), u_Cp = x.S(0) });
        }

        /// <summary>
        /// Each wall: number, number of layers, name, description, then per layer the solid number, thickness and its units.
        /// </summary>
        public void wall_read(clsBribemexReader reader)
        {
            read(reader, "walls", WallList, x =>
            {
                WallElement wall = new WallElement();
                for (int n = x.S(0); n > 0; n--)
                {
                    wall.Layers.Add(new WallLayer());
                }
                return wall;
            },
            (x, wall) =>
            {
                foreach (WallLayer layer in wall.Layers)
                {
                    int nr = x.S(0);
                    layer.thick = x.F(0);
                    layer.u_thick = x.S(0);
                    if (nr < 1 || nr > solidList.Count)
                    {
                        clsProject.MessagePasser.RaiseError(2, "Invalid solid number, wall " + wall.Name);
                    }
                    else
                    {
                        layer.solid = solidList.GetByNumber(nr);
                    }
                }
            });
        }

        /// <summary>
        /// Each optical element: number, solar transmittance, solar absorptance of side 1 and side 2, name, description.
        /// </summary>
        public void optic_read(clsBribemexReader reader)
        {
            read(reader, "optical elements", OpticalList, x => new OpticalElement { tsol = x.F(0), asol1 = x.F(0), asol2 = x.F(0) });
        }

        /// <summary>
        /// Each heat source/sink element: number, heat gain, radiative fraction, heat gain units, name, description.
        /// </summary>
        public void hse_read(clsBribemexReader reader)
        {
            read(reader, "heat s/s elements", HeatSSList, x => new HeatSSElement { Q = x.F(0), frad = x.F(0), u_Q = x.S(0) });
        }

        /// <summary>
        /// Reads a section: the header values of each element come before its name and description, any further data after them.
        /// </summary>
        private static void read<T>(clsBribemexReader reader, string section, SortedElementList<ElementName, T> list,
            Func<clsPrjFields, T> header, Action<clsPrjFields, T> data = null) where T : BaseElement
        {
            clsPrjFields x = new clsPrjFields(reader, section);
            int n = x.Start(0, null);
            for (int i = 1; i <= n; i++)
            {
                x.Number(i);
                T element = header(x);
                x.Names(element);
                if (data != null)
                {
                    data(x, element);
                }
                list.Add(element.NameElement, element);
            }
            x.End();
        }
    }
}
