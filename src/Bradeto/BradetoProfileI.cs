/*
 * Holds one profile entry as eighteen Double values and an Int16 group, and moves it to and from a
 * raw BradetoProfData2 record. BradetoDbStdI.ConvertToProf reads each value as a Single at a fixed
 * byte offset, widens it with FloatToDouble and multiplies it by a BradetoDbStdBase unit factor.
 * ConvertFromProf divides by the same factor and narrows the result back to Single at the same
 * offset. CreateNewProf, CreateNewProfContainer and GetProfType all name BradetoProfileI, and both
 * converters cast to it, so these four places must change together.
 */
using System;
using static Module1;
using System.Windows.Forms;

namespace Bradeto
{
[SerializableAttribute]
internal class BradetoProfileI : BradetoProfileStdBase
{
    /// <summary>
    /// The first ViewAttribute argument runs from 1 to 19 in declaration order. Each Units category
    /// matches the factor ConvertToProf uses for that property: Dimensions and Properties1 with cm,
    /// Properties2 with cm2, Properties3 with cm3, Properties4 with cm4, Properties6 with cm6, and
    /// LinearWt with kNcm.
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
    [ViewAttribute(2, 203)]
    [Units("Cross Section", "Dimensions")]
    public
        Double
        Bf
    {
        get { return m_Bf; }
        set { m_Bf = value; }
    }
    [ViewAttribute(3, 206)]
    [Units("Cross Section", "Dimensions")]
    public
        Double
        Tw
    {
        get { return m_Tw; }
        set { m_Tw = value; }
    }
    [ViewAttribute(4, 207)]
    [Units("Cross Section", "Dimensions")]
    public
        Double
        Tf
    {
        get { return m_Tf; }
        set { m_Tf = value; }
    }
    [ViewAttribute(5, 211)]
    [Units("Cross Section", "Dimensions")]
    public
        Double
        R
    {
        get { return m_R; }
        set { m_R = value; }
    }
    [ViewAttribute(6, 212, "r")]
    [Units("Cross Section", "Dimensions")]
    public
        Double
        Rbf
    {
        get { return m_Rbf; }
        set { m_Rbf = value; }
    }
    [ViewAttribute(7, 217)]
    [Units("Cross Section", "Properties2")]
    public
        Double
        A
    {
        get { return m_A; }
        set { m_A = value; }
    }
    [ViewAttribute(8, 200)]
    [Units("Cross Section", "LinearWt")]
    public
        Double
        Wt
    {
        get { return m_Wt; }
        set { m_Wt = value; }
    }
    [ViewAttribute(9, 218)]
    [Units("Cross Section", "Properties4")]
    public
        Double
        Ix
    {
        get { return m_Ix; }
        set { m_Ix = value; }
    }
    [ViewAttribute(10, 219)]
    [Units("Cross Section", "Properties4")]
    public
        Double
        Iy
    {
        get { return m_Iy; }
        set { m_Iy = value; }
    }
    [ViewAttribute(11, 256)]
    [Units("Cross Section", "Properties4")]
    public
        Double
        J
    {
        get { return m_J; }
        set { m_J = value; }
    }
    [ViewAttribute(12, 222)]
    [Units("Cross Section", "Properties3")]
    public
        Double
        S
    {
        get { return m_S; }
        set { m_S = value; }
    }
    [ViewAttribute(13, 223)]
    [Units("Cross Section", "Properties3")]
    public
        Double
        Sy
    {
        get { return m_Sy; }
        set { m_Sy = value; }
    }
    [ViewAttribute(14, 224, "Sf")]
    [Units("Cross Section", "Properties3")]
    public
        Double
        Svp
    {
        get { return m_Svp; }
        set { m_Svp = value; }
    }
    [ViewAttribute(15, 226)]
    [Units("Cross Section", "Properties3")]
    public
        Double
        Zx
    {
        get { return m_Zx; }
        set { m_Zx = value; }
    }
    [ViewAttribute(16, 227)]
    [Units("Cross Section", "Properties3")]
    public
        Double
        Zy
    {
        get { return m_Zy; }
        set { m_Zy = value; }
    }
    [ViewAttribute(17, 257)]
    [Units("Cross Section", "Properties6")]
    public
        Double
        Cw
    {
        get { return m_Cw; }
        set { m_Cw = value; }
    }
    /// <summary>
    /// Per is read at byte offset 4, right after Wt at offset 0, and is scaled by the length factor
    /// cm like the Dimensions values.
    /// </summary>
    [ViewAttribute(18, 0, 258)]
    [Units("Cross Section", "Properties1")]
    public
        Double
        Per
    {
        get { return m_Per; }
        set { m_Per = value; }
    }
    /// <summary>
    /// AstmGrp has no Units attribute because it is an Int16 copied to and from offset 148 without
    /// any factor.
    /// </summary>
    [ViewAttribute(19, 259, 260)]
    public
        Int16
        AstmGrp
    {
        get { return m_AstmGrp; }
        set { m_AstmGrp = value; }
    }

    /// <summary>
    /// GetAstmGroup and SetAstmGroup use the same m_AstmGrp field as the AstmGrp property, so a
    /// value set one way is read back the other way.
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
    /// These fields hold the converted values, not the raw table Singles. Serialization marked by
    /// SerializableAttribute works on these fields rather than on the properties.
    /// </summary>
    Double
        m_H,
        m_Bf,
        m_Tw,
        m_Tf,
        m_R,
        m_Rbf,
        m_A,
        m_Wt,
        m_Ix,
        m_Iy,
        m_J,
        m_S,
        m_Sy,
        m_Svp,
        m_Zx,
        m_Zy,
        m_Cw,
        m_Per;
    Int16
        m_AstmGrp;
}

internal class
    BradetoDbStdI :
BradetoDbStdBaseNoRope
{
    /// <summary>
    /// constructed stays false only if assigning sptI to Notes.eProfType throws. In that case
    /// finally calls base.Dispose(true) before the exception leaves the constructor. When the
    /// assignment succeeds, the finally block does nothing.
    /// </summary>
    public BradetoDbStdI()
    {
        bool constructed = false;
        try
        {
            Notes.eProfType = Bradeto.BradetoProfEnum.sptI;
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
    /// <summary>
    /// Returns a profile whose fields are all zero, ready to be filled. ConvertToProf and
    /// ConvertFromProf cast their profile argument to BradetoProfileI and throw
    /// InvalidCastException for any other type.
    /// </summary>
    protected override
        BradetoProfileStdBase
    CreateNewProf()
    {
        return new BradetoProfileI();
    }
    protected override
        void
    CreateNewProfContainer()
    {
        // The element type of the list has to agree with GetProfType and CreateNewProf.
        // bAllowEdit.Ref is passed unchanged to the SortableBindingList constructor.
        m_Profs
            = new SortableBindingList<BradetoProfileI>
                (bAllowEdit.Ref);
    }
    protected override Type GetProfType()
    {
        return typeof(BradetoProfileI);
    }
    protected override
        Int32
    GetPicIdb()
    {
        return 335;
    }
    protected override
        unsafe
        void ConvertToProf(BradetoProfData2* From, BradetoProfileStdBase To)
    {
        // From must point to at least 150 bytes, because the last read is an Int16 at offset 148.
        // Each line reads only From, so the order of the assignments does not matter. For example,
        // a Single of 30 at offset 8 gives H = 30 * cm. Wt is the only value read at offset 0 and
        // the only one scaled by kNcm.
        BradetoProfileI prof = (BradetoProfileI)(To);
        prof.H = FloatToDouble(*(Single*)((Byte*)From + 8)) * (BradetoDbStdBase.cm);
        prof.Bf = FloatToDouble(*(Single*)((Byte*)From + 12)) * (BradetoDbStdBase.cm);
        prof.Tw = FloatToDouble(*(Single*)((Byte*)From + 24)) * (BradetoDbStdBase.cm);
        prof.Tf = FloatToDouble(*(Single*)((Byte*)From + 28)) * (BradetoDbStdBase.cm);
        prof.R = FloatToDouble(*(Single*)((Byte*)From + 44)) * (BradetoDbStdBase.cm);
        prof.Rbf = FloatToDouble(*(Single*)((Byte*)From + 48)) * (BradetoDbStdBase.cm);
        prof.Wt = FloatToDouble(*(Single*)From) * (BradetoDbStdBase.kNcm);
        prof.A = FloatToDouble(*(Single*)((Byte*)From + 68)) * (BradetoDbStdBase.cm2);
        prof.Ix = FloatToDouble(*(Single*)((Byte*)From + 72)) * (BradetoDbStdBase.cm4);
        prof.Iy = FloatToDouble(*(Single*)((Byte*)From + 76)) * (BradetoDbStdBase.cm4);
        prof.J = FloatToDouble(*(Single*)((Byte*)From + 128)) * (BradetoDbStdBase.cm4);
        prof.S = FloatToDouble(*(Single*)((Byte*)From + 88)) * (BradetoDbStdBase.cm3);
        prof.Sy = FloatToDouble(*(Single*)((Byte*)From + 92)) * (BradetoDbStdBase.cm3);
        prof.Svp = FloatToDouble(*(Single*)((Byte*)From + 96)) * (BradetoDbStdBase.cm3);
        prof.Zx = FloatToDouble(*(Single*)((Byte*)From + 104)) * (BradetoDbStdBase.cm3);
        prof.Zy = FloatToDouble(*(Single*)((Byte*)From + 108)) * (BradetoDbStdBase.cm3);
        prof.Cw = FloatToDouble(*(Single*)((Byte*)From + 140)) * (BradetoDbStdBase.cm6);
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
        // Every write below divides by the factor ConvertToProf multiplied by, then narrows to
        // Single. A Double set through a property can therefore lose precision here: an H of 30 *
        // cm writes 30 at offset 8. Bytes of To that are not written here keep their earlier
        // contents.
        BradetoProfileI prof = (BradetoProfileI)(From);
        *(Single*)((Byte*)To + 8) = (Single)(prof.H / (BradetoDbStdBase.cm));
        *(Single*)((Byte*)To + 12) = (Single)(prof.Bf / (BradetoDbStdBase.cm));
        *(Single*)((Byte*)To + 24) = (Single)(prof.Tw / (BradetoDbStdBase.cm));
        *(Single*)((Byte*)To + 28) = (Single)(prof.Tf / (BradetoDbStdBase.cm));
        *(Single*)((Byte*)To + 44) = (Single)(prof.R / (BradetoDbStdBase.cm));
        *(Single*)((Byte*)To + 48) = (Single)(prof.Rbf / (BradetoDbStdBase.cm));
        *(Single*)To = (Single)(prof.Wt / (BradetoDbStdBase.kNcm));
        *(Single*)((Byte*)To + 68) = (Single)(prof.A / (BradetoDbStdBase.cm2));
        *(Single*)((Byte*)To + 72) = (Single)(prof.Ix / (BradetoDbStdBase.cm4));
        *(Single*)((Byte*)To + 76) = (Single)(prof.Iy / (BradetoDbStdBase.cm4));
        *(Single*)((Byte*)To + 128) = (Single)(prof.J / (BradetoDbStdBase.cm4));
        *(Single*)((Byte*)To + 88) = (Single)(prof.S / (BradetoDbStdBase.cm3));
        *(Single*)((Byte*)To + 92) = (Single)(prof.Sy / (BradetoDbStdBase.cm3));
        *(Single*)((Byte*)To + 96) = (Single)(prof.Svp / (BradetoDbStdBase.cm3));
        *(Single*)((Byte*)To + 104) = (Single)(prof.Zx / (BradetoDbStdBase.cm3));
        *(Single*)((Byte*)To + 108) = (Single)(prof.Zy / (BradetoDbStdBase.cm3));
        *(Single*)((Byte*)To + 140) = (Single)(prof.Cw / (BradetoDbStdBase.cm6));
        *(Single*)((Byte*)To + 4) = (Single)(prof.Per / (BradetoDbStdBase.cm));
        *(Int16*)((Byte*)To + 148) = prof.AstmGrp;
    }
    protected override int GetImgListIcon()
    {
        return 3;
    }
}
}//namespace Bradeto
