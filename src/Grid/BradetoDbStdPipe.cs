using System;
using System.Windows.Forms;

namespace Grid;

/// <summary>
/// Reader for pipe profiles. It uses picture 342 and icon 8.
/// </summary>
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
	/// Only the offsets relevant to a pipe are read; every other field of the record is ignored.
	/// </summary>
	protected unsafe override void ConvertToProf(BradetoProfData2* From, BradetoProfileStdBase To)
	{
		BradetoProfilePipe bradetoProfilePipe = (BradetoProfilePipe)To;
		bradetoProfilePipe.Height = Module1.dbi(*(float*)((nint)From + 8)) * BradetoDbStdBase.cm;
		bradetoProfilePipe.Tw = Module1.dbi(*(float*)((nint)From + 24)) * BradetoDbStdBase.cm;
		bradetoProfilePipe.Wt = Module1.dbi(*(float*)From) * BradetoDbStdBase.kNcm;
		bradetoProfilePipe.Area = Module1.dbi(*(float*)((nint)From + 68)) * BradetoDbStdBase.cm2;
		// The moment of inertia comes from offset 72, the slot used for Ix in the other readers.
		bradetoProfilePipe.MomentOfInertia = Module1.dbi(*(float*)((nint)From + 72)) * BradetoDbStdBase.cm4;
		bradetoProfilePipe.TorsionalConstant = Module1.dbi(*(float*)((nint)From + 128)) * BradetoDbStdBase.cm4;
		bradetoProfilePipe.SectionModulus = Module1.dbi(*(float*)((nint)From + 88)) * BradetoDbStdBase.cm3;
		// PlasticModulus comes from offset 104, the slot used for Zx in the other readers.
		bradetoProfilePipe.PlasticModulus = Module1.dbi(*(float*)((nint)From + 104)) * BradetoDbStdBase.cm3;
		bradetoProfilePipe.Per = Module1.dbi(*(float*)((nint)From + 4)) * BradetoDbStdBase.cm;
		bradetoProfilePipe.AstmGrp = *(short*)((nint)From + 148);
	}

	protected override int GetImgListIcon()
	{
		return 8;
	}
}
