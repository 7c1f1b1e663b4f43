/*
 * Holds a flat sheet cross section and moves it between a stored record and the grid of standard
 * profiles. It follows the round and square profiles but adds a thickness Tw and separate x and y
 * values for inertia, elastic modulus and plastic modulus. BradetoDbStdSheet gives each of these
 * its own slot in BradetoProfData2, and ConvertToProf and ConvertFromProf must name the same slot
 * and factor for each property.
 */
using System;
using cliext;

namespace Bradeto
{
    [Serializable]
    class BradetoProfileSheet : BradetoProfileStdBase
    {
        #region Member variables
        private double h;
        private double tw;
        private double a;
        private double wt;
        private double ix;
        private double iy;
        private double j;
        private double s;
        private double sy;
        private double zx;
        private double zy;
        private double per;
        /// <summary>
        /// GetAstmGroup, SetAstmGroup and AstmGrp all share this field, so they always agree.
        /// </summary>
        private Int16 AstmGroup;

        [ViewAttribute(1, 182)]
        [Units("Cross Section", "Dimensions")]
        public double H
        {
            get { return h; }
            set { h = value; }
        }
        [ViewAttribute(2, 206)]
        [Units("Cross Section", "Dimensions")]
        public double Tw
        {
            get { return tw; }
            set { tw = value; }
        }
        [ViewAttribute(3, 217)]
        [Units("Cross Section", "Properties2")]
        public double A
        {
            get { return a; }
            set { a = value; }
        }
        [Units("Cross Section", "LinearWt")]
        [ViewAttribute(4, 200)]
        public double Wt
        {
            get { return wt; }
            set { wt = value; }
        }
        [Units("Cross Section", "Properties4")]
        [ViewAttribute(5, 218)]
        public double Ix
        {
            get { return ix; }
            set { ix = value; }
        }
        [Units("Cross Section", "Properties4")]
        [ViewAttribute(6, 219)]
        public double Iy
        {
            get { return iy; }
            set { iy = value; }
        }
        /// <summary>
        /// Only one torsion constant exists; it maps to the Jx slot in both converters.
        /// </summary>
        [Units("Cross Section", "Properties4")]
        [ViewAttribute(7, 256)]
        public double J
        {
            get { return j; }
            set { j = value; }
        }
        /// <summary>
        /// The x-axis elastic modulus is named S, not Sx, yet it maps to the Sx slot; the y value
        /// keeps the name Sy.
        /// </summary>
        [Units("Cross Section", "Properties3")]
        [ViewAttribute(8, 222)]
        public double S
        {
            get { return s; }
            set { s = value; }
        }
        [Units("Cross Section", "Properties3")]
        [ViewAttribute(9, 223)]
        public double Sy
        {
            get { return sy; }
            set { sy = value; }
        }
        [ViewAttribute(10, 226)]
        [Units("Cross Section", "Properties3")]
        public double Zx
        {
            get { return zx; }
            set { zx = value; }
        }
        [ViewAttribute(11, 227)]
        [Units("Cross Section", "Properties3")]
        public double Zy
        {
            get { return zy; }
            set { zy = value; }
        }
        [ViewAttribute(12, 0, 258)]
        [Units("Cross Section", "Properties1")]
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

        [ViewAttribute(13, 259, 260)]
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

    class BradetoDbStdSheet : BradetoDbStdBaseNoRope
    {
        // constructors
        public BradetoDbStdSheet()
        {
            try
            {
                Notes.eProfType = BradetoProfEnum.spt_bsLight;
            }
            catch
            {
                // Releases the base state through Dispose(true) before rethrowing, since a caller
                // never gets the half-built object to dispose it.
                base.Dispose(true);
                throw;
            }
        }

        // methods
        protected override BradetoProfileStdBase CreateNewProf()
        {
            return new BradetoProfileSheet();
        }
        protected override void CreateNewProfContainer()
        {
            // The element type must stay BradetoProfileSheet to match GetProfType.
            m_Profs = new SortableBindingList<BradetoProfileSheet>(bAllowEdit.Ref);
        }
        protected override Type GetProfType()
        {
            return typeof(BradetoProfileSheet);
        }
        protected override int GetPicIdb()
        {
            return 340;
        }
        /// <summary>
        /// Each stored field is converted once, with a scale factor chosen by its dimension. For
        /// example, a stored second moment becomes display units as FloatToDouble(Iy) * cm4. The casting rule
        /// is the same as for the bars: a row that is not a sheet gives null and throws.
        /// </summary>
        protected unsafe override void ConvertToProf(BradetoProfData2* From, BradetoProfileStdBase To)
        {
            BradetoProfileSheet To1 = To as BradetoProfileSheet;
            To1.H = Module1.FloatToDouble(From->H2) * cm;
            // Tw is a length like H, so it is scaled by cm, not by an area or inertia factor.
            To1.Tw = Module1.FloatToDouble(From->tw) * cm;
            To1.Wt = Module1.FloatToDouble(From->wt) * kNcm;
            To1.A = Module1.FloatToDouble(From->A2) * cm2;
            To1.Ix = Module1.FloatToDouble(From->Ix) * cm4;
            // Iy, Sy and Zy have their own slots here, which the round and square converters never
            // read or write.
            To1.Iy = Module1.FloatToDouble(From->Iy) * cm4;
            To1.J = Module1.FloatToDouble(From->Jx) * cm4;
            To1.S = Module1.FloatToDouble(From->Sx) * cm3;
            To1.Sy = Module1.FloatToDouble(From->Sy) * cm3;
            To1.Zx = Module1.FloatToDouble(From->Zx) * cm3;
            To1.Zy = Module1.FloatToDouble(From->Zy) * cm3;
            To1.Per = Module1.FloatToDouble(From->per) * cm;
            // The ASTM group is copied as a short, with no unit scaling.
            To1.AstmGrp = From->AstmGroup;
        }
        /// <summary>
        /// Inverse of ConvertToProf: the same slots and factors.
        /// </summary>
        protected unsafe override void ConvertFromProf(BradetoProfileStdBase From, BradetoProfData2* To)
        {
            // From1 is null when From is not a sheet, and the next line then throws.
            BradetoProfileSheet From1 = From as BradetoProfileSheet;
            // Each line writes one slot of the record, so a slot left out here keeps whatever the
            // record held before this call.
            To->H2 = (float)(From1.H / cm);
            To->tw = (float)(From1.Tw / cm);
            To->wt = (float)(From1.Wt / kNcm);
            To->A2 = (float)(From1.A / cm2);
            To->Ix = (float)(From1.Ix / cm4);
            To->Iy = (float)(From1.Iy / cm4);
            To->Jx = (float)(From1.J / cm4);
            To->Sx = (float)(From1.S / cm3);
            // Dividing by the factor undoes the scaling; a display Sy of 40 * cm3 saves as 40,
            // narrowed to float.
            To->Sy = (float)(From1.Sy / cm3);
            To->Zx = (float)(From1.Zx / cm3);
            To->Zy = (float)(From1.Zy / cm3);
            To->per = (float)(From1.Per / cm);
            To->AstmGroup = From1.AstmGrp;
        }
        protected override int GetImgListIcon()
        {
            return 7;
        }
    }
}
