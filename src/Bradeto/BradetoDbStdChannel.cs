/*
 * Maps channel-section catalogue records to BradetoProfileChannel objects and back. The
 * constructor tags Notes with the Channel profile type. CreateNewProf, CreateNewProfContainer and
 * GetProfType all name the same concrete class, so created profiles, the bound list and type
 * lookups agree. GetPicIdb and GetImgListIcon return fixed artwork numbers. ConvertToProf reads
 * four-byte floats at fixed byte offsets from a raw record pointer, widens each through
 * Module1.FloatToDouble and multiplies it by a unit factor from BradetoDbStdBase. ConvertFromProf
 * divides by the same factor, narrows to float and writes back to the same offsets.
 */
using System;
using System.Windows.Forms;

namespace Bradeto;

/// <summary>
/// Reader for channel profiles. It uses picture 337 and icon 4.
/// </summary>
internal class BradetoDbStdChannel : BradetoDbStdBaseNoRope
{
	/// <summary>
	/// The channel kind is recorded on Notes when the reader is constructed.
	/// </summary>
	public BradetoDbStdChannel()
	{
		Notes.eProfType = BradetoProfEnum.Channel;
	}

	/// <summary>
	/// Returns a fresh channel profile. ConvertToProf and ConvertFromProf cast their profile
	/// argument to this type, so this factory and those casts must stay in step.
	/// </summary>
	protected override BradetoProfileStdBase CreateNewProf()
	{
		return new BradetoProfileChannel();
	}

	/// <summary>
	/// The element type must be BradetoProfileChannel to match CreateNewProf and GetProfType.
	/// bAllowEdit.Ref is passed unchanged to the list constructor.
	/// </summary>
	protected override void CreateNewProfContainer()
	{
		m_Profs = new SortableBindingList<BradetoProfileChannel>(bAllowEdit.Ref);
	}

	protected override Type GetProfType()
	{
		return typeof(BradetoProfileChannel);
	}

	/// <summary>
	/// Fixed picture number for channel artwork. Changing it changes the image shown for this
	/// profile type.
	/// </summary>
	protected override int GetPicIdb()
	{
		return 337;
	}

	/// <summary>
	/// The offsets match the lipped-channel reader except for the added Tf at offset 28 and Rbf at
	/// offset 48. Each float is passed through FloatToDouble and then scaled to base units.
	/// </summary>
	protected unsafe override void ConvertToProf(BradetoProfData2* From, BradetoProfileStdBase To)
	{
		// The cast throws InvalidCastException if To is any other profile type.
		BradetoProfileChannel bradetoProfileChannel = (BradetoProfileChannel)To;
		// Each float takes four bytes from its offset, so Height at 8 covers bytes 8 to 11 and Bf
		// at 12 covers 12 to 15. For example, a stored 20.0 becomes 20.0 times cm in base units.
		bradetoProfileChannel.Height = Module1.FloatToDouble(*(float*)((nint)From + 8)) * BradetoDbStdBase.cm;
		bradetoProfileChannel.Bf = Module1.FloatToDouble(*(float*)((nint)From + 12)) * BradetoDbStdBase.cm;
		bradetoProfileChannel.Tw = Module1.FloatToDouble(*(float*)((nint)From + 24)) * BradetoDbStdBase.cm;
		bradetoProfileChannel.Tf = Module1.FloatToDouble(*(float*)((nint)From + 28)) * BradetoDbStdBase.cm;
		bradetoProfileChannel.Radius = Module1.FloatToDouble(*(float*)((nint)From + 44)) * BradetoDbStdBase.cm;
		bradetoProfileChannel.Rbf = Module1.FloatToDouble(*(float*)((nint)From + 48)) * BradetoDbStdBase.cm;
		// Weight is at offset 0, so the pointer is read with no added offset, and it is scaled by
		// kNcm rather than by a length factor.
		bradetoProfileChannel.Wt = Module1.FloatToDouble(*(float*)From) * BradetoDbStdBase.kNcm;
		bradetoProfileChannel.Area = Module1.FloatToDouble(*(float*)((nint)From + 68)) * BradetoDbStdBase.cm2;
		bradetoProfileChannel.Ix = Module1.FloatToDouble(*(float*)((nint)From + 72)) * BradetoDbStdBase.cm4;
		bradetoProfileChannel.Iy = Module1.FloatToDouble(*(float*)((nint)From + 76)) * BradetoDbStdBase.cm4;
		// TorsionalConstant sits at 128, well past Iy at 76, so the assignments are not in offset
		// order. Check each offset against its own slot, not against the line above it.
		bradetoProfileChannel.TorsionalConstant = Module1.FloatToDouble(*(float*)((nint)From + 128)) * BradetoDbStdBase.cm4;
		bradetoProfileChannel.SectionModulus = Module1.FloatToDouble(*(float*)((nint)From + 88)) * BradetoDbStdBase.cm3;
		bradetoProfileChannel.Sy = Module1.FloatToDouble(*(float*)((nint)From + 92)) * BradetoDbStdBase.cm3;
		bradetoProfileChannel.Svp = Module1.FloatToDouble(*(float*)((nint)From + 96)) * BradetoDbStdBase.cm3;
		bradetoProfileChannel.Zx = Module1.FloatToDouble(*(float*)((nint)From + 104)) * BradetoDbStdBase.cm3;
		bradetoProfileChannel.Zy = Module1.FloatToDouble(*(float*)((nint)From + 108)) * BradetoDbStdBase.cm3;
		// The warping constant is the only value scaled by the sixth-power factor cm6.
		bradetoProfileChannel.Cw = Module1.FloatToDouble(*(float*)((nint)From + 140)) * BradetoDbStdBase.cm6;
		bradetoProfileChannel.Per = Module1.FloatToDouble(*(float*)((nint)From + 4)) * BradetoDbStdBase.cm;
		bradetoProfileChannel.Xo = Module1.FloatToDouble(*(float*)((nint)From + 80)) * BradetoDbStdBase.cm;
		bradetoProfileChannel.Eccentricity = Module1.FloatToDouble(*(float*)((nint)From + 120)) * BradetoDbStdBase.cm;
		// The group is a raw short at offset 148 and is not scaled.
		bradetoProfileChannel.AstmGrp = *(short*)((nint)From + 148);
		// Ared starts at 152, after the two-byte group that fills 148 to 149, so bytes 150 to 151
		// are not read.
		bradetoProfileChannel.Ared = Module1.FloatToDouble(*(float*)((nint)From + 152)) * BradetoDbStdBase.cm2;
		bradetoProfileChannel.Wx = Module1.FloatToDouble(*(float*)((nint)From + 156)) * BradetoDbStdBase.cm3;
		bradetoProfileChannel.Wy = Module1.FloatToDouble(*(float*)((nint)From + 160)) * BradetoDbStdBase.cm3;
		// L0 at 164 is the highest offset read, so the record must hold at least 168 bytes.
		bradetoProfileChannel.L0 = Module1.FloatToDouble(*(float*)((nint)From + 164)) * BradetoDbStdBase.cm;
	}
	/// <summary>
	/// Inverse of ConvertToProf: the same slots and factors.
	/// </summary>
	protected unsafe override void ConvertFromProf(BradetoProfileStdBase From, BradetoProfData2* To)
	{
		// Each value is divided by its factor and then cast to float. Any precision beyond what a
		// float holds is lost on the round trip.
		BradetoProfileChannel bradetoProfileChannel = (BradetoProfileChannel)From;
		*(float*)((nint)To + 8) = (float)(bradetoProfileChannel.Height / BradetoDbStdBase.cm);
		*(float*)((nint)To + 12) = (float)(bradetoProfileChannel.Bf / BradetoDbStdBase.cm);
		*(float*)((nint)To + 24) = (float)(bradetoProfileChannel.Tw / BradetoDbStdBase.cm);
		*(float*)((nint)To + 28) = (float)(bradetoProfileChannel.Tf / BradetoDbStdBase.cm);
		*(float*)((nint)To + 44) = (float)(bradetoProfileChannel.Radius / BradetoDbStdBase.cm);
		*(float*)((nint)To + 48) = (float)(bradetoProfileChannel.Rbf / BradetoDbStdBase.cm);
		*(float*)To = (float)(bradetoProfileChannel.Wt / BradetoDbStdBase.kNcm);
		*(float*)((nint)To + 68) = (float)(bradetoProfileChannel.Area / BradetoDbStdBase.cm2);
		*(float*)((nint)To + 72) = (float)(bradetoProfileChannel.Ix / BradetoDbStdBase.cm4);
		*(float*)((nint)To + 76) = (float)(bradetoProfileChannel.Iy / BradetoDbStdBase.cm4);
		*(float*)((nint)To + 128) = (float)(bradetoProfileChannel.TorsionalConstant / BradetoDbStdBase.cm4);
		*(float*)((nint)To + 88) = (float)(bradetoProfileChannel.SectionModulus / BradetoDbStdBase.cm3);
		*(float*)((nint)To + 92) = (float)(bradetoProfileChannel.Sy / BradetoDbStdBase.cm3);
		*(float*)((nint)To + 96) = (float)(bradetoProfileChannel.Svp / BradetoDbStdBase.cm3);
		*(float*)((nint)To + 104) = (float)(bradetoProfileChannel.Zx / BradetoDbStdBase.cm3);
		*(float*)((nint)To + 108) = (float)(bradetoProfileChannel.Zy / BradetoDbStdBase.cm3);
		*(float*)((nint)To + 140) = (float)(bradetoProfileChannel.Cw / BradetoDbStdBase.cm6);
		*(float*)((nint)To + 4) = (float)(bradetoProfileChannel.Per / BradetoDbStdBase.cm);
		*(float*)((nint)To + 80) = (float)(bradetoProfileChannel.Xo / BradetoDbStdBase.cm);
		*(float*)((nint)To + 120) = (float)(bradetoProfileChannel.Eccentricity / BradetoDbStdBase.cm);
		*(short*)((nint)To + 148) = bradetoProfileChannel.AstmGrp;
		*(float*)((nint)To + 152) = (float)(bradetoProfileChannel.Ared / BradetoDbStdBase.cm2);
		*(float*)((nint)To + 156) = (float)(bradetoProfileChannel.Wx / BradetoDbStdBase.cm3);
		*(float*)((nint)To + 160) = (float)(bradetoProfileChannel.Wy / BradetoDbStdBase.cm3);
		*(float*)((nint)To + 164) = (float)(bradetoProfileChannel.L0 / BradetoDbStdBase.cm);
	}

	/// <summary>
	/// Fixed image-list index for the channel icon.
	/// </summary>
	protected override int GetImgListIcon()
	{
		return 4;
	}
}
