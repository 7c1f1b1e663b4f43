/*
 * Holds the 24 values of one C-like section for display and editing. Each property reads and
 * writes its own private field with no checks, so any value, including zero or a negative, is kept
 * exactly as set. The C-like reader fills all of them from one catalogue record and writes them
 * back from the same properties. [Serializable] lets runtime serialization copy the private
 * fields, so renaming a field or changing its type changes what serialized data holds.
 */
using System;

namespace Bradeto;

[Serializable]
internal class BradetoProfileClike : BradetoProfileStdBase
{
	private double m_Height;

	private double m_Bf;

	private double m_Thickness;

	private double m_Radius;

	private double m_Depth;

	private double m_Area;

	private double m_Wt;

	private double m_Xo;

	private double m_Ix;

	private double m_Iy;

	private double m_Eccentricity;

	private double m_TorsionalConstant;

	private double m_SectionModulus;

	private double m_Sy;

	private double m_Svp;

	private double m_Zx;

	private double m_Zy;

	private double m_Cw;

	private double m_Per;

	private short m_AstmGrp;

	private double m_Ared;

	private double m_Wx;

	private double m_Wy;

	private double m_L0;

	/// <summary>
	/// The first View argument runs from 1 to 24 in declaration order. Each Units group matches the
	/// factor the reader applies: Dimensions and Properties1 values use cm, Properties2 uses cm2,
	/// Properties3 uses cm3, Properties4 uses cm4, Properties6 uses cm6 and LinearWt uses kNcm.
	/// </summary>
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

	[View(3, 279)]
	[Units("Cross Section", "Dimensions")]
	public double Thickness
	{
		get
		{
			return m_Thickness;
		}
		set
		{
			m_Thickness = value;
		}
	}

	[View(4, 211)]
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

	[View(5, 278, "a")]
	[Units("Cross Section", "Dimensions")]
	public double Depth
	{
		get
		{
			return m_Depth;
		}
		set
		{
			m_Depth = value;
		}
	}

	[View(6, 217)]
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

	[View(7, 200)]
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

	[View(8, 262)]
	[Units("Cross Section", "Properties1")]
	public double Xo
	{
		get
		{
			return m_Xo;
		}
		set
		{
			m_Xo = value;
		}
	}

	[View(9, 218)]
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

	[View(10, 219)]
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

	[View(11, 263)]
	[Units("Cross Section", "Properties1")]
	public double Eccentricity
	{
		get
		{
			return m_Eccentricity;
		}
		set
		{
			m_Eccentricity = value;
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

	[View(18, 257)]
	[Units("Cross Section", "Properties6")]
	public double Cw
	{
		get
		{
			return m_Cw;
		}
		set
		{
			m_Cw = value;
		}
	}

	/// <summary>
	/// Per passes 0 as its second View argument and a third number after it, unlike the other
	/// double properties; the Per property of the pipe profile uses the same three values.
	/// </summary>
	[View(19, 0, 258)]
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
	/// AstmGrp is the only short and has no Units attribute, matching the reader, which copies it
	/// from offset 148 without a factor.
	/// </summary>
	[View(20, 259, 260)]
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

	[View(21, 304)]
	[Units("Cross Section", "Properties2")]
	public double Ared
	{
		get
		{
			return m_Ared;
		}
		set
		{
			m_Ared = value;
		}
	}

	[View(22, 305)]
	[Units("Cross Section", "Properties3")]
	public double Wx
	{
		get
		{
			return m_Wx;
		}
		set
		{
			m_Wx = value;
		}
	}

	[View(23, 306)]
	[Units("Cross Section", "Properties3")]
	public double Wy
	{
		get
		{
			return m_Wy;
		}
		set
		{
			m_Wy = value;
		}
	}

	[View(24, 307)]
	[Units("Cross Section", "Properties1")]
	public double L0
	{
		get
		{
			return m_L0;
		}
		set
		{
			m_L0 = value;
		}
	}

	/// <summary>
	/// GetAstmGroup and SetAstmGroup use the same field as the AstmGrp property, so a change made
	/// through either path is seen by the other.
	/// </summary>
	public override short GetAstmGroup()
	{
		return m_AstmGrp;
	}

	public override void SetAstmGroup(short g)
	{
		m_AstmGrp = g;
	}
}
