/*
 * Holds one channel profile's section data as private fields behind plain get/set properties, with
 * no validation and no derived values. Any number, including zero or a negative value, is stored
 * exactly as given. Each View attribute gives the display position, from 1 to 25, and a label
 * number. Each Units attribute names the group used to format the value; AstmGrp has no Units
 * attribute. Because the class is [Serializable], its private fields form the serialized state, so
 * renaming or retyping a field changes that form.
 */
using System;

namespace Bradeto;

/// <summary>
/// Channel profile. It has the same property set as the lipped channel, but uses separate Tw and Tf
/// in place of a single thickness, and adds Rbf.
/// </summary>
[Serializable]
internal class BradetoProfileChannel : BradetoProfileStdBase
{
	/// <summary>
	/// The reader stores length values in these fields after multiplying them by its cm factor.
	/// </summary>
	private double m_Height;

	private double m_Bf;

	private double m_Tw;

	private double m_Tf;

	private double m_Radius;

	private double m_Rbf;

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

	/// <summary>
	/// This field is a short, not a double, to match the two-byte slot that the reader copies
	/// without scaling.
	/// </summary>
	private short m_AstmGrp;

	private double m_Ared;

	private double m_Wx;

	private double m_Wy;

	private double m_L0;

	/// <summary>
	/// The first View argument sets the display order: Height is first and L0 is last at 25.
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

	/// <summary>
	/// Tw and Tf use label numbers 206 and 207, whereas BradetoProfileT uses other numbers for its
	/// Tw and Tf.
	/// </summary>
	[View(3, 206)]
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

	[View(4, 207)]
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
	/// Rbf is shown with the label override "r".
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

	/// <summary>
	/// Area and Ared share the Properties2 group, and the reader scales both by cm2.
	/// </summary>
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
	/// Xo is displayed ninth, between Wt and Ix. Eccentricity, also in Properties1, is twelfth.
	/// </summary>
	[View(9, 262)]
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

	[View(12, 263)]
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

	[View(13, 256)]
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

	[View(14, 222)]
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

	[View(15, 223)]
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
	[View(16, 224, "Sf")]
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

	[View(17, 226)]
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

	[View(18, 227)]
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

	[View(19, 257)]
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
	/// Per is shown with 0 as the View label argument, matching the other profiles.
	/// </summary>
	[View(20, 0, 258)]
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
	/// Like Per, AstmGrp takes two numbers after its position. It has no Units attribute because
	/// the value is a short group number, not a scaled quantity.
	/// </summary>
	[View(21, 259, 260)]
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

	[View(22, 304)]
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

	[View(23, 305)]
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

	[View(24, 306)]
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

	[View(25, 307)]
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
	/// Group accessors that the base class relies on.
	/// </summary>
	public override short GetAstmGroup()
	{
		// Returns the same field as the AstmGrp property, so both paths always agree.
		return m_AstmGrp;
	}

	public override void SetAstmGroup(short g)
	{
		// Writes the field directly with no range check, so any short is accepted.
		m_AstmGrp = g;
	}
}
