/*
 * Holds the ten values of one pipe section, and each property passes straight through to its
 * private field with no validation. The pipe reader fills all ten from a catalogue record and
 * writes them back. Each Units group here matches the unit factor the reader applies to that
 * value, and AstmGrp is copied as a raw short.
 */
using System;

namespace Bradeto;

[Serializable]
internal class BradetoProfilePipe : BradetoProfileStdBase
{
	private double m_Height;

	private double m_Tw;

	private double m_Area;

	private double m_Wt;

	private double m_MomentOfInertia;

	private double m_TorsionalConstant;

	private double m_SectionModulus;

	private double m_PlasticModulus;

	private double m_Per;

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

	[View(2, 206)]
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

	[View(3, 217)]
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

	[View(4, 200)]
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
	/// Pipe keeps a single MomentOfInertia where the C-like profile keeps both Ix and Iy, and the
	/// reader stores it in the same record slot as Ix.
	/// </summary>
	[View(5, 275)]
	[Units("Cross Section", "Properties4")]
	public double MomentOfInertia
	{
		get
		{
			return m_MomentOfInertia;
		}
		set
		{
			m_MomentOfInertia = value;
		}
	}

	[View(6, 256)]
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

	[View(7, 276)]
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

	[View(8, 277)]
	[Units("Cross Section", "Properties3")]
	public double PlasticModulus
	{
		get
		{
			return m_PlasticModulus;
		}
		set
		{
			m_PlasticModulus = value;
		}
	}

	[View(9, 0, 258)]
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

	[View(10, 259, 260)]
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

	/// <summary>
	/// These overrides use m_AstmGrp, the same field that the AstmGrp property reads and writes.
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
