/*
 * Holds the four values of one rope section as plain fields behind unchecked properties.
 * ElasticModulus is grouped under Material properties, while the other three are grouped under
 * Cross Section.
 */
using System;

namespace Bradeto;

[Serializable]
internal class BradetoProfileRope : BradetoProfileStdBase
{
	private double m_Height;

	private double m_Area;

	private double m_Wt;

	private double m_ElasticModulus;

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

	[View(2, 217)]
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

	[View(3, 200)]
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

	[View(4, 285)]
	[Units("Material properties", "StressLimit")]
	public double ElasticModulus
	{
		get
		{
			return m_ElasticModulus;
		}
		set
		{
			m_ElasticModulus = value;
		}
	}

	/// <summary>
	/// Rope keeps no group field: GetAstmGroup always returns 0, and SetAstmGroup discards its
	/// argument, so a group set on a rope is lost.
	/// </summary>
	public override short GetAstmGroup()
	{
		return 0;
	}

	public override void SetAstmGroup(short g)
	{
	}
}
