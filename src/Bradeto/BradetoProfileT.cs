/*
 * Holds one tee section's dimensions and properties as private fields behind plain get/set
 * properties, with no checks and no derived values. The View attributes order the 19 displayed
 * properties and give their label numbers. The Units attributes name each value's display group,
 * except for AstmGrp, which has none. GetAstmGroup and SetAstmGroup read and write the same field
 * as the AstmGrp property.
 */
using System;

namespace Bradeto;

/// <summary>
/// Tee profile. It stores Yo in place of the channels' Xo, and has no Eccentricity, Cw, Ared, Wx,
/// Wy or L0.
/// </summary>
[Serializable]
internal class BradetoProfileT : BradetoProfileStdBase
{
	private double m_Height;

	private double m_Bf;

	private double m_Tw;

	private double m_Tf;

	private double m_Radius;

	private double m_Rbf;

	private double m_Area;

	private double m_Wt;

	/// <summary>
	/// Yo is the only field here that has no namesake in BradetoProfileChannel.
	/// </summary>
	private double m_Yo;

	private double m_Ix;

	private double m_Iy;

	private double m_TorsionalConstant;

	private double m_SectionModulus;

	private double m_Sy;

	private double m_Svp;

	private double m_Zx;

	private double m_Zy;

	private double m_Per;

	/// <summary>
	/// The group value is stored as a short and returned unchanged by GetAstmGroup.
	/// </summary>
	private short m_AstmGrp;

	[View(1, 182)]
	[Units("Cross Section", "Dimensions")]
	public double Height
	{
		get
		{
			return m_Height;
		}
		set
		{
			m_Height = value;
		}
	}

	[View(2, 203)]
	[Units("Cross Section", "Dimensions")]
	public double Bf
	{
		get
		{
			return m_Bf;
		}
		set
		{
			m_Bf = value;
		}
	}

	/// <summary>
	/// The Tee uses label IDs 268 and 270 for Tw and Tf, which differ from the channel's 206 and
	/// 207.
	/// </summary>
	[View(3, 268)]
	[Units("Cross Section", "Dimensions")]
	public double Tw
	{
		get
		{
			return m_Tw;
		}
		set
		{
			m_Tw = value;
		}
	}

	[View(4, 270)]
	[Units("Cross Section", "Dimensions")]
	public double Tf
	{
		get
		{
			return m_Tf;
		}
		set
		{
			m_Tf = value;
		}
	}

	[View(5, 211)]
	[Units("Cross Section", "Dimensions")]
	public double Radius
	{
		get
		{
			return m_Radius;
		}
		set
		{
			m_Radius = value;
		}
	}

	/// <summary>
	/// Rbf is displayed under the override label r, as in the channel profile.
	/// </summary>
	[View(6, 212, "r")]
	[Units("Cross Section", "Dimensions")]
	public double Rbf
	{
		get
		{
			return m_Rbf;
		}
		set
		{
			m_Rbf = value;
		}
	}

	[View(7, 217)]
	[Units("Cross Section", "Properties2")]
	public double Area
	{
		get
		{
			return m_Area;
		}
		set
		{
			m_Area = value;
		}
	}

	[View(8, 200)]
	[Units("Cross Section", "LinearWt")]
	public double Wt
	{
		get
		{
			return m_Wt;
		}
		set
		{
			m_Wt = value;
		}
	}

	/// <summary>
	/// Yo is shown in the Properties1 group, which is the group used for the other lengths listed
	/// under properties.
	/// </summary>
	[View(9, 271)]
	[Units("Cross Section", "Properties1")]
	public double Yo
	{
		get
		{
			return m_Yo;
		}
		set
		{
			m_Yo = value;
		}
	}

	[View(10, 218)]
	[Units("Cross Section", "Properties4")]
	public double Ix
	{
		get
		{
			return m_Ix;
		}
		set
		{
			m_Ix = value;
		}
	}

	[View(11, 219)]
	[Units("Cross Section", "Properties4")]
	public double Iy
	{
		get
		{
			return m_Iy;
		}
		set
		{
			m_Iy = value;
		}
	}

	[View(12, 256)]
	[Units("Cross Section", "Properties4")]
	public double TorsionalConstant
	{
		get
		{
			return m_TorsionalConstant;
		}
		set
		{
			m_TorsionalConstant = value;
		}
	}

	[View(13, 222)]
	[Units("Cross Section", "Properties3")]
	public double SectionModulus
	{
		get
		{
			return m_SectionModulus;
		}
		set
		{
			m_SectionModulus = value;
		}
	}

	[View(14, 223)]
	[Units("Cross Section", "Properties3")]
	public double Sy
	{
		get
		{
			return m_Sy;
		}
		set
		{
			m_Sy = value;
		}
	}

	/// <summary>
	/// Svp is displayed under the override label Sf.
	/// </summary>
	[View(15, 224, "Sf")]
	[Units("Cross Section", "Properties3")]
	public double Svp
	{
		get
		{
			return m_Svp;
		}
		set
		{
			m_Svp = value;
		}
	}

	[View(16, 226)]
	[Units("Cross Section", "Properties3")]
	public double Zx
	{
		get
		{
			return m_Zx;
		}
		set
		{
			m_Zx = value;
		}
	}

	[View(17, 227)]
	[Units("Cross Section", "Properties3")]
	public double Zy
	{
		get
		{
			return m_Zy;
		}
		set
		{
			m_Zy = value;
		}
	}

	/// <summary>
	/// Per takes 0 as its second View argument, followed by 258, unlike the two-argument form used
	/// by the dimension properties.
	/// </summary>
	[View(18, 0, 258)]
	[Units("Cross Section", "Properties1")]
	public double Per
	{
		get
		{
			return m_Per;
		}
		set
		{
			m_Per = value;
		}
	}

	/// <summary>
	/// There is no Units attribute here; the value is a short shown with label numbers 259 and 260.
	/// </summary>
	[View(19, 259, 260)]
	public short AstmGrp
	{
		get
		{
			return m_AstmGrp;
		}
		set
		{
			m_AstmGrp = value;
		}
	}

	public override short GetAstmGroup()
	{
		return m_AstmGrp;
	}

	/// <summary>
	/// Stores any short value without a range check.
	/// </summary>
	public override void SetAstmGroup(short g)
	{
		m_AstmGrp = g;
	}
}
