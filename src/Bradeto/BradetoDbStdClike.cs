using System;
using System.Windows.Forms;

namespace Bradeto;

/// <summary>
/// Reader that fills BradetoProfileClike objects from catalogue records. Picture 345 and icon 12 select
/// this type's artwork.
/// </summary>
internal class BradetoDbStdClike : BradetoDbStdBaseNoRope
{
	public BradetoDbStdClike()
	{
		Notes.eProfType = BradetoProfEnum.Clike;
	}

	protected override BradetoProfileStdBase CreateNewProf()
	{
		return new BradetoProfileClike();
	}

	protected override void CreateNewProfContainer()
	{
		// The list's element type must match the type returned by CreateNewProf and GetProfType,
		// or items cannot be added or bound.
		m_Profs = new SortableBindingList<BradetoProfileClike>(bAllowEdit.Ref);
	}

	protected override Type GetProfType()
	{
		return typeof(BradetoProfileClike);
	}

	protected override int GetPicIdb()
	{
		return 345;
	}

	/// <summary>
	/// Each value is read as a float at a fixed byte offset in the record, passed through
	/// Module1.FloatToDouble, and then multiplied by the base-class factor for its stored unit. Lengths use
	/// cm, areas cm2, inertias cm4, moduli cm3 and warping cm6. If one of these offsets changes,
	/// the matching offset in every other reader has to change too, because the same record layout
	/// is shared.
	/// </summary>
	protected unsafe override void ConvertToProf(BradetoProfData2* From, BradetoProfileStdBase To)
	{
		// The cast throws an exception if To is not a BradetoProfileClike, so the base class must pass
		// the instance made by CreateNewProf.
		BradetoProfileClike bradetoProfileClike = (BradetoProfileClike)To;
		bradetoProfileClike.Height = Module1.FloatToDouble(*(float*)((nint)From + 8)) * BradetoDbStdBase.cm;
		bradetoProfileClike.Bf = Module1.FloatToDouble(*(float*)((nint)From + 12)) * BradetoDbStdBase.cm;
		bradetoProfileClike.Thickness = Module1.FloatToDouble(*(float*)((nint)From + 24)) * BradetoDbStdBase.cm;
		bradetoProfileClike.Radius = Module1.FloatToDouble(*(float*)((nint)From + 44)) * BradetoDbStdBase.cm;
		bradetoProfileClike.Depth = Module1.FloatToDouble(*(float*)((nint)From + 112)) * BradetoDbStdBase.cm;
		// Weight sits at offset 0 and uses the kNcm factor, not a length factor.
		bradetoProfileClike.Wt = Module1.FloatToDouble(*(float*)From) * BradetoDbStdBase.kNcm;
		bradetoProfileClike.Area = Module1.FloatToDouble(*(float*)((nint)From + 68)) * BradetoDbStdBase.cm2;
		bradetoProfileClike.Ix = Module1.FloatToDouble(*(float*)((nint)From + 72)) * BradetoDbStdBase.cm4;
		bradetoProfileClike.Iy = Module1.FloatToDouble(*(float*)((nint)From + 76)) * BradetoDbStdBase.cm4;
		bradetoProfileClike.TorsionalConstant = Module1.FloatToDouble(*(float*)((nint)From + 128)) * BradetoDbStdBase.cm4;
		bradetoProfileClike.SectionModulus = Module1.FloatToDouble(*(float*)((nint)From + 88)) * BradetoDbStdBase.cm3;
		bradetoProfileClike.Sy = Module1.FloatToDouble(*(float*)((nint)From + 92)) * BradetoDbStdBase.cm3;
		bradetoProfileClike.Svp = Module1.FloatToDouble(*(float*)((nint)From + 96)) * BradetoDbStdBase.cm3;
		bradetoProfileClike.Zx = Module1.FloatToDouble(*(float*)((nint)From + 104)) * BradetoDbStdBase.cm3;
		bradetoProfileClike.Zy = Module1.FloatToDouble(*(float*)((nint)From + 108)) * BradetoDbStdBase.cm3;
		bradetoProfileClike.Cw = Module1.FloatToDouble(*(float*)((nint)From + 140)) * BradetoDbStdBase.cm6;
		bradetoProfileClike.Per = Module1.FloatToDouble(*(float*)((nint)From + 4)) * BradetoDbStdBase.cm;
		bradetoProfileClike.Xo = Module1.FloatToDouble(*(float*)((nint)From + 80)) * BradetoDbStdBase.cm;
		bradetoProfileClike.Eccentricity = Module1.FloatToDouble(*(float*)((nint)From + 120)) * BradetoDbStdBase.cm;
		// AstmGrp is stored as a 16-bit short at offset 148, so it is read without FloatToDouble and without
		// scaling.
		bradetoProfileClike.AstmGrp = *(short*)((nint)From + 148);
		bradetoProfileClike.Ared = Module1.FloatToDouble(*(float*)((nint)From + 152)) * BradetoDbStdBase.cm2;
		bradetoProfileClike.Wx = Module1.FloatToDouble(*(float*)((nint)From + 156)) * BradetoDbStdBase.cm3;
		bradetoProfileClike.Wy = Module1.FloatToDouble(*(float*)((nint)From + 160)) * BradetoDbStdBase.cm3;
		bradetoProfileClike.L0 = Module1.FloatToDouble(*(float*)((nint)From + 164)) * BradetoDbStdBase.cm;
	}
	/// <summary>
	/// Inverse of ConvertToProf: the same slots and factors.
	/// </summary>
	protected unsafe override void ConvertFromProf(BradetoProfileStdBase From, BradetoProfData2* To)
	{
		BradetoProfileClike bradetoProfileClike = (BradetoProfileClike)From;
		*(float*)((nint)To + 8) = (float)(bradetoProfileClike.Height / BradetoDbStdBase.cm);
		*(float*)((nint)To + 12) = (float)(bradetoProfileClike.Bf / BradetoDbStdBase.cm);
		*(float*)((nint)To + 24) = (float)(bradetoProfileClike.Thickness / BradetoDbStdBase.cm);
		*(float*)((nint)To + 44) = (float)(bradetoProfileClike.Radius / BradetoDbStdBase.cm);
		*(float*)((nint)To + 112) = (float)(bradetoProfileClike.Depth / BradetoDbStdBase.cm);
		*(float*)To = (float)(bradetoProfileClike.Wt / BradetoDbStdBase.kNcm);
		*(float*)((nint)To + 68) = (float)(bradetoProfileClike.Area / BradetoDbStdBase.cm2);
		*(float*)((nint)To + 72) = (float)(bradetoProfileClike.Ix / BradetoDbStdBase.cm4);
		*(float*)((nint)To + 76) = (float)(bradetoProfileClike.Iy / BradetoDbStdBase.cm4);
		*(float*)((nint)To + 128) = (float)(bradetoProfileClike.TorsionalConstant / BradetoDbStdBase.cm4);
		*(float*)((nint)To + 88) = (float)(bradetoProfileClike.SectionModulus / BradetoDbStdBase.cm3);
		*(float*)((nint)To + 92) = (float)(bradetoProfileClike.Sy / BradetoDbStdBase.cm3);
		*(float*)((nint)To + 96) = (float)(bradetoProfileClike.Svp / BradetoDbStdBase.cm3);
		*(float*)((nint)To + 104) = (float)(bradetoProfileClike.Zx / BradetoDbStdBase.cm3);
		*(float*)((nint)To + 108) = (float)(bradetoProfileClike.Zy / BradetoDbStdBase.cm3);
		*(float*)((nint)To + 140) = (float)(bradetoProfileClike.Cw / BradetoDbStdBase.cm6);
		*(float*)((nint)To + 4) = (float)(bradetoProfileClike.Per / BradetoDbStdBase.cm);
		*(float*)((nint)To + 80) = (float)(bradetoProfileClike.Xo / BradetoDbStdBase.cm);
		*(float*)((nint)To + 120) = (float)(bradetoProfileClike.Eccentricity / BradetoDbStdBase.cm);
		*(short*)((nint)To + 148) = bradetoProfileClike.AstmGrp;
		*(float*)((nint)To + 152) = (float)(bradetoProfileClike.Ared / BradetoDbStdBase.cm2);
		*(float*)((nint)To + 156) = (float)(bradetoProfileClike.Wx / BradetoDbStdBase.cm3);
		*(float*)((nint)To + 160) = (float)(bradetoProfileClike.Wy / BradetoDbStdBase.cm3);
		*(float*)((nint)To + 164) = (float)(bradetoProfileClike.L0 / BradetoDbStdBase.cm);
	}

	protected override int GetImgListIcon()
	{
		return 12;
	}
}
