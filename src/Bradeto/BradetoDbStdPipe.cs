/*
 * Reads and writes pipe profiles for the catalogue. The overrides hand the base class
 * BradetoProfilePipe instances and a sortable list of them. The two conversion methods move nine
 * float slots and one short between a BradetoProfData2 record and the profile. Reading multiplies
 * each float by its BradetoDbStdBase unit factor and writing divides by the same factor, so a
 * value survives a read and write apart from float rounding.
 */
using System;
using System.Windows.Forms;

namespace Bradeto;

internal class BradetoDbStdPipe : BradetoDbStdBaseNoRope
{
	public BradetoDbStdPipe()
	{
		Notes.eProfType = BradetoProfEnum.Pipe;
	}

	protected override BradetoProfileStdBase CreateNewProf()
	{
		return new BradetoProfilePipe();
	}

	/// <summary>
	/// The list is typed to BradetoProfilePipe, the same type that CreateNewProf makes and
	/// GetProfType reports; the casts in both conversion methods depend on these three agreeing.
	/// </summary>
	protected override void CreateNewProfContainer()
	{
		m_Profs = new SortableBindingList<BradetoProfilePipe>(bAllowEdit.Ref);
	}

	protected override Type GetProfType()
	{
		return typeof(BradetoProfilePipe);
	}

	protected override int GetPicIdb()
	{
		return 342;
	}

	/// <summary>
	/// Offsets follow the record layout shared with the C-like reader: offset 24 feeds Tw here and
	/// Thickness there, 72 feeds MomentOfInertia where that reader puts Ix, and 104 feeds
	/// PlasticModulus where it puts Zx. A stored 2.5 at offset 24 becomes Tw = 2.5 * cm.
	/// </summary>
	protected unsafe override void ConvertToProf(BradetoProfData2* From, BradetoProfileStdBase To)
	{
		BradetoProfilePipe bradetoProfilePipe = (BradetoProfilePipe)To;
		bradetoProfilePipe.Height = Module1.FloatToDouble(*(float*)((nint)From + 8)) * BradetoDbStdBase.cm;
		bradetoProfilePipe.Tw = Module1.FloatToDouble(*(float*)((nint)From + 24)) * BradetoDbStdBase.cm;
		bradetoProfilePipe.Wt = Module1.FloatToDouble(*(float*)From) * BradetoDbStdBase.kNcm;
		bradetoProfilePipe.Area = Module1.FloatToDouble(*(float*)((nint)From + 68)) * BradetoDbStdBase.cm2;
		bradetoProfilePipe.MomentOfInertia = Module1.FloatToDouble(*(float*)((nint)From + 72)) * BradetoDbStdBase.cm4;
		bradetoProfilePipe.TorsionalConstant = Module1.FloatToDouble(*(float*)((nint)From + 128)) * BradetoDbStdBase.cm4;
		bradetoProfilePipe.SectionModulus = Module1.FloatToDouble(*(float*)((nint)From + 88)) * BradetoDbStdBase.cm3;
		bradetoProfilePipe.PlasticModulus = Module1.FloatToDouble(*(float*)((nint)From + 104)) * BradetoDbStdBase.cm3;
		bradetoProfilePipe.Per = Module1.FloatToDouble(*(float*)((nint)From + 4)) * BradetoDbStdBase.cm;
		// Offset 148 is the only slot read as a short, so GetAstmGroup later returns exactly the
		// stored number.
		bradetoProfilePipe.AstmGrp = *(short*)((nint)From + 148);
	}
	/// <summary>
	/// Inverse of ConvertToProf: the same slots and factors.
	/// </summary>
	protected unsafe override void ConvertFromProf(BradetoProfileStdBase From, BradetoProfData2* To)
	{
		BradetoProfilePipe bradetoProfilePipe = (BradetoProfilePipe)From;
		*(float*)((nint)To + 8) = (float)(bradetoProfilePipe.Height / BradetoDbStdBase.cm);
		*(float*)((nint)To + 24) = (float)(bradetoProfilePipe.Tw / BradetoDbStdBase.cm);
		*(float*)To = (float)(bradetoProfilePipe.Wt / BradetoDbStdBase.kNcm);
		*(float*)((nint)To + 68) = (float)(bradetoProfilePipe.Area / BradetoDbStdBase.cm2);
		*(float*)((nint)To + 72) = (float)(bradetoProfilePipe.MomentOfInertia / BradetoDbStdBase.cm4);
		*(float*)((nint)To + 128) = (float)(bradetoProfilePipe.TorsionalConstant / BradetoDbStdBase.cm4);
		*(float*)((nint)To + 88) = (float)(bradetoProfilePipe.SectionModulus / BradetoDbStdBase.cm3);
		*(float*)((nint)To + 104) = (float)(bradetoProfilePipe.PlasticModulus / BradetoDbStdBase.cm3);
		*(float*)((nint)To + 4) = (float)(bradetoProfilePipe.Per / BradetoDbStdBase.cm);
		*(short*)((nint)To + 148) = bradetoProfilePipe.AstmGrp;
	}

	protected override int GetImgListIcon()
	{
		return 8;
	}
}
