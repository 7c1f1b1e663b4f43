/*
 * Does the same record-to-object mapping for square tubes, using the same slot numbers and unit
 * factors for the fields they share with rectangular tubes. A square tube has only one height, one
 * wall thickness and a single inertia, section modulus and plastic modulus. ConvertProfToDims adds
 * a step after the base dimension fill so the width and flange-thickness dims mirror height and
 * wall thickness.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualC;
using Microsoft.VisualC.StlClr;
using Microsoft.VisualC.StlClr.Generic;

namespace Bradeto
{
		// CLASS BradetoDbStdTubeSq
	internal class BradetoDbStdTubeSq : BradetoDbStdBaseNoRope
	{
		public BradetoDbStdTubeSq()
		{
			try
			{
				// Tags the shared Notes with TubeSq. On failure the object is disposed and the
				// exception is rethrown unchanged.
				Notes.eProfType = BradetoProfEnum.TubeSq;
			}
			catch
			{
				Dispose(true);
				throw;
			}
		}

		protected override BradetoProfileStdBase CreateNewProf() 
		{
			return new BradetoProfileTubeSq();
		}

		protected override void CreateNewProfContainer()
		{
			m_Profs = new SortableBindingList<BradetoProfileTubeSq>(bAllowEdit.Ref);
		}

		protected override Type GetProfType()
		{
			return typeof(BradetoProfileTubeSq);
		}

		protected override int GetPicIdb()
		{
			return 343;
		}

		protected override unsafe void ConvertToProf(BradetoProfData2 *From, BradetoProfileStdBase To)
		{
			BradetoProfileTubeSq obj = (BradetoProfileTubeSq)To;
			// Only slots 0, 1, 2, 6, 11, 17, 18, 22, 24, 26 and 32 are read. Slots 3, 7, 19, 23
			// and 27, which the rectangular mapping uses, are ignored here.
			obj.Height = Module1.FloatToDouble(((float *)From)[2]) * cm;
			obj.WallThickness = Module1.FloatToDouble(((float *)From)[6]) * cm;
			obj.Radius = Module1.FloatToDouble(((float *)From)[11]) * cm;
			obj.WeightPerLength = Module1.FloatToDouble(((float *)From)[0]) * kNcm;
			obj.Area = Module1.FloatToDouble(((float *)From)[17]) * cm2;
			obj.MomentOfInertia = Module1.FloatToDouble(((float *)From)[18]) * cm4;
			obj.TorsionalConstant = Module1.FloatToDouble(((float *)From)[32]) * cm4;
			obj.SectionModulus = Module1.FloatToDouble(((float *)From)[22]) * cm3;
			obj.ShapeFactor = Module1.FloatToDouble(((float *)From)[24]) * cm3;
			obj.PlasticModulus = Module1.FloatToDouble(((float *)From)[26]) * cm3;
			obj.Perimeter = Module1.FloatToDouble(((float *)From)[1]) * cm;
			// Short at byte offset 148, copied as is with no unit factor.
			obj.AstmGrp = *(short *)((byte *)From + 148);
		}
		/// <summary>
		/// Inverse of ConvertToProf: the same slots and factors.
		/// </summary>
		protected override unsafe void ConvertFromProf(BradetoProfileStdBase From, BradetoProfData2 *To)
		{
			BradetoProfileTubeSq obj = (BradetoProfileTubeSq)From;
			((float *)To)[2] = (float)(obj.Height / cm);
			((float *)To)[6] = (float)(obj.WallThickness / cm);
			((float *)To)[11] = (float)(obj.Radius / cm);
			((float *)To)[0] = (float)(obj.WeightPerLength / kNcm);
			((float *)To)[17] = (float)(obj.Area / cm2);
			((float *)To)[18] = (float)(obj.MomentOfInertia / cm4);
			((float *)To)[32] = (float)(obj.TorsionalConstant / cm4);
			((float *)To)[22] = (float)(obj.SectionModulus / cm3);
			((float *)To)[24] = (float)(obj.ShapeFactor / cm3);
			((float *)To)[26] = (float)(obj.PlasticModulus / cm3);
			((float *)To)[1] = (float)(obj.Perimeter / cm);
			*(short *)((byte *)To + 148) = obj.AstmGrp;
		}

		protected override int GetImgListIcon()
		{
			return 9;
		}

		/// <summary>
		/// A square tube is as wide as high, its four walls equally thick.
		/// </summary>
		protected override unsafe void ConvertProfToDims(BradetoProfData2 *Src, BradetoProfDims *Dst)
		{
			// The copies come after the base fill so that they are the final values of db_w and
			// db_s_f.
			base.ConvertProfToDims(Src, Dst);
			Dst->db_w = Dst->db_h;
			Dst->db_s_f = Dst->db_s_w;
		}
	}
}
