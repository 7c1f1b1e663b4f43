/*
 * Holds a solid square cross section and moves it between a stored record and the grid of standard
 * profiles. The profile class and both converters match the round profile field for field: height
 * H, area, weight per length, a single inertia I, torsion constant J, elastic and plastic moduli S
 * and Z, perimeter Per and an ASTM group. Only the profile type set in the constructor, the row
 * type and the two returned identifiers differ.
 */
using System;
using cliext;

namespace Bradeto
{
    [Serializable]
    class BradetoProfileSquare : BradetoProfileStdBase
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
        /// GetAstmGroup, SetAstmGroup and AstmGrp all read and write this field, so a value set one
        /// way reads back the other.
        /// </summary>
        private Int16 AstmGroup;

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
        /// <summary>
        /// Per is in the Properties1 unit group but, like H, is scaled by cm in both converters.
        /// </summary>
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

    class BradetoDbStdSquare : BradetoDbStdBaseNoRope
    {
        // constructors
        public BradetoDbStdSquare()
        {
            try
            {
                Notes.eProfType = BradetoProfEnum.spt_RSquare;
            }
            catch
            {
                // No reference to a failed object reaches the caller, so its base state is
                // disposed here and the original exception rethrown unchanged.
                base.Dispose(true);
                throw;
            }
        }

        // methods
        protected override BradetoProfileStdBase CreateNewProf()
        {
            return new BradetoProfileSquare();
        }
        protected override void CreateNewProfContainer()
        {
            // The element type matches CreateNewProf and GetProfType, so the list, new rows and
            // the reported type stay one class.
            m_Profs = new SortableBindingList<BradetoProfileSquare>(bAllowEdit.Ref);
        }
        protected override Type GetProfType()
        {
            return typeof(BradetoProfileSquare);
        }
        protected override int GetPicIdb()
        {
            return 346;
        }
        /// <summary>
        /// Every stored value goes through Module1.FloatToDouble and is then scaled by the factor for its
        /// unit. Length, area, inertia and modulus use cm, cm2, cm4 and cm3 in turn, and weight per
        /// length uses kNcm. The cast with "as" gives null if a row of another type is passed, and
        /// the first assignment then throws.
        /// </summary>
        protected unsafe override void ConvertToProf(BradetoProfData2* From, BradetoProfileStdBase To)
        {
            BradetoProfileSquare To1 = To as BradetoProfileSquare;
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
            // From1 is null when From is not a square, and the first read below then throws.
            BradetoProfileSquare From1 = From as BradetoProfileSquare;
            // Each factor is the same one ConvertToProf multiplies by; a display H of 8 * cm saves
            // as 8, narrowed to float.
            To->H2 = (float)(From1.H / cm);
            To->wt = (float)(From1.Wt / kNcm);
            To->A2 = (float)(From1.A / cm2);
            To->Ix = (float)(From1.I / cm4);
            To->Jx = (float)(From1.J / cm4);
            To->Sx = (float)(From1.S / cm3);
            To->Zx = (float)(From1.Z / cm3);
            To->per = (float)(From1.Per / cm);
            // The group is written back as a short, with no scaling.
            To->AstmGroup = From1.AstmGrp;
        }
        protected override int GetImgListIcon()
        {
            return 13;
        }
    }
}
