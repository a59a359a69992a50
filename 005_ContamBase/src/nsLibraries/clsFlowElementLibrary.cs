using System;
using System.IO;
using ContamBase.nsElements;
using ContamBase.nsElements.nsAirflowElements;
using static ContamBase.nsElements.nsAirflowElements.typed_afe.enumAfe_type;

namespace ContamBase.nsLibraries
{
    /// <summary>
    /// The airflow elements (or the duct elements) of a project, numbered as they are in the PRJ file.
    /// </summary>
    public class clsFlowElementLibrary
    {
        private SortedElementList<ElementName, typed_afe> feList = new SortedElementList<ElementName, typed_afe>();
        private string section;

        public clsFlowElementLibrary(bool duct)
        {
            section = duct ? "duct elements" : "flow elements";
        }

        public int NumberOfFlowElements { get { return feList.Count; } }

        public typed_afe GetFeByNumber(int number)
        {
            return feList.GetByNumber(number);
        }

        /// <summary>
        /// Reads the section: each element is number, icon, type name, name, description, then the data of its type.
        /// </summary>
        public void afelmt_read(clsBribemexReader reader)
        {
            clsPrjFields x = new clsPrjFields(reader, section);
            int n = x.Start(0, null);
            for (int i = 1; i <= n; i++)
            {
                x.Number(i);
                short icon = x.S(0);
                string dtype = x.W(null);
                typed_afe fe = NewElement(dtype);
                if (fe == null)
                {
                    clsProject.MessagePasser.RaiseError(3, "Invalid flow element type: " + dtype);
                    return;
                }
                fe.icon = icon;
                x.Names(fe);
                ElementData(x, fe);
                feList.Add(fe.NameElement, fe);
            }
            x.End();
        }

        public void afelmt_save(StreamWriter writer)
        {
            clsPrjFields x = new clsPrjFields(writer, section);
            x.Start(feList.Count, "! # icon dtype name");
            for (int i = 1; i <= feList.Count; i++)
            {
                typed_afe fe = feList.GetByNumber(i);
                x.Number(i);
                x.S(fe.icon);
                x.W(fe.afe_name);
                x.Names(fe);
                ElementData(x, fe);
            }
            x.End();
        }

        private static typed_afe NewElement(string dtype)
        {
            int t = Array.IndexOf(typed_afe.afe_dnames, dtype);
            bool duct = t >= (int)DD_DWC;
            switch ((typed_afe.enumAfe_type)t)
            {
                case PL_ORFC: case DD_PLR: return new pl_orfc(duct);
                case PL_LEAK1: return new pl_leak();
                case PL_LEAK2: return new pl_leak2();
                case PL_LEAK3: return new pl_leak3();
                case PL_CONN: return new pl_conn();
                case PL_QCN: case DD_QCN: return new pl_qcn(duct);
                case PL_FCN: case DD_FCN: return new pl_fcn(duct);
                case PL_TEST1: return new pl_test1();
                case PL_TEST2: return new pl_test2();
                case PL_CRACK: return new pl_crack();
                case PL_STAIR: return new pl_stair();
                case PL_SHAFT: return new pl_shaft();
                case PL_BDQ: case DD_BDQ: return new pl_bdq(duct);
                case PL_BDF: case DD_BDF: return new pl_bdf(duct);
                case SR_JWA: return new sr_jwa();
                case QF_QAB: return new qfr_qab();
                case QF_FAB: return new qfr_fab();
                case QF_CRACK: return new qfr_crack();
                case QF_TEST2: return new qfr_test2();
                case DR_DOOR: return new dr_door();
                case DR_PL2: return new dr_pl2();
                case FN_CMF: case DD_CMF: return new fn_cmf(duct);
                case FN_CVF: case DD_CVF: return new fn_cvf(duct);
                case FN_FAN: case DD_FAN: return new fn_fan(duct);
                case CS_FSP: case CS_QSP: case CS_PSF: case CS_PSQ: return new cs_afe((short)(t - (int)CS_FSP), false);
                case DD_FSP: case DD_QSP: case DD_PSF: case DD_PSQ: return new cs_afe((short)(t - (int)DD_FSP), true);
                case DD_DWC: return new dd_dwc();
                default: return null;
            }
        }

        /// <summary>
        /// The data lines of an element, by type; a duct element adds a line of duct data.
        /// </summary>
        private static void ElementData(clsPrjFields x, typed_afe fe)
        {
            switch (fe)
            {
                case pl_orfc e:     // lam turb expt area dia coef Re u_A u_D
                    plr(x, e);
                    e.Area = x.F(e.Area); e.Dia = x.F(e.Dia); e.Coef = x.F(e.Coef); e.Re = x.F(e.Re);
                    e.u_Area = x.S(e.u_Area); e.u_Dia = x.S(e.u_Dia);
                    x.NL();
                    DuctData(x, e.dd);
                    break;
                case pl_leak e:
                    plr(x, e);
                    leak(x, 1, ref e.Coef, ref e.Pres, ref e.Area, ref e.u_Area, ref e.u_Pres);
                    break;
                case pl_leak2 e:
                    plr(x, e);
                    leak(x, 2, ref e.Coef, ref e.Pres, ref e.Area, ref e.u_Area, ref e.u_Pres);
                    break;
                case pl_leak3 e:
                    plr(x, e);
                    leak(x, 3, ref e.Coef, ref e.Pres, ref e.Area, ref e.u_Area, ref e.u_Pres);
                    break;
                case pl_conn e:     // lam turb expt area coef u_A
                    plr(x, e);
                    e.Area = x.F(e.Area); e.Coef = x.F(e.Coef); e.u_Area = x.S(e.u_Area);
                    x.NL();
                    break;
                case pl_qcn e:      // lam turb expt
                    plr(x, e);
                    x.NL();
                    DuctData(x, e.dd);
                    break;
                case pl_fcn e:
                    plr(x, e);
                    x.NL();
                    DuctData(x, e.dd);
                    break;
                case pl_test1 e:    // lam turb expt dP F u_P u_F
                    plr(x, e);
                    e.dP = x.F(e.dP); e.Flow = x.F(e.Flow); e.u_dP = x.S(e.u_dP); e.u_Flow = x.S(e.u_Flow);
                    x.NL();
                    break;
                case pl_test2 e:    // lam turb expt dP1 F1 dP2 F2 u_P1 u_F1 u_P2 u_F2
                    plr(x, e);
                    e.dP1 = x.F(e.dP1); e.F1 = x.F(e.F1); e.dP2 = x.F(e.dP2); e.F2 = x.F(e.F2);
                    e.u_dP1 = x.S(e.u_dP1); e.u_F1 = x.S(e.u_F1); e.u_dP2 = x.S(e.u_dP2); e.u_F2 = x.S(e.u_F2);
                    x.NL();
                    break;
                case pl_crack e:    // lam turb expt length width u_L u_W
                    plr(x, e);
                    e.Length = x.F(e.Length); e.Width = x.F(e.Width); e.u_l = x.S(e.u_l); e.u_w = x.S(e.u_w);
                    x.NL();
                    break;
                case pl_stair e:    // lam turb expt Ht Area peo tread u_A u_D
                    plr(x, e);
                    e.Ht = x.F(e.Ht); e.Area = x.F(e.Area); e.peo = x.F(e.peo);
                    e.Tread = x.S((short)(e.Tread ? 1 : 0)) != 0;
                    e.u_Area = x.S(e.u_Area); e.u_Ht = x.S(e.u_Ht);
                    x.NL();
                    break;
                case pl_shaft e:    // lam turb expt Ht area perim rough u_D u_A u_P u_R
                    plr(x, e);
                    e.Ht = x.F(e.Ht); e.Area = x.F(e.Area); e.Perim = x.F(e.Perim); e.Rough = x.F(e.Rough);
                    e.u_Ht = x.S(e.u_Ht); e.u_Area = x.S(e.u_Area); e.u_Perim = x.S(e.u_Perim); e.u_Rough = x.S(e.u_Rough);
                    x.NL();
                    break;
                case pl_bdq e:      // lam Cp xp Cn xn
                    e.Lam = x.F(e.Lam); e.Cp = x.F(e.Cp); e.xp = x.F(e.xp); e.Cn = x.F(e.Cn); e.xn = x.F(e.xn);
                    x.NL();
                    DuctData(x, e.dd);
                    break;
                case pl_bdf e:
                    e.Lam = x.F(e.Lam); e.Cp = x.F(e.Cp); e.xp = x.F(e.xp); e.Cn = x.F(e.Cn); e.xn = x.F(e.xn);
                    x.NL();
                    DuctData(x, e.dd);
                    break;
                case sr_jwa e:      // F0 P0 f u_F0 u_P0
                    e.F0 = x.F(e.F0); e.P0 = x.F(e.P0); e.f = x.F(e.f); e.u_F0 = x.S(e.u_F0); e.u_P0 = x.S(e.u_P0);
                    x.NL();
                    break;
                case qfr_test2 e:   // a b dP1 F1 dP2 F2 u_P1 u_F1 u_P2 u_F2
                    e.a = x.F(e.a); e.b = x.F(e.b);
                    e.dP1 = x.F(e.dP1); e.F1 = x.F(e.F1); e.dP2 = x.F(e.dP2); e.F2 = x.F(e.F2);
                    e.u_dP1 = x.S(e.u_dP1); e.u_F1 = x.S(e.u_F1); e.u_dP2 = x.S(e.u_dP2); e.u_F2 = x.S(e.u_F2);
                    x.NL();
                    break;
                case qfr_crack e:   // a b length width depth nB u_L u_W u_D
                    e.a = x.F(e.a); e.b = x.F(e.b);
                    e.Length = x.F(e.Length); e.Width = x.F(e.Width); e.Depth = x.F(e.Depth); e.nbends = x.F(e.nbends);
                    e.u_l = x.S(e.u_l); e.u_w = x.S(e.u_w); e.u_d = x.S(e.u_d);
                    x.NL();
                    break;
                case qfr_qab e:     // a b
                    e.a = x.F(e.a); e.b = x.F(e.b);
                    x.NL();
                    break;
                case qfr_fab e:
                    e.a = x.F(e.a); e.b = x.F(e.b);
                    x.NL();
                    break;
                case dr_door e:     // lam turb expt dTmin ht wd cd u_T u_H u_W
                    plr(x, e);
                    e.dTmin = x.F(e.dTmin); e.ht = x.F(e.ht); e.wd = x.F(e.wd); e.cd = x.F(e.cd);
                    e.u_t = x.S(e.u_t); e.u_h = x.S(e.u_h); e.u_w = x.S(e.u_w);
                    x.NL();
                    break;
                case dr_pl2 e:      // lam turb expt dH ht wd cd u_H u_W  (dH follows from ht)
                    plr(x, e);
                    x.F(e.dH);
                    e.ht = x.F(e.ht); e.wd = x.F(e.wd); e.cd = x.F(e.cd);
                    e.u_h = x.S(e.u_h); e.u_w = x.S(e.u_w);
                    x.NL();
                    break;
                case fn_cmf e:      // Flow u_F
                    e.Flow = x.F(e.Flow); e.u_Flow = x.S(e.u_Flow);
                    x.NL();
                    DuctData(x, e.dd);
                    break;
                case fn_cvf e:
                    e.Flow = x.F(e.Flow); e.u_Flow = x.S(e.u_Flow);
                    x.NL();
                    DuctData(x, e.dd);
                    break;
                case fn_fan e:      // lam turb expt rdens fdf sop off / fpc[4] Sarea u_Sa / npts / mF u_mF dP u_dP rP u_rP ...
                    float rdens = e.rdens;  // lam resets it
                    plr(x, e);
                    e.rdens = x.F(rdens); e.fdf = x.F(e.fdf); e.sop = x.F(e.sop); e.off = x.F(e.off);
                    x.NL();
                    for (int k = 0; k < 4; k++)
                    {
                        e.fpc[k] = x.F(e.fpc[k]);
                    }
                    e.Sarea = x.F(e.Sarea); e.u_Sarea = x.S(e.u_Sarea);
                    x.NL();
                    int npts = x.S((short)e.Points.Count);
                    x.NL();
                    for (int k = 0; k < npts; k++)
                    {
                        if (!x.Saving)
                        {
                            e.Points.Add(new fan_pt());
                        }
                        fan_pt p = e.Points[k];
                        p.mF = x.F(p.mF); p.u_mf = x.S(p.u_mf); p.dP = x.F(p.dP); p.u_dp = x.S(p.u_dp); p.rP = x.F(p.rP); p.u_rp = x.S(p.u_rp);
                        x.NL();
                    }
                    DuctData(x, e.dd);
                    break;
                case cs_afe e:      // npts u_x u_y / x y ...
                    int n = x.S((short)e.X.Count);
                    e.u_x = x.S(e.u_x); e.u_y = x.S(e.u_y);
                    x.NL();
                    for (int k = 0; k < n; k++)
                    {
                        if (!x.Saving)
                        {
                            e.X.Add(0.0f);
                            e.Y.Add(0.0f);
                        }
                        e.X[k] = x.F(e.X[k]); e.Y[k] = x.F(e.Y[k]);
                        x.NL();
                    }
                    DuctData(x, e.dd);
                    break;
                case dd_dwc e:      // lam rough u_R
                    e.lam = x.F(e.lam); e.rough = x.F(e.rough); e.u_rough = x.S(e.u_rough);
                    x.NL();
                    DuctData(x, e.dd);
                    break;
            }
        }

        /// <summary>
        /// The first three values of a power law element. Its lam is worked out from the element's data,
        /// which also resets turb and expt: those keep the values read.
        /// </summary>
        private static void plr(clsPrjFields x, generic_powerlaw_afe e)
        {
            float turb = e.Turb, expt = e.Expt;
            x.F(x.Saving ? e.lam : 0.0f);
            e.Turb = x.F(turb);
            e.Expt = x.F(expt);
        }

        /// <summary>
        /// coef pres area1 area2 area3 u_A1 u_A2 u_A3 u_dP: a leakage element keeps the area of its own kind
        /// (1 per item, 2 per unit length, 3 per unit area).
        /// </summary>
        private static void leak(clsPrjFields x, int kind, ref float coef, ref float pres, ref float area, ref short u_area, ref short u_pres)
        {
            coef = x.F(coef);
            pres = x.F(pres);
            for (int k = 1; k <= 3; k++)
            {
                float a = x.F(k == kind ? area : 0.0f);
                if (k == kind) area = a;
            }
            for (int k = 1; k <= 3; k++)
            {
                short u = x.S(k == kind ? u_area : (short)0);
                if (k == kind) u_area = u;
            }
            u_pres = x.S(u_pres);
            x.NL();
        }

        /// <summary>
        /// hdia perim area major minor Qr Pr shape u_D u_P u_A u_mj u_mn u_Qr u_Pr
        /// </summary>
        private static void DuctData(clsPrjFields x, duct_info dd)
        {
            if (dd == null)
            {
                return;
            }
            dd.hdia = x.F(dd.hdia); dd.perim = x.F(dd.perim); dd.area = x.F(dd.area); dd.major = x.F(dd.major); dd.minor = x.F(dd.minor);
            dd.Qr = x.F(dd.Qr); dd.Pr = x.F(dd.Pr);
            dd.shape = (duct_info.ductshape)x.S((short)dd.shape);
            dd.u_hdia = x.S(dd.u_hdia); dd.u_perim = x.S(dd.u_perim); dd.u_area = x.S(dd.u_area); dd.u_major = x.S(dd.u_major);
            dd.u_minor = x.S(dd.u_minor); dd.u_Qr = x.S(dd.u_Qr); dd.u_Pr = x.S(dd.u_Pr);
            x.NL();
        }
    }
}
