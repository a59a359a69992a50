using System;
using ContamBase.nsIcons;

namespace ContamBase.nsElements.nsAirflowElements
{
	/// <summary>
	/// Base class to all typed airflow elements.
	/// </summary>
	public abstract class typed_afe : BaseElement, IComparable<typed_afe>
	{
		/// <summary>
		/// Icon of the element.
		/// </summary>
		public short icon;

		/// <summary>
		/// The airflow element type.
		/// </summary>
		protected enumAfe_type Afe_Type;

		/// <summary>
		/// The airflow element type as a readable enumeration.
		/// </summary>
		public enumAfe_type afeType
		{
			get
			{
				return Afe_Type;
			}
		}

		/// <summary>
		/// Creates a new airflow element of the corresponding type.
		/// </summary>
		/// <param name="name">Element name.</param>
		/// <param name="desc">Element description.</param>
		/// <param name="Icon">Element icon.</param>
		/// <param name="afetype">Corresponding airflow element type.</param>
		public typed_afe(string name, string desc, short Icon, enumAfe_type afetype)
			: base(ElementGroup.AFE, name, desc)
		{
			icon = Icon;
			Afe_Type = afetype;
		}

		/// <summary>
		/// The airflow element type as a string.
		/// </summary>
		public string afe_name
		{
			get
			{
				return afe_dnames[(int)Afe_Type];
			}
		}

		int IComparable<typed_afe>.CompareTo(typed_afe tafe)
		{
			return CompareNames(Name, tafe.Name);
		}

		/// <summary>
		/// Airflow element type names.
		/// </summary>
		internal static string[] afe_dnames = {
			"plr_orfc", "plr_leak1", "plr_leak2", "plr_leak3", "plr_conn", "plr_qcn", "plr_fcn",
			"plr_test1", "plr_test2", "plr_crack", "plr_stair", "plr_shaft", "plr_bdq", "plr_bdf",
			"srv_jwa", "qfr_qab", "qfr_fab", "qfr_crack", "qfr_test2", "dor_door", "dor_pl2",
			"fan_cmf", "fan_cvf", "fan_fan", "csf_fsp", "csf_qsp", "csf_psf", "csf_psq", "sup_afe",
			"dct_dwc", "dct_plr", "dct_fcn", "dct_qcn", "dct_fan", "dct_cmf", "dct_cvf", "dct_bdq",
			"dct_bdf", "dct_fsp", "dct_qsp", "dct_psf", "dct_psq", ""};

		/// <summary>
		/// Enumeration for describing the type of airflow element.
		/// </summary>
		public enum enumAfe_type
		{
			PL_ORFC,
			PL_LEAK1,
			PL_LEAK2,
			PL_LEAK3,
			PL_CONN,
			PL_QCN,
			PL_FCN,
			PL_TEST1,
			PL_TEST2,
			PL_CRACK,
			PL_STAIR,
			PL_SHAFT,
			PL_BDQ,
			PL_BDF,
			SR_JWA,
			QF_QAB,
			QF_FAB,
			QF_CRACK,
			QF_TEST2,
			DR_DOOR,
			DR_PL2,
			FN_CMF,
			FN_CVF,
			FN_FAN,
			CS_FSP,
			CS_QSP,
			CS_PSF,
			CS_PSQ,
			AF_SUP,
			DD_DWC,
			DD_PLR,
			DD_FCN,
			DD_QCN,
			DD_FAN,
			DD_CMF,
			DD_CVF,
			DD_BDQ,
			DD_BDF,
			DD_FSP,
			DD_QSP,
			DD_PSF,
			DD_PSQ
		}
	}

	#region AirflowElements

	#region "plr"

	/// <summary>
	/// Describes...
	/// </summary>
	public class qfr_fab : typed_afe
	{
		#region Vars

		/// <summary>
		/// Coefficient a of the flow model.
		/// </summary>
		public float a;

		/// <summary>
		/// Coefficient b of the flow model.
		/// </summary>
		public float b;

		#endregion

		public qfr_fab() : base("", "", 23, enumAfe_type.QF_FAB)
		{
			a = b = 0.0f;
		}

		/// <summary>
		/// Returns a copy of the current object.
		/// </summary>
		/// <returns></returns>
		public qfr_fab Copy()
		{
			return new qfr_fab()
			{
				a = this.a,
				b = this.b,
				Description = this.Description,
				icon = this.icon,
				Name = this.Name
			};
		}
	}

	/// <summary>
	/// Describes...
	/// </summary>
	public class qfr_qab : typed_afe
	{
		#region Vars

		/// <summary>
		/// Coefficient a of the flow model.
		/// </summary>
		public float a;

		/// <summary>
		/// Coefficient b of the flow model.
		/// </summary>
		public float b;

		#endregion

		public qfr_qab() : base("", "", 23, enumAfe_type.QF_QAB)
		{
			a = b = 0.0f;
		}

		public qfr_qab Copy()
		{
			return new qfr_qab()
			{
				a = this.a,
				b = this.b,
				Description = this.Description,
				icon = this.icon,
				Name = this.Name
			};
		}	
	}

	public class qfr_test2 : qfr_qab
	{
		#region Vars
		public float dP1;
		public short u_dP1;
		public float F1;
		public short u_F1;
		public float dP2;
		public short u_dP2;
		public float F2;
		public short u_F2;
		#endregion
		public qfr_test2() : base()
		{
			dP1 = 4.0f;
			F1 = 0.019f;
			dP2 = 10.0f;
			F2 = 0.029f;
			Afe_Type = enumAfe_type.QF_TEST2;
		}

		public qfr_test2 Copy()
		{
			return new qfr_test2()
			{
				a = this.a,
				b = this.b,
				Description = this.Description,
				dP1 = this.dP1,
				dP2 = this.dP2,
				F1 = this.F1,
				F2 = this.F2,
				u_dP1 = this.u_dP1,
				u_dP2 = this.u_dP2,
				u_F1 = this.u_F1,
				u_F2 = this.u_F2,
				icon = this.icon,
				Name = this.Name
			};
		}
	}


	public class qfr_crack : qfr_qab
	{
		#region Vars
		public float Length;
		public short u_l;
		public float Width;
		public short u_w;
		public float Depth;
		public short u_d;
		public float nbends;
		#endregion

		public qfr_crack()
		{
			Length = 2.0f;
			Width = 0.002f;
			Depth = 0.05f;
			nbends = 2.0f;
			u_w = 4;
			u_d = 2;
			Afe_Type = enumAfe_type.QF_CRACK;
		}

		public qfr_crack Copy()
		{
			return new qfr_crack()
			{
				a = this.a,
				b = this.b,
				Depth = this.Depth,
				u_d = this.u_d,
				Description = this.Description,
				icon = this.icon,
				Length = this.Length,
				u_l = this.u_l,
				Name = this.Name,
				nbends = this.nbends,
				Width = this.Width,
				u_w = this.u_w
			};
		}
	}


	#endregion

	#region "sr"
	/// <summary>
	/// Describes...
	/// </summary>
	public class sr_jwa : typed_afe
	{
		#region Vars

		/// <summary>
		/// Nominal Initial Flow Rate.
		/// </summary>
		public float F0;
		public short u_F0;

		/// <summary>
		/// Nominal pressure.
		/// </summary>
		public float P0;
		public short u_P0;

		/// <summary>
		/// Smoothness Factor
		/// </summary>
		public float f;
		#endregion

		public sr_jwa() : base("", "", 23, enumAfe_type.SR_JWA)
		{ 
			F0 = 0.02f;
			P0 = 0.5f;
			f = 0.0001f;
		}

		public sr_jwa Copy()
		{
			return new sr_jwa()
			{
				F0 = this.F0,
				u_F0 = this.u_F0,
				f = this.f,
				Description = this.Description,
				P0 = this.P0,
				u_P0 = this.u_P0,
				icon = this.icon,
				Name = this.Name
			};
		}
	}
	#endregion

	#endregion
}
