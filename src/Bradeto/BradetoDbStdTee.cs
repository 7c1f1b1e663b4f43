/*
 * Maps tee sections between the catalogue's profile objects and the raw standard-file record.
 * LoadStdFile gets a fresh BradetoProfileT from CreateNewProf and fills it through ConvertToProf.
 * SaveToFile hands each listed section to ConvertFromProf. Each value sits in a float slot at a
 * fixed byte offset, is multiplied by a unit factor when read and is divided by the same factor
 * when written.
 */
using System;
using System.Windows.Forms;

namespace Bradeto;

/// <summary>
/// Reader for tee profiles. It uses picture 341 and icon 11.
/// </summary>
internal class BradetoDbStdTee : BradetoDbStdBaseNoRope
{
	public BradetoDbStdTee()
	{
		// SaveToFile stores this value as the file's kind code, and LoadStdFile later passes that
		// code to CreateNew.
		Notes.eProfType = BradetoProfEnum.Tee;
	}

	protected override BradetoProfileStdBase CreateNewProf()
	{
		return new BradetoProfileT();
	}

	protected override void CreateNewProfContainer()
	{
		// The list is typed to BradetoProfileT, the type CreateNewProf makes and GetProfType
		// reports; both converters cast to it, so a section of another type would throw
		// InvalidCastException there.
		m_Profs = new SortableBindingList<BradetoProfileT>(bAllowEdit.Ref);
	}

	protected override Type GetProfType()
	{
		return typeof(BradetoProfileT);
	}

	protected override int GetPicIdb()
	{
		return 341;
	}

	/// <summary>
	/// The assignment order here does not matter, because each property is set independently.
	/// </summary>
	protected unsafe override void ConvertToProf(BradetoProfData2* From, BradetoProfileStdBase To)
	{
		// LoadStdFile passes the object CreateNewProf just made, which here is always a
		// BradetoProfileT, so this cast holds on the load path.
		BradetoProfileT bradetoProfileT = (BradetoProfileT)To;
		// Example: a record float of 20 at offset 8 becomes Height = 20 * cm; ConvertFromProf
		// divides by cm and writes 20 back to the same slot.
		bradetoProfileT.Height = Module1.FloatToDouble(*(float*)((nint)From + 8)) * BradetoDbStdBase.cm;
		bradetoProfileT.Tw = Module1.FloatToDouble(*(float*)((nint)From + 24)) * BradetoDbStdBase.cm;
		bradetoProfileT.Bf = Module1.FloatToDouble(*(float*)((nint)From + 12)) * BradetoDbStdBase.cm;
		bradetoProfileT.Tf = Module1.FloatToDouble(*(float*)((nint)From + 28)) * BradetoDbStdBase.cm;
		bradetoProfileT.Radius = Module1.FloatToDouble(*(float*)((nint)From + 44)) * BradetoDbStdBase.cm;
		bradetoProfileT.Rbf = Module1.FloatToDouble(*(float*)((nint)From + 48)) * BradetoDbStdBase.cm;
		// The weight is at offset 0 and is scaled by kNcm rather than a length factor; the
		// perimeter at offset 4 is read last.
		bradetoProfileT.Wt = Module1.FloatToDouble(*(float*)From) * BradetoDbStdBase.kNcm;
		bradetoProfileT.Area = Module1.FloatToDouble(*(float*)((nint)From + 68)) * BradetoDbStdBase.cm2;
		// Yo is read from offset 56, an offset no other reader here uses.
		bradetoProfileT.Yo = Module1.FloatToDouble(*(float*)((nint)From + 56)) * BradetoDbStdBase.cm;
		bradetoProfileT.Ix = Module1.FloatToDouble(*(float*)((nint)From + 72)) * BradetoDbStdBase.cm4;
		bradetoProfileT.Iy = Module1.FloatToDouble(*(float*)((nint)From + 76)) * BradetoDbStdBase.cm4;
		bradetoProfileT.TorsionalConstant = Module1.FloatToDouble(*(float*)((nint)From + 128)) * BradetoDbStdBase.cm4;
		bradetoProfileT.SectionModulus = Module1.FloatToDouble(*(float*)((nint)From + 88)) * BradetoDbStdBase.cm3;
		bradetoProfileT.Sy = Module1.FloatToDouble(*(float*)((nint)From + 92)) * BradetoDbStdBase.cm3;
		bradetoProfileT.Svp = Module1.FloatToDouble(*(float*)((nint)From + 96)) * BradetoDbStdBase.cm3;
		bradetoProfileT.Zx = Module1.FloatToDouble(*(float*)((nint)From + 104)) * BradetoDbStdBase.cm3;
		bradetoProfileT.Zy = Module1.FloatToDouble(*(float*)((nint)From + 108)) * BradetoDbStdBase.cm3;
		bradetoProfileT.Per = Module1.FloatToDouble(*(float*)((nint)From + 4)) * BradetoDbStdBase.cm;
		// The group is a short at offset 148, copied as it is with no unit factor and no float
		// conversion.
		bradetoProfileT.AstmGrp = *(short*)((nint)From + 148);
	}
	/// <summary>
	/// Inverse of ConvertToProf: the same slots and factors.
	/// </summary>
	protected unsafe override void ConvertFromProf(BradetoProfileStdBase From, BradetoProfData2* To)
	{
		// Each double is cast to float when written, so saving and then reloading can change a
		// value in its last digits.
		BradetoProfileT bradetoProfileT = (BradetoProfileT)From;
		*(float*)((nint)To + 8) = (float)(bradetoProfileT.Height / BradetoDbStdBase.cm);
		*(float*)((nint)To + 24) = (float)(bradetoProfileT.Tw / BradetoDbStdBase.cm);
		*(float*)((nint)To + 12) = (float)(bradetoProfileT.Bf / BradetoDbStdBase.cm);
		*(float*)((nint)To + 28) = (float)(bradetoProfileT.Tf / BradetoDbStdBase.cm);
		*(float*)((nint)To + 44) = (float)(bradetoProfileT.Radius / BradetoDbStdBase.cm);
		*(float*)((nint)To + 48) = (float)(bradetoProfileT.Rbf / BradetoDbStdBase.cm);
		*(float*)To = (float)(bradetoProfileT.Wt / BradetoDbStdBase.kNcm);
		*(float*)((nint)To + 68) = (float)(bradetoProfileT.Area / BradetoDbStdBase.cm2);
		*(float*)((nint)To + 56) = (float)(bradetoProfileT.Yo / BradetoDbStdBase.cm);
		*(float*)((nint)To + 72) = (float)(bradetoProfileT.Ix / BradetoDbStdBase.cm4);
		*(float*)((nint)To + 76) = (float)(bradetoProfileT.Iy / BradetoDbStdBase.cm4);
		*(float*)((nint)To + 128) = (float)(bradetoProfileT.TorsionalConstant / BradetoDbStdBase.cm4);
		*(float*)((nint)To + 88) = (float)(bradetoProfileT.SectionModulus / BradetoDbStdBase.cm3);
		*(float*)((nint)To + 92) = (float)(bradetoProfileT.Sy / BradetoDbStdBase.cm3);
		*(float*)((nint)To + 96) = (float)(bradetoProfileT.Svp / BradetoDbStdBase.cm3);
		*(float*)((nint)To + 104) = (float)(bradetoProfileT.Zx / BradetoDbStdBase.cm3);
		*(float*)((nint)To + 108) = (float)(bradetoProfileT.Zy / BradetoDbStdBase.cm3);
		*(float*)((nint)To + 4) = (float)(bradetoProfileT.Per / BradetoDbStdBase.cm);
		*(short*)((nint)To + 148) = bradetoProfileT.AstmGrp;
	}

	protected override int GetImgListIcon()
	{
		return 11;
	}
}
