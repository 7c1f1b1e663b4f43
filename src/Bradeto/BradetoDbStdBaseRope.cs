/*
 * Specializes the shared steel-grade base for rope grades, where materials are BradetoSteelR and
 * combinations are BradetoCombinationR held in sortable binding lists. Combinations cannot be
 * switched on or off, and the material property count is reported as not changeable. Resetting the
 * steel property count sets aside the old material list and builds a fresh container. It then
 * recreates each material, copying its name, norm and matching numbered fields, and repoints every
 * combination through an old-to-new map. ConvertToComb and ConvertFromComb move cost and forces
 * between the native combination record and BradetoCombinationR, scaling forces by kN in opposite
 * directions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Bradeto
{
    /// <summary>
    /// Rope grades: the material count is fixed, combinations cannot be toggled, and combinations
    /// are stored as BradetoCombinationR with cost and forces.
    /// </summary>
    internal abstract class BradetoDbStdBaseRope : BradetoDbStdBase
    {
        public BradetoDbStdBaseRope()
        {
        }

        /// <summary>
        /// Returning false marks the material property count as fixed for rope grades.
        /// </summary>
        public override bool AllowChangeMatPropCnt()
        {
            return false;
        }

        //-------------------------------------------------------
        public override void SetNewSteelPropCount(int iNewCnt)
        {
            // iNewCnt может быть = 1..4
            // тут важно помнить, что все комбинации и нагрузки неймспейса базы связаны с материалами - выделены по новой память под материалы
            // и если не выполнить эту операцию известным только автору способом, программа вылетит по нулевому указателю
            BradetoSteelBase Mat;
            // Keeps the old materials reachable as copy sources and map keys once m_Mats is
            // replaced.
            IBindingList saveMats = m_Mats;
            // Narrowed to short; the 1..4 range noted above fits without overflow.
            Notes.iSteelPropCount = (short)iNewCnt;
            // Replaces m_Mats with an empty BradetoSteelR list, so every existing material must be
            // rebuilt and copied from saveMats.
            CreateNewMatContainer();
            // а теперь надо запихнуть комбинации на другие материалы
            // для этого построим карту отображения
            Dictionary<BradetoMaterialBase, BradetoMaterialBase> map = new Dictionary<BradetoMaterialBase, BradetoMaterialBase>();
            BradetoSteelBase MatTypicalFromMdb;
            foreach (BradetoSteelBase MatTypical in saveMats)
            {
                MatTypicalFromMdb = MatTypical;
                Mat = CreateNewSteel();
                m_Mats.Add(Mat);
                // Keyed by the old material object, so each combination can later look up its
                // replacement.
                map[MatTypicalFromMdb] = Mat;
                Mat.m_Name = MatTypicalFromMdb.m_Name;
                Mat.m_Norm = MatTypicalFromMdb.m_Norm;
                // Each of these four blocks copies only when both the old and the new object are
                // of that numbered type; otherwise those fields keep the values the new object was
                // created with.
                if (MatTypicalFromMdb is BradetoSteelT1 && Mat is BradetoSteelT1)
                {
                    BradetoSteelT1 Src1 = (BradetoSteelT1)MatTypicalFromMdb;
                    BradetoSteelT1 Dst1 = (BradetoSteelT1)Mat;
                    Dst1.Tmin1 = Src1.Tmin1;
                    Dst1.Tmax1 = Src1.Tmax1;
                    Dst1.Ry1 = Src1.Ry1;
                    Dst1.Ru1 = Src1.Ru1;
                    Dst1.Ryn1 = Src1.Ryn1;
                    Dst1.Run1 = Src1.Run1;
                }
                if (MatTypicalFromMdb is BradetoSteelT2 && Mat is BradetoSteelT2)
                {
                    BradetoSteelT2 Src2 = (BradetoSteelT2)MatTypicalFromMdb;
                    BradetoSteelT2 Dst2 = (BradetoSteelT2)Mat;
                    Dst2.Tmin2 = Src2.Tmin2;
                    Dst2.Tmax2 = Src2.Tmax2;
                    Dst2.Ry2 = Src2.Ry2;
                    Dst2.Ru2 = Src2.Ru2;
                    Dst2.Ryn2 = Src2.Ryn2;
                    Dst2.Run2 = Src2.Run2;
                }
                if (MatTypicalFromMdb is BradetoSteelT3 && Mat is BradetoSteelT3)
                {
                    BradetoSteelT3 Src3 = (BradetoSteelT3)MatTypicalFromMdb;
                    BradetoSteelT3 Dst3 = (BradetoSteelT3)Mat;
                    Dst3.Tmin3 = Src3.Tmin3;
                    Dst3.Tmax3 = Src3.Tmax3;
                    Dst3.Ry3 = Src3.Ry3;
                    Dst3.Ru3 = Src3.Ru3;
                    Dst3.Ryn3 = Src3.Ryn3;
                    Dst3.Run3 = Src3.Run3;
                }
                if (MatTypicalFromMdb is BradetoSteelT4 && Mat is BradetoSteelT4)
                {
                    BradetoSteelT4 Src4 = (BradetoSteelT4)MatTypicalFromMdb;
                    BradetoSteelT4 Dst4 = (BradetoSteelT4)Mat;
                    Dst4.Tmin4 = Src4.Tmin4;
                    Dst4.Tmax4 = Src4.Tmax4;
                    Dst4.Ry4 = Src4.Ry4;
                    Dst4.Ru4 = Src4.Ru4;
                    Dst4.Ryn4 = Src4.Ryn4;
                    Dst4.Run4 = Src4.Run4;
                }
            }

            // Every combination's material must be one of the old materials, or the map lookup
            // throws KeyNotFoundException.
            foreach (BradetoCombinationBase cb in m_Combs)
            {
                cb.m_Mat = map[cb.m_Mat];
            }
        }

        //------------------------------------------------------
        public override bool CanCombBeAllowed()
        {
            return false;
        }
        /// <summary>
        /// Always throws; callers should check CanCombBeAllowed, which returns false here.
        /// </summary>
        public override void AllowComb(int iRow, bool bAllow)
        {
            throw new InvalidOperationException();
            // тупо не реализуем этот пункт вообще
        }
        /// <summary>
        /// To must be a BradetoCombinationR or the casts throw InvalidCastException; forces are
        /// multiplied by kN, the inverse of ConvertFromComb.
        /// </summary>
        protected override unsafe void ConvertToComb(BradetoProfSteelComb* From, BradetoCombinationBase To)
        {
            ((BradetoCombinationR)To).Cost = Module1.FloatToDouble(From->cost);
            ((BradetoCombinationR)To).N = Module1.FloatToDouble(From->Ndop) * kN;
            ((BradetoCombinationR)To).Nn = Module1.FloatToDouble(From->Nn) * kN;
        }
        //---------------------------------
        protected override BradetoSteelBase CreateNewSteel()
        {
            return new BradetoSteelR();
        }
        //-------------------------------
        protected override BradetoCombinationBase CreateNewComb()
        {
            return new BradetoCombinationR();
        }
        //-------------------------------
        protected override void CreateNewMatContainer()
        {
            m_Mats = new SortableBindingList<BradetoSteelR>(bAllowEdit.Ref);
        }
        //-------------------------------
        protected override void CreateNewCombContainer()
        {
            m_Combs = new SortableBindingList<BradetoCombinationR>(bAllowEdit.Ref);
        }
        //-------------
        protected override Type GetMatType()
        {
            return typeof(BradetoSteelR);
        }
        //-------------
        protected override Type GetCombType()
        {
            return typeof(BradetoCombinationR);
        }
        //-------------
        protected override unsafe void ConvertFromComb(BradetoCombinationBase From, BradetoProfSteelComb* To)
        {
            // Cost and forces are narrowed to float, so a read-then-write round trip keeps values
            // only to float precision.
            To->cost = (float)((BradetoCombinationR)From).Cost;
            To->Ndop = (float)(((BradetoCombinationR)From).N / kN);
            To->Nn = (float)(((BradetoCombinationR)From).Nn / kN);
        }

    }
}
