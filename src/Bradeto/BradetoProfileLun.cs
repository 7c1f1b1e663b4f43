/*
 * Holds an unequal-leg angle entry as twenty-one Double values and an Int16 group, and copies it
 * between that object and a raw BradetoProfData2 record at fixed byte offsets. On the way in,
 * every Double except tgA is multiplied by a BradetoDbStdBase factor, and on the way out it is
 * divided by the same factor. tgA and the Int16 group are copied without any factor.
 * ConvertProfToDims lets the base fill a BradetoProfDims first and then overwrites two of its
 * fields from offsets 16 and 20. The factory overrides and the converter casts must all name
 * BradetoProfileLun.
 */
using System;
using static Module1;
using System.Windows.Forms;

namespace Bradeto
{
/// <summary>
/// Unequal-leg angle record with two leg lengths, H and Bf, and principal-axis data; values are in
/// display units after BradetoDbStdLun.ConvertToProf.
/// </summary>
[SerializableAttribute]
internal class BradetoProfileLun : BradetoProfileStdBase
{
    /// <summary>
    /// View numbers run from 1 to 22 in declaration order. Each Units category matches the factor
    /// ConvertToProf applies: Dimensions and Properties1 with cm, Properties2 with cm2, Properties3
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
    /// Tw is read at offset 24 and Tf at offset 20. Bf shares offset 16 with Bf in BradetoDbStdLeq,
    /// and H shares offset 8 with H in BradetoDbStdI.
    /// </summary>
    [ViewAttribute(3, 269)]
    [Units("Cross Section", "Dimensions")]
    public
        Double
        Tw
    {
        get { return m_Tw; }
        set { m_Tw = value; }
    }
    [ViewAttribute(4, 270)]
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
    /// <summary>
    /// Xo is read at offset 80 and Yo at offset 60, and both are scaled by the length factor cm.
    /// </summary>
    [ViewAttribute(9, 262)]
    [Units("Cross Section", "Properties1")]
    public
        Double
        Xo
    {
        get { return m_Xo; }
        set { m_Xo = value; }
    }
    [ViewAttribute(10, 271)]
    [Units("Cross Section", "Properties1")]
    public
        Double
        Yo
    {
        get { return m_Yo; }
        set { m_Yo = value; }
    }
    [ViewAttribute(11, 218)]
    [Units("Cross Section", "Properties4")]
    public
        Double
        Ix
    {
        get { return m_Ix; }
        set { m_Ix = value; }
    }
    [ViewAttribute(12, 219)]
    [Units("Cross Section", "Properties4")]
    public
        Double
        Iy
    {
        get { return m_Iy; }
        set { m_Iy = value; }
    }
    /// <summary>
    /// Iv comes from offset 124, the same slot BradetoDbStdLeq reads for its Iv.
    /// </summary>
    [ViewAttribute(13, 266)]
    [Units("Cross Section", "Properties4")]
    public
        Double
        Iv
    {
        get { return m_Iv; }
        set { m_Iv = value; }
    }
    [ViewAttribute(14, 256)]
    [Units("Cross Section", "Properties4")]
    public
        Double
        J
    {
        get { return m_J; }
        set { m_J = value; }
    }
    [ViewAttribute(15, 222)]
    [Units("Cross Section", "Properties3")]
    public
        Double
        S
    {
        get { return m_S; }
        set { m_S = value; }
    }
    [ViewAttribute(16, 223)]
    [Units("Cross Section", "Properties3")]
    public
        Double
        Sy
    {
        get { return m_Sy; }
        set { m_Sy = value; }
    }
    [ViewAttribute(17, 225, "Sf")]
    [Units("Cross Section", "Properties3")]
    public
        Double
        Snp
    {
        get { return m_Snp; }
        set { m_Snp = value; }
    }
    [ViewAttribute(18, 226)]
    [Units("Cross Section", "Properties3")]
    public
        Double
        Zx
    {
        get { return m_Zx; }
        set { m_Zx = value; }
    }
    [ViewAttribute(19, 227)]
    [Units("Cross Section", "Properties3")]
    public
        Double
        Zy
    {
        get { return m_Zy; }
        set { m_Zy = value; }
    }
    /// <summary>
    /// tgA has no Units attribute because neither converter scales it.
    /// </summary>
    [ViewAttribute(20, 272, 273)]
    public
        Double
        tgA
    {
        get { return m_tgA; }
        set { m_tgA = value; }
    }
    [ViewAttribute(21, 0, 258)]
    [Units("Cross Section", "Properties1")]
    public
        Double
        Per
    {
        get { return m_Per; }
        set { m_Per = value; }
    }
    [ViewAttribute(22, 259, 260)]
    public
        Int16
        AstmGrp
    {
        get { return m_AstmGrp; }
        set { m_AstmGrp = value; }
    }

    /// <summary>
    /// This returns the same m_AstmGrp field that the AstmGrp property and SetAstmGroup write.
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
    /// These fields hold converted values, except m_tgA, which holds the table value unchanged.
    /// Serialization marked by SerializableAttribute works on these fields rather than on the
    /// properties.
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
        m_Xo,
        m_Yo,
        m_Ix,
        m_Iy,
        m_Iv,
        m_J,
        m_S,
        m_Sy,
        m_Snp,
        m_Zx,
        m_Zy,
        m_tgA,
        m_Per;
    Int16
        m_AstmGrp;
}

internal class
    BradetoDbStdLun :
BradetoDbStdBaseNoRope
{
    /// <summary>
    /// constructed remains false only if setting eProfType to sptLun throws. In that case the
    /// finally block disposes through base.Dispose(true) before the exception propagates.
    /// </summary>
    public BradetoDbStdLun()
    {
        bool constructed = false;
        try
        {
            Notes.eProfType = Bradeto.BradetoProfEnum.sptLun;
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
        // Both converters cast to BradetoProfileLun, so this must return that type, or the cast
        // throws InvalidCastException.
        return new BradetoProfileLun();
    }
    protected override
        void
    CreateNewProfContainer()
    {
        // The list element type must agree with GetProfType and CreateNewProf.
        m_Profs
            = new SortableBindingList<BradetoProfileLun>
                (bAllowEdit.Ref);
    }
    protected override Type GetProfType()
    {
        return typeof(BradetoProfileLun);
    }
    protected override
        Int32
    GetPicIdb()
    {
        return 339;
    }
    protected override
        unsafe
        void ConvertToProf(BradetoProfData2* From, BradetoProfileStdBase To)
    {
        // From must cover at least 150 bytes, up to the Int16 at offset 148. Each line reads From
        // directly and never another property, so the assignment order does not matter. For
        // example, Singles of 10 at offset 8 and 7.5 at offset 16 give H = 10 * cm and Bf = 7.5 *
        // cm.
        BradetoProfileLun prof = (BradetoProfileLun)(To);
        prof.H = FloatToDouble(*(Single*)((Byte*)From + 8)) * (BradetoDbStdBase.cm);
        prof.Tw = FloatToDouble(*(Single*)((Byte*)From + 24)) * (BradetoDbStdBase.cm);
        prof.Bf = FloatToDouble(*(Single*)((Byte*)From + 16)) * (BradetoDbStdBase.cm);
        prof.Tf = FloatToDouble(*(Single*)((Byte*)From + 20)) * (BradetoDbStdBase.cm);
        prof.R = FloatToDouble(*(Single*)((Byte*)From + 44)) * (BradetoDbStdBase.cm);
        prof.Rbf = FloatToDouble(*(Single*)((Byte*)From + 48)) * (BradetoDbStdBase.cm);
        prof.Wt = FloatToDouble(*(Single*)From) * (BradetoDbStdBase.kNcm);
        prof.A = FloatToDouble(*(Single*)((Byte*)From + 68)) * (BradetoDbStdBase.cm2);
        prof.Xo = FloatToDouble(*(Single*)((Byte*)From + 80)) * (BradetoDbStdBase.cm);
        prof.Yo = FloatToDouble(*(Single*)((Byte*)From + 60)) * (BradetoDbStdBase.cm);
        prof.Ix = FloatToDouble(*(Single*)((Byte*)From + 72)) * (BradetoDbStdBase.cm4);
        prof.Iy = FloatToDouble(*(Single*)((Byte*)From + 76)) * (BradetoDbStdBase.cm4);
        prof.Iv = FloatToDouble(*(Single*)((Byte*)From + 124)) * (BradetoDbStdBase.cm4);
        prof.J = FloatToDouble(*(Single*)((Byte*)From + 128)) * (BradetoDbStdBase.cm4);
        prof.S = FloatToDouble(*(Single*)((Byte*)From + 88)) * (BradetoDbStdBase.cm3);
        prof.Sy = FloatToDouble(*(Single*)((Byte*)From + 92)) * (BradetoDbStdBase.cm3);
        prof.Snp = FloatToDouble(*(Single*)((Byte*)From + 100)) * (BradetoDbStdBase.cm3);
        prof.Zx = FloatToDouble(*(Single*)((Byte*)From + 104)) * (BradetoDbStdBase.cm3);
        prof.Zy = FloatToDouble(*(Single*)((Byte*)From + 108)) * (BradetoDbStdBase.cm3);
        // This is the only Single here stored without a unit factor, which matches the plain
        // (Single) cast in ConvertFromProf. A table value of 0.25 becomes a tgA of 0.25.
        prof.tgA = FloatToDouble(*(Single*)((Byte*)From + 64));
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
        // Each scaled value is divided by its factor and narrowed to Single, and tgA is narrowed
        // without division. Writes go to the same offsets ConvertToProf reads, and other bytes of
        // To keep their earlier contents.
        BradetoProfileLun prof = (BradetoProfileLun)(From);
        *(Single*)((Byte*)To + 8) = (Single)(prof.H / (BradetoDbStdBase.cm));
        *(Single*)((Byte*)To + 24) = (Single)(prof.Tw / (BradetoDbStdBase.cm));
        *(Single*)((Byte*)To + 16) = (Single)(prof.Bf / (BradetoDbStdBase.cm));
        *(Single*)((Byte*)To + 20) = (Single)(prof.Tf / (BradetoDbStdBase.cm));
        *(Single*)((Byte*)To + 44) = (Single)(prof.R / (BradetoDbStdBase.cm));
        *(Single*)((Byte*)To + 48) = (Single)(prof.Rbf / (BradetoDbStdBase.cm));
        *(Single*)To = (Single)(prof.Wt / (BradetoDbStdBase.kNcm));
        *(Single*)((Byte*)To + 68) = (Single)(prof.A / (BradetoDbStdBase.cm2));
        *(Single*)((Byte*)To + 80) = (Single)(prof.Xo / (BradetoDbStdBase.cm));
        *(Single*)((Byte*)To + 60) = (Single)(prof.Yo / (BradetoDbStdBase.cm));
        *(Single*)((Byte*)To + 72) = (Single)(prof.Ix / (BradetoDbStdBase.cm4));
        *(Single*)((Byte*)To + 76) = (Single)(prof.Iy / (BradetoDbStdBase.cm4));
        *(Single*)((Byte*)To + 124) = (Single)(prof.Iv / (BradetoDbStdBase.cm4));
        *(Single*)((Byte*)To + 128) = (Single)(prof.J / (BradetoDbStdBase.cm4));
        *(Single*)((Byte*)To + 88) = (Single)(prof.S / (BradetoDbStdBase.cm3));
        *(Single*)((Byte*)To + 92) = (Single)(prof.Sy / (BradetoDbStdBase.cm3));
        *(Single*)((Byte*)To + 100) = (Single)(prof.Snp / (BradetoDbStdBase.cm3));
        *(Single*)((Byte*)To + 104) = (Single)(prof.Zx / (BradetoDbStdBase.cm3));
        *(Single*)((Byte*)To + 108) = (Single)(prof.Zy / (BradetoDbStdBase.cm3));
        *(Single*)((Byte*)To + 64) = (Single)prof.tgA;
        *(Single*)((Byte*)To + 4) = (Single)(prof.Per / (BradetoDbStdBase.cm));
        *(Int16*)((Byte*)To + 148) = prof.AstmGrp;
    }
    protected override int GetImgListIcon()
    {
        return 6;
    }
    /// <summary>
    /// The flange (the leg Bf) keeps its width and thickness in slots 4 and 5, in millimetres.
    /// </summary>
    protected override
        unsafe
        void ConvertProfToDims(BradetoProfData2* Src, BradetoProfDims* Dst)
    {
        // Only db_w and db_s_f are replaced here. db_h and db_s_w keep whatever the base wrote,
        // whereas BradetoDbStdLeq overwrites all four. For example, a raw 7.5 at offset 16 gives
        // db_w = 75.
        base.ConvertProfToDims(Src, Dst);
        Dst->db_w = *(Single*)((Byte*)Src + 16) * 10f;
        Dst->db_s_f = *(Single*)((Byte*)Src + 20) * 10f;
    }
}
}//namespace Bradeto
