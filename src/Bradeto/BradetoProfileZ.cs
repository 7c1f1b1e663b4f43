/*
 * Holds one profile entry as eighteen Double values and an Int16 group, and moves it to and from a
 * raw BradetoProfData2 record. Most values are a Single at a fixed byte offset multiplied by a
 * BradetoDbStdBase factor. Bf is the exception: ConvertToProf derives it from offsets 12, 16 and
 * 24, and ConvertFromProf rebuilds offset 12 from Bf, Bfn and Tw together. ConvertProfToDims lets
 * the base fill the dimension record, then overwrites db_w_n and db_t_1. The factory overrides and
 * the converter casts must all name BradetoProfileZ.
 */
using System;
using static Module1;
using System.Windows.Forms;

namespace Bradeto
{
[SerializableAttribute]
internal class BradetoProfileZ : BradetoProfileStdBase
{
    /// <summary>
    /// View numbers run from 1 to 19 in declaration order. Each Units category matches the factor
    /// ConvertToProf uses: Dimensions and Properties1 with cm, Properties2 with cm2, Properties3
    /// with cm3, Properties4 with cm4, and LinearWt with kNcm.
    /// </summary>
    [ViewAttribute(1, 182)]
    [Units("Cross Section", "Dimensions")]
    public
        Double
        H
    {
        get { return m_H; }
        set { m_H = value; }
    }
    /// <summary>
    /// Bf has no offset of its own. Offset 12 holds Bf + Bfn - Tw, so changing Bf, Bfn or Tw
    /// changes what ConvertFromProf writes at offset 12.
    /// </summary>
    [ViewAttribute(2, 203)]
    [Units("Cross Section", "Dimensions")]
    public
        Double
        Bf
    {
        get { return m_Bf; }
        set { m_Bf = value; }
    }
    /// <summary>
    /// Bfn is the raw Single at offset 16. The same value is subtracted when Bf is derived, and
    /// ConvertProfToDims copies it into db_w_n.
    /// </summary>
    [ViewAttribute(3, 203)]
    [Units("Cross Section", "Dimensions")]
    public
        Double
        Bfn
    {
        get { return m_Bfn; }
        set { m_Bfn = value; }
    }
    /// <summary>
    /// Tw at offset 24 is also added into Bf during loading and subtracted from offset 12 on the
    /// way out.
    /// </summary>
    [ViewAttribute(4, 279)]
    [Units("Cross Section", "Dimensions")]
    public
        Double
        Tw
    {
        get { return m_Tw; }
        set { m_Tw = value; }
    }
    /// <summary>
    /// Lt is read at offset 112 and Lb at offset 116. ConvertProfToDims also copies the offset 116
    /// value into db_t_1.
    /// </summary>
    [ViewAttribute(5, 278)]
    [Units("Cross Section", "Dimensions")]
    public
        Double
        Lt
    {
        get { return m_Lt; }
        set { m_Lt = value; }
    }
    [ViewAttribute(6, 278)]
    [Units("Cross Section", "Dimensions")]
    public
        Double
        Lb
    {
        get { return m_Lb; }
        set { m_Lb = value; }
    }
    [ViewAttribute(7, 211)]
    [Units("Cross Section", "Dimensions")]
    public
        Double
        R
    {
        get { return m_R; }
        set { m_R = value; }
    }
    [ViewAttribute(8, 217)]
    [Units("Cross Section", "Properties2")]
    public
        Double
        A
    {
        get { return m_A; }
        set { m_A = value; }
    }
    [ViewAttribute(9, 200)]
    [Units("Cross Section", "LinearWt")]
    public
        Double
        Wt
    {
        get { return m_Wt; }
        set { m_Wt = value; }
    }
    /// <summary>
    /// Xo at offset 80 and Yo at offset 60 use the same slots and the cm factor as in
    /// BradetoDbStdLun.
    /// </summary>
    [ViewAttribute(10, 262)]
    [Units("Cross Section", "Properties1")]
    public
        Double
        Xo
    {
        get { return m_Xo; }
        set { m_Xo = value; }
    }
    [ViewAttribute(11, 271)]
    [Units("Cross Section", "Properties1")]
    public
        Double
        Yo
    {
        get { return m_Yo; }
        set { m_Yo = value; }
    }
    [ViewAttribute(12, 218)]
    [Units("Cross Section", "Properties4")]
    public
        Double
        Ix
    {
        get { return m_Ix; }
        set { m_Ix = value; }
    }
    [ViewAttribute(13, 219)]
    [Units("Cross Section", "Properties4")]
    public
        Double
        Iy
    {
        get { return m_Iy; }
        set { m_Iy = value; }
    }
    [ViewAttribute(14, 266)]
    [Units("Cross Section", "Properties4")]
    public
        Double
        Iv
    {
        get { return m_Iv; }
        set { m_Iv = value; }
    }
    [ViewAttribute(15, 256)]
    [Units("Cross Section", "Properties4")]
    public
        Double
        J
    {
        get { return m_J; }
        set { m_J = value; }
    }
    [ViewAttribute(16, 226)]
    [Units("Cross Section", "Properties3")]
    public
        Double
        Zx
    {
        get { return m_Zx; }
        set { m_Zx = value; }
    }
    [ViewAttribute(17, 227)]
    [Units("Cross Section", "Properties3")]
    public
        Double
        Zy
    {
        get { return m_Zy; }
        set { m_Zy = value; }
    }
    [ViewAttribute(18, 0, 258)]
    [Units("Cross Section", "Properties1")]
    public
        Double
        Per
    {
        get { return m_Per; }
        set { m_Per = value; }
    }
    [ViewAttribute(19, 259, 260)]
    public
        Int16
        AstmGrp
    {
        get { return m_AstmGrp; }
        set { m_AstmGrp = value; }
    }

    /// <summary>
    /// This returns the field shared with the AstmGrp property and SetAstmGroup.
    /// </summary>
    public override Int16 GetAstmGroup()
    {
        return m_AstmGrp;
    }
    public override void SetAstmGroup(short g)
    {
        m_AstmGrp = g;
    }
    /// <summary>
    /// These fields store converted values, including the derived Bf. Serialization marked by
    /// SerializableAttribute works on these fields rather than on the properties.
    /// </summary>
    Double
        m_H,
        m_Bf,
        m_Bfn,
        m_Tw,
        m_Lt,
        m_Lb,
        m_R,
        m_A,
        m_Wt,
        m_Xo,
        m_Yo,
        m_Ix,
        m_Iy,
        m_Iv,
        m_J,
        m_Zx,
        m_Zy,
        m_Per;
    Int16
        m_AstmGrp;
}

internal class
    BradetoDbStdZ :
BradetoDbStdBaseNoRope
{
    /// <summary>
    /// base.Dispose(true) runs only when setting eProfType to sptZ throws, because constructed is
    /// then still false.
    /// </summary>
    public BradetoDbStdZ()
    {
        bool constructed = false;
        try
        {
            Notes.eProfType = Bradeto.BradetoProfEnum.sptZ;
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                base.Dispose(true);
            }
        }
    }
    protected override
        BradetoProfileStdBase
    CreateNewProf()
    {
        // Both converters cast to BradetoProfileZ and throw InvalidCastException for any other
        // profile type.
        return new BradetoProfileZ();
    }
    protected override
        void
    CreateNewProfContainer()
    {
        // The list element type must match GetProfType and CreateNewProf.
        m_Profs
            = new SortableBindingList<BradetoProfileZ>
                (bAllowEdit.Ref);
    }
    protected override Type GetProfType()
    {
        return typeof(BradetoProfileZ);
    }
    protected override
        Int32
    GetPicIdb()
    {
        return 349;
    }
    protected override
        unsafe
        void ConvertToProf(BradetoProfData2* From, BradetoProfileStdBase To)
    {
        // From must cover at least 150 bytes, ending with the Int16 at offset 148. The Bf
        // expression below reads offset 24 itself rather than prof.Tw, so setting Tw first has no
        // effect on Bf.
        BradetoProfileZ prof = (BradetoProfileZ)(To);
        prof.H = FloatToDouble(*(Single*)((Byte*)From + 8)) * (BradetoDbStdBase.cm);
        prof.Tw = FloatToDouble(*(Single*)((Byte*)From + 24)) * (BradetoDbStdBase.cm);
        // Bf is computed as slot12 - slot16 + slot24 before unit scaling; with 20, 8 and 0.5 this
        // gives 12.5. The sum is done in Double, then narrowed back to Single for FloatToDouble.
        prof.Bf = FloatToDouble((Single)((Double)(*(Single*)((Byte*)From + 12))
                              - (Double)(*(Single*)((Byte*)From + 16))
                              + *(Single*)((Byte*)From + 24))) * (BradetoDbStdBase.cm);
        // Bfn is taken unchanged from offset 16 apart from the cm factor, and it is the same
        // Single subtracted in the Bf expression above.
        prof.Bfn = FloatToDouble(*(Single*)((Byte*)From + 16)) * (BradetoDbStdBase.cm);
        prof.Lt = FloatToDouble(*(Single*)((Byte*)From + 112)) * (BradetoDbStdBase.cm);
        prof.Lb = FloatToDouble(*(Single*)((Byte*)From + 116)) * (BradetoDbStdBase.cm);
        prof.R = FloatToDouble(*(Single*)((Byte*)From + 44)) * (BradetoDbStdBase.cm);
        prof.Wt = FloatToDouble(*(Single*)From) * (BradetoDbStdBase.kNcm);
        prof.A = FloatToDouble(*(Single*)((Byte*)From + 68)) * (BradetoDbStdBase.cm2);
        prof.Xo = FloatToDouble(*(Single*)((Byte*)From + 80)) * (BradetoDbStdBase.cm);
        prof.Yo = FloatToDouble(*(Single*)((Byte*)From + 60)) * (BradetoDbStdBase.cm);
        prof.Ix = FloatToDouble(*(Single*)((Byte*)From + 72)) * (BradetoDbStdBase.cm4);
        prof.Iy = FloatToDouble(*(Single*)((Byte*)From + 76)) * (BradetoDbStdBase.cm4);
        prof.Iv = FloatToDouble(*(Single*)((Byte*)From + 124)) * (BradetoDbStdBase.cm4);
        prof.J = FloatToDouble(*(Single*)((Byte*)From + 128)) * (BradetoDbStdBase.cm4);
        prof.Zx = FloatToDouble(*(Single*)((Byte*)From + 104)) * (BradetoDbStdBase.cm3);
        prof.Zy = FloatToDouble(*(Single*)((Byte*)From + 108)) * (BradetoDbStdBase.cm3);
        prof.Per = FloatToDouble(*(Single*)((Byte*)From + 4)) * (BradetoDbStdBase.cm);
        prof.AstmGrp = *(Int16*)((Byte*)From + 148);
    }
    /// <summary>
    /// Inverse of ConvertToProf: the same slots and factors.
    /// </summary>
    protected override
        unsafe
        void ConvertFromProf(BradetoProfileStdBase From, BradetoProfData2* To)
    {
        // Offset 12 receives (Bf + Bfn - Tw) / cm, which undoes the derivation in ConvertToProf.
        // If Bf, Bfn and Tw divide by cm to 12.5, 8 and 0.5, the value written is 20. All writes
        // narrow to Single, and offsets not listed keep their earlier bytes.
        BradetoProfileZ prof = (BradetoProfileZ)(From);
        *(Single*)((Byte*)To + 8) = (Single)(prof.H / (BradetoDbStdBase.cm));
        *(Single*)((Byte*)To + 24) = (Single)(prof.Tw / (BradetoDbStdBase.cm));
        *(Single*)((Byte*)To + 12) = (Single)((prof.Bf + prof.Bfn - prof.Tw) / (BradetoDbStdBase.cm));
        *(Single*)((Byte*)To + 16) = (Single)(prof.Bfn / (BradetoDbStdBase.cm));
        *(Single*)((Byte*)To + 112) = (Single)(prof.Lt / (BradetoDbStdBase.cm));
        *(Single*)((Byte*)To + 116) = (Single)(prof.Lb / (BradetoDbStdBase.cm));
        *(Single*)((Byte*)To + 44) = (Single)(prof.R / (BradetoDbStdBase.cm));
        *(Single*)To = (Single)(prof.Wt / (BradetoDbStdBase.kNcm));
        *(Single*)((Byte*)To + 68) = (Single)(prof.A / (BradetoDbStdBase.cm2));
        *(Single*)((Byte*)To + 80) = (Single)(prof.Xo / (BradetoDbStdBase.cm));
        *(Single*)((Byte*)To + 60) = (Single)(prof.Yo / (BradetoDbStdBase.cm));
        *(Single*)((Byte*)To + 72) = (Single)(prof.Ix / (BradetoDbStdBase.cm4));
        *(Single*)((Byte*)To + 76) = (Single)(prof.Iy / (BradetoDbStdBase.cm4));
        *(Single*)((Byte*)To + 124) = (Single)(prof.Iv / (BradetoDbStdBase.cm4));
        *(Single*)((Byte*)To + 128) = (Single)(prof.J / (BradetoDbStdBase.cm4));
        *(Single*)((Byte*)To + 104) = (Single)(prof.Zx / (BradetoDbStdBase.cm3));
        *(Single*)((Byte*)To + 108) = (Single)(prof.Zy / (BradetoDbStdBase.cm3));
        *(Single*)((Byte*)To + 4) = (Single)(prof.Per / (BradetoDbStdBase.cm));
        *(Int16*)((Byte*)To + 148) = prof.AstmGrp;
    }
    protected override
        int GetImgListIcon()
    {
        return 17;
    }
    protected override
        unsafe
        void ConvertProfToDims(BradetoProfData2* Src, BradetoProfDims* Dst)
    {
        // The base call comes first, so these two assignments are the last writes to db_w_n and
        // db_t_1. The raw Singles at offsets 16 and 116 are multiplied by 10f with no unit factor.
        // For example, a raw 4 at offset 116 gives db_t_1 = 40.
        base.ConvertProfToDims(Src, Dst);
        Dst->db_w_n = *(Single*)((Byte*)Src + 16) * 10f;
        Dst->db_t_1 = *(Single*)((Byte*)Src + 116) * 10f;
    }
}
}//namespace Bradeto
