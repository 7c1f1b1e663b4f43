/*
 * Maps rectangular-tube rows between a raw record, read as floats at fixed slots plus a short at
 * byte offset 148, and BradetoProfileTubeRc objects whose fields hold working units. The base
 * class drives the overrides here: CreateNewProfContainer and CreateNewProf build the list and its
 * items, ConvertToProf fills an item by multiplying each float by a unit factor, and
 * ConvertFromProf writes it back by dividing by the same factor. The constructor only tags the
 * shared Notes with the TubeRc profile type.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualC;
using Microsoft.VisualC.StlClr;
using Microsoft.VisualC.StlClr.Generic;

namespace Bradeto
{
		// CLASS BradetoDbStdTubeRc
	internal class BradetoDbStdTubeRc : BradetoDbStdBaseNoRope
	{
		public BradetoDbStdTubeRc()
		{
			try
			{
				// If tagging the type throws, the object is disposed before the bare throw
				// rethrows the original exception with its stack trace intact.
				Notes.eProfType = BradetoProfEnum.TubeRc;
			}
			catch
			{
				Dispose(true);
				throw;
			}
		}

		protected override BradetoProfileStdBase CreateNewProf() 
		{
			return new BradetoProfileTubeRc();
		}

		protected override void CreateNewProfContainer()
		{
			// The element type matches what CreateNewProf builds and what GetProfType reports, and
			// editability comes from bAllowEdit.
			m_Profs = new SortableBindingList<BradetoProfileTubeRc>(bAllowEdit.Ref);
		}

		protected override Type GetProfType()
		{
			return typeof(BradetoProfileTubeRc);
		}

		protected override int GetPicIdb()
		{
			return 344;
		}

		/// <summary>
		/// From is read as a flat float array; each index is a table slot. Every value is passed
		/// through FloatToDouble and then scaled to working units by cm, cm2, cm3, cm4 or kNcm.
		/// </summary>
		protected override unsafe void ConvertToProf(BradetoProfData2 *From, BradetoProfileStdBase To)
		{
			BradetoProfileTubeRc obj = (BradetoProfileTubeRc)To;
			// Example: a 20 in slot 2 becomes Height = 20 * cm. Slots 4, 5, 8 to 10 and any others
			// not named below are never read.
			obj.Height = Module1.FloatToDouble(((float *)From)[2]) * cm;
			obj.FlangeWidth = Module1.FloatToDouble(((float *)From)[3]) * cm;
			obj.WebThickness = Module1.FloatToDouble(((float *)From)[6]) * cm;
			obj.FlangeThickness = Module1.FloatToDouble(((float *)From)[7]) * cm;
			obj.Radius = Module1.FloatToDouble(((float *)From)[11]) * cm;
			obj.WeightPerLength = Module1.FloatToDouble(((float *)From)[0]) * kNcm;
			obj.Area = Module1.FloatToDouble(((float *)From)[17]) * cm2;
			obj.MomentOfInertiaX = Module1.FloatToDouble(((float *)From)[18]) * cm4;
			obj.MomentOfInertiaY = Module1.FloatToDouble(((float *)From)[19]) * cm4;
			obj.TorsionalConstant = Module1.FloatToDouble(((float *)From)[32]) * cm4;
			obj.SectionModulusX = Module1.FloatToDouble(((float *)From)[22]) * cm3;
			obj.SectionModulusY = Module1.FloatToDouble(((float *)From)[23]) * cm3;
			obj.ShapeFactor = Module1.FloatToDouble(((float *)From)[24]) * cm3;
			obj.PlasticModulusX = Module1.FloatToDouble(((float *)From)[26]) * cm3;
			obj.PlasticModulusY = Module1.FloatToDouble(((float *)From)[27]) * cm3;
			obj.Perimeter = Module1.FloatToDouble(((float *)From)[1]) * cm;
			// 148 bytes lies past 37 four-byte floats, so this short sits just after slot 36 and
			// is copied without any unit scaling.
			obj.AstmGrp = *(short *)((byte *)From + 148);
		}
		/// <summary>
		/// Inverse of ConvertToProf: the same slots and factors.
		/// </summary>
		protected override unsafe void ConvertFromProf(BradetoProfileStdBase From, BradetoProfData2 *To)
		{
			// Slots not written below keep whatever To already held. Narrowing each quotient to
			// float rounds it, so a round trip can differ from the stored double in the last
			// digits.
			BradetoProfileTubeRc obj = (BradetoProfileTubeRc)From;
			((float *)To)[2] = (float)(obj.Height / cm);
			((float *)To)[3] = (float)(obj.FlangeWidth / cm);
			((float *)To)[6] = (float)(obj.WebThickness / cm);
			((float *)To)[7] = (float)(obj.FlangeThickness / cm);
			((float *)To)[11] = (float)(obj.Radius / cm);
			((float *)To)[0] = (float)(obj.WeightPerLength / kNcm);
			((float *)To)[17] = (float)(obj.Area / cm2);
			((float *)To)[18] = (float)(obj.MomentOfInertiaX / cm4);
			((float *)To)[19] = (float)(obj.MomentOfInertiaY / cm4);
			((float *)To)[32] = (float)(obj.TorsionalConstant / cm4);
			((float *)To)[22] = (float)(obj.SectionModulusX / cm3);
			((float *)To)[23] = (float)(obj.SectionModulusY / cm3);
			((float *)To)[24] = (float)(obj.ShapeFactor / cm3);
			((float *)To)[26] = (float)(obj.PlasticModulusX / cm3);
			((float *)To)[27] = (float)(obj.PlasticModulusY / cm3);
			((float *)To)[1] = (float)(obj.Perimeter / cm);
			*(short *)((byte *)To + 148) = obj.AstmGrp;
		}

		protected override int GetImgListIcon()
		{
			return 10;
		}
	}
}
