/*
 * Reads and writes rope profiles. The overrides hand the base class BradetoProfileRope instances
 * and a sortable list of them, and the conversions move four float slots between a
 * BradetoProfData2 record and the profile. Each float is multiplied by its BradetoDbStdBase unit
 * factor when read and divided by it when written.
 */
using System;
using System.Windows.Forms;

namespace Bradeto;

/// <summary>
/// Rope reader. It derives from BradetoDbStdBaseRope instead of BradetoDbStdBaseNoRope, and uses picture
/// 348 and icon 16.
/// </summary>
internal class BradetoDbStdRope : BradetoDbStdBaseRope
{
	public BradetoDbStdRope()
	{
		Notes.eProfType = BradetoProfEnum.Rope;
	}

	protected override BradetoProfileStdBase CreateNewProf()
	{
		return new BradetoProfileRope();
	}

	protected override void CreateNewProfContainer()
	{
		m_Profs = new SortableBindingList<BradetoProfileRope>(bAllowEdit.Ref);
	}

	protected override Type GetProfType()
	{
		return typeof(BradetoProfileRope);
	}

	protected override int GetPicIdb()
	{
		return 348;
	}

	/// <summary>
	/// Offset 144 feeds ElasticModulus through the kN_cm2 factor, a slot that neither the pipe
	/// reader nor the C-like reader uses. Offset 148 is neither read nor written, which matches
	/// BradetoProfileRope keeping no group value.
	/// </summary>
	protected unsafe override void ConvertToProf(BradetoProfData2* From, BradetoProfileStdBase To)
	{
		BradetoProfileRope bradetoProfileRope = (BradetoProfileRope)To;
		bradetoProfileRope.Height = Module1.FloatToDouble(*(float*)((nint)From + 8)) * BradetoDbStdBase.cm;
		bradetoProfileRope.Wt = Module1.FloatToDouble(*(float*)From) * BradetoDbStdBase.kNcm;
		bradetoProfileRope.Area = Module1.FloatToDouble(*(float*)((nint)From + 68)) * BradetoDbStdBase.cm2;
		bradetoProfileRope.ElasticModulus = Module1.FloatToDouble(*(float*)((nint)From + 144)) * BradetoDbStdBase.kN_cm2;
	}
	/// <summary>
	/// Inverse of ConvertToProf: the same slots and factors.
	/// </summary>
	protected unsafe override void ConvertFromProf(BradetoProfileStdBase From, BradetoProfData2* To)
	{
		BradetoProfileRope bradetoProfileRope = (BradetoProfileRope)From;
		*(float*)((nint)To + 8) = (float)(bradetoProfileRope.Height / BradetoDbStdBase.cm);
		*(float*)To = (float)(bradetoProfileRope.Wt / BradetoDbStdBase.kNcm);
		*(float*)((nint)To + 68) = (float)(bradetoProfileRope.Area / BradetoDbStdBase.cm2);
		*(float*)((nint)To + 144) = (float)(bradetoProfileRope.ElasticModulus / BradetoDbStdBase.kN_cm2);
	}

	protected override int GetImgListIcon()
	{
		return 16;
	}
}
