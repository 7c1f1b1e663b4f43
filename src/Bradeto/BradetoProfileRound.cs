/*
 * Holds a solid round cross section and moves it between a stored record and the grid of standard
 * profiles. BradetoProfileRound keeps each value as a double in display units, and its attributes
 * assign each property a column and a unit group. BradetoDbStdRound supplies this row type to its
 * base class and converts each row to and from the float fields of BradetoProfData2.
 */
using System;
using cliext;

namespace Bradeto
{
    /// <summary>
    /// Being [Serializable], the private fields rather than the properties form the serialized
    /// state, so renaming or retyping a field changes stored data.
    /// </summary>
    [Serializable]
    class BradetoProfileRound : BradetoProfileStdBase
    {
        #region Member variables
        private double h;
        private double a;
        private double wt;
        private double i;
        private double j;
        private double s;
        private double z;
        private double per;
        /// <summary>
        /// GetAstmGroup, SetAstmGroup and AstmGrp all read and write this one field, so a value set
        /// through any of them reads back through the others.
        /// </summary>
        private Int16 AstmGroup;

        /// <summary>
        /// Each Units group matches the factor the value gets in ConvertToProf: Dimensions and
        /// Properties1 use cm, Properties2 cm2, Properties3 cm3, Properties4 cm4 and LinearWt kNcm.
        /// </summary>
        [ViewAttribute(1, 182)]
        [Units("Cross Section", "Dimensions")]
        public double H
        {
          get { return h; }
          set { h = value; }
        }
        [ViewAttribute(2, 217)]
        [Units("Cross Section", "Properties2")]
        public double A
        {
          get { return a; }
          set { a = value; }
        }
        [Units("Cross Section", "LinearWt")]
        [ViewAttribute(3, 200)]
        public double Wt
        {
          get { return wt; }
          set { wt = value; }
        }
        [Units("Cross Section", "Properties4")]
        [ViewAttribute(4, 218)]
        public double I
        {
         get { return i; }
         set { i = value; }
        }
        [Units("Cross Section", "Properties4")]
        [ViewAttribute(5, 256)]
        public double J
        {
          get { return j; }
          set { j = value; }
        }
        [Units("Cross Section", "Properties3")]
        [ViewAttribute(6, 222)]
        public double S
        {
            get { return s; }
            set { s = value; }
        }
        [ViewAttribute(7, 226)]
        [Units("Cross Section", "Properties3")]
        public double Z
        {
            get { return z; }
            set { z = value; }
        }
        [Units("Cross Section", "Properties1")]
        [ViewAttribute(8, 0, 258)]
        public double Per
        {
            get { return per; }
            set { per = value; }
        }
        public override short GetAstmGroup()
        {
            return AstmGroup;
        }

        public override void SetAstmGroup(short g)
        {
            AstmGroup = g;
        }

        [ViewAttribute(9, 259, 260)]
        public Int16 AstmGrp
        {
          get
          { 
            return AstmGroup;
          }
          set
          {
            AstmGroup = value;
          }
        }
        #endregion

    }

    class BradetoDbStdRound : BradetoDbStdBaseNoRope
    {
        // constructors
        public BradetoDbStdRound()
        {
            try
            {
                Notes.eProfType = BradetoProfEnum.spt_RRound;
            }
            catch
            {
                // A caller never receives an object whose constructor threw, so Dispose(true) runs
                // here, and the bare throw keeps the original exception and stack.
                base.Dispose(true);
                throw;
            }
        }

        // methods
        protected override BradetoProfileStdBase CreateNewProf()
        {
            return new BradetoProfileRound();
        }
        protected override void CreateNewProfContainer()
        {
            m_Profs = new SortableBindingList<BradetoProfileRound>(bAllowEdit.Ref);
        }
        protected override Type GetProfType()
        {
            return typeof(BradetoProfileRound);
        }
        protected override int GetPicIdb()
        {
            return 347;
        }
        protected unsafe override void ConvertToProf(BradetoProfData2* From, BradetoProfileStdBase To)
        {
            BradetoProfileRound To1 = To as BradetoProfileRound;
            // A round has one axis, so H comes from the H2 slot and the single I, S and Z from the
            // x slots Ix, Sx and Zx.
            To1.H = Module1.FloatToDouble(From->H2) * cm;
            To1.Wt = Module1.FloatToDouble(From->wt) * kNcm;
            To1.A = Module1.FloatToDouble(From->A2) * cm2;
            To1.I = Module1.FloatToDouble(From->Ix) * cm4;
            To1.J = Module1.FloatToDouble(From->Jx) * cm4;
            To1.S = Module1.FloatToDouble(From->Sx) * cm3;
            To1.Z = Module1.FloatToDouble(From->Zx) * cm3;
            To1.Per = Module1.FloatToDouble(From->per) * cm;
            To1.AstmGrp = From->AstmGroup;
        }
        /// <summary>
        /// Inverse of ConvertToProf: the same slots and factors.
        /// </summary>
        protected unsafe override void ConvertFromProf(BradetoProfileStdBase From, BradetoProfData2* To)
        {
            BradetoProfileRound From1 = From as BradetoProfileRound;
            // From1 is null if From is not a round, and this first read then throws; the cast to
            // float also drops any precision a double holds beyond float.
            To->H2 = (float)(From1.H / cm);
            To->wt = (float)(From1.Wt / kNcm);
            To->A2 = (float)(From1.A / cm2);
            To->Ix = (float)(From1.I / cm4);
            To->Jx = (float)(From1.J / cm4);
            To->Sx = (float)(From1.S / cm3);
            To->Zx = (float)(From1.Z / cm3);
            To->per = (float)(From1.Per / cm);
            To->AstmGroup = From1.AstmGrp;
        }
        protected override int GetImgListIcon()
        {
            return 15;
        }
    }
}
