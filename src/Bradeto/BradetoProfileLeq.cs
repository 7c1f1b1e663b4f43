/*
 * Holds an equal-leg angle entry as fourteen Double values and an Int16 group, and copies it
 * between that object and a raw BradetoProfData2 record. The copy uses fixed byte offsets and the
 * same BradetoDbStdBase factors as the other profile classes. There are no H or Tw values. Bf and
 * Tf come from offsets 16 and 20, where BradetoDbStdI reads Bf and Tf at 12 and 28.
 * ConvertProfToDims uses offsets 16 and 20 again, each feeding two dimension fields. The factory
 * overrides and the converter casts all name BradetoProfileLeq.
 */
using System;
using static Module1;
using System.Windows.Forms;

namespace Bradeto
{
/// <summary>
/// Equal-leg angle record; every value is already scaled to display units by
/// BradetoDbStdLeq.ConvertToProf, so setters take converted numbers, not raw table floats.
/// </summary>
[SerializableAttribute]
internal class
    BradetoProfileLeq :
BradetoProfileStdBase
{
    /// <summary>
    /// View numbers run from 1 to 15 in declaration order. Every Units category matches the factor
    /// in ConvertToProf: Dimensions and Properties1 with cm, Properties2 with cm2, Properties3 with
    /// cm3, Properties4 with cm4, and LinearWt with kNcm.
    /// </summary>
    [ViewAttribute(1, 203)]
    [Units("Cross Section", "Dimensions")]
    public
        Double
        Bf
    {
        get { return m_Bf; }
        set { m_Bf = value; }
    }
    [ViewAttribute(2, 207)]
    [Units("Cross Section", "Dimensions")]
    public
        Double
        Tf
    {
        get { return m_Tf; }
        set { m_Tf = value; }
    }
    [ViewAttribute(3, 211)]
    [Units("Cross Section", "Dimensions")]
    public
        Double
        R
    {
        get { return m_R; }
        set { m_R = value; }
    }
    [ViewAttribute(4, 212, "r")]
    [Units("Cross Section", "Dimensions")]
    public
        Double
        Rbf
    {
        get { return m_Rbf; }
        set { m_Rbf = value; }
    }
    [ViewAttribute(5, 217)]
    [Units("Cross Section", "Properties2")]
    public
        Double
        A
    {
        get { return m_A; }
        set { m_A = value; }
    }
    [ViewAttribute(6, 200)]
    [Units("Cross Section", "LinearWt")]
    public
        Double
        Wt
    {
        get { return m_Wt; }
        set { m_Wt = value; }
    }
    /// <summary>
    /// Zo is read at offset 80 with the length factor cm. BradetoDbStdLun and BradetoDbStdZ read Xo
    /// at that same offset.
    /// </summary>
    [ViewAttribute(7, 264)]
    [Units("Cross Section", "Properties1")]
    public
        Double
        Zo
    {
        get { return m_Zo; }
        set { m_Zo = value; }
    }
    [ViewAttribute(8, 265)]
    [Units("Cross Section", "Properties4")]
    public
        Double
        I
    {
        get { return m_I; }
        set { m_I = value; }
    }
    /// <summary>
    /// Iv comes from offset 124, a slot that BradetoDbStdI does not read.
    /// </summary>
    [ViewAttribute(9, 266)]
    [Units("Cross Section", "Properties4")]
    public
        Double
        Iv
    {
        get { return m_Iv; }
        set { m_Iv = value; }
    }
    [ViewAttribute(10, 256)]
    [Units("Cross Section", "Properties4")]
    public
        Double
        J
    {
        get { return m_J; }
        set { m_J = value; }
    }
    [ViewAttribute(11, 274)]
    [Units("Cross Section", "Properties3")]
    public
        Double
        S
    {
        get { return m_S; }
        set { m_S = value; }
    }
    /// <summary>
    /// Snp comes from offset 100, while BradetoProfileI reads Svp from offset 96. Both use the cm3
    /// factor.
    /// </summary>
    [ViewAttribute(12, 225, "Sf")]
    [Units("Cross Section", "Properties3")]
    public
        Double
        Snp
    {
        get { return m_Snp; }
        set { m_Snp = value; }
    }
    [ViewAttribute(13, 267)]
    [Units("Cross Section", "Properties3")]
    public
        Double
        Z
    {
        get { return m_Z; }
        set { m_Z = value; }
    }
    [ViewAttribute(14, 0, 258)]
    [Units("Cross Section","Properties1")]
    public
        Double
        Per
    {
        get { return m_Per; }
        set { m_Per = value; }
    }
    [ViewAttribute(15, 259, 260)]
    public
        Int16
        AstmGrp
    {
        get { return m_AstmGrp; }
        set { m_AstmGrp = value; }
    }

    /// <summary>
    /// This reads the same m_AstmGrp field that the AstmGrp property and SetAstmGroup use.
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
    /// These fields store values after unit scaling. Serialization marked by SerializableAttribute
    /// works on these fields rather than on the properties.
    /// </summary>
    Double
        m_Bf,
        m_Tf,
        m_R,
        m_Rbf,
        m_A,
        m_Wt,
        m_Zo,
        m_I,
        m_Iv,
        m_J,
        m_S,
        m_Snp,
        m_Z,
        m_Per;
    Int16
        m_AstmGrp;
}

internal class
    BradetoDbStdLeq :
BradetoDbStdBaseNoRope
{
    /// <summary>
    /// This follows the same guarded pattern as BradetoDbStdI: base.Dispose(true) runs only if
    /// setting eProfType to sptLeq throws.
    /// </summary>
    public BradetoDbStdLeq()
    {
        bool constructed = false;
        try
        {
            Notes.eProfType = Bradeto.BradetoProfEnum.sptLeq;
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
        // The new profile starts with every field at zero. Both converters cast to
        // BradetoProfileLeq and throw InvalidCastException for any other type.
        return new BradetoProfileLeq();
    }
    protected override
        void
    CreateNewProfContainer()
    {
        // The list element type must match GetProfType and CreateNewProf.
        m_Profs
            = new SortableBindingList<BradetoProfileLeq>
                (bAllowEdit.Ref);
    }
    protected override Type GetProfType()
    {
        return typeof(BradetoProfileLeq);
    }
    protected override
        Int32
    GetPicIdb()
    {
        return 338;
    }
    /// <summary>
    /// Reads one raw table entry through fixed byte offsets into BradetoProfData2; each offset
    /// must match the native layout, and every field is a Single except the Int16 group at 148.
    /// </summary>
    protected override
        unsafe
        void ConvertToProf(BradetoProfData2* From, BradetoProfileStdBase To)
    {
        // From must cover at least 150 bytes, since the last read is the Int16 at offset 148.
        // Offsets 8, 12, 24 and 28, which BradetoDbStdI reads for H, Bf, Tw and Tf, are not read
        // here. For example, a Single of 5 at offset 16 gives Bf = 5 * cm.
        BradetoProfileLeq prof = (BradetoProfileLeq)(To);
        prof.Bf = FloatToDouble(*(Single*)((Byte*)From + 16)) * (BradetoDbStdBase.cm);
        prof.Tf = FloatToDouble(*(Single*)((Byte*)From + 20)) * (BradetoDbStdBase.cm);
        prof.R = FloatToDouble(*(Single*)((Byte*)From + 44)) * (BradetoDbStdBase.cm);
        prof.Rbf = FloatToDouble(*(Single*)((Byte*)From + 48)) * (BradetoDbStdBase.cm);
        prof.Wt = FloatToDouble(*(Single*)From) * (BradetoDbStdBase.kNcm);
        prof.A = FloatToDouble(*(Single*)((Byte*)From + 68)) * (BradetoDbStdBase.cm2);
        prof.I = FloatToDouble(*(Single*)((Byte*)From + 72)) * (BradetoDbStdBase.cm4);
        prof.Iv = FloatToDouble(*(Single*)((Byte*)From + 124)) * (BradetoDbStdBase.cm4);
        prof.J = FloatToDouble(*(Single*)((Byte*)From + 128)) * (BradetoDbStdBase.cm4);
        prof.S = FloatToDouble(*(Single*)((Byte*)From + 88)) * (BradetoDbStdBase.cm3);
        prof.Snp = FloatToDouble(*(Single*)((Byte*)From + 100)) * (BradetoDbStdBase.cm3);
        prof.Z = FloatToDouble(*(Single*)((Byte*)From + 104)) * (BradetoDbStdBase.cm3);
        prof.Per = FloatToDouble(*(Single*)((Byte*)From + 4)) * (BradetoDbStdBase.cm);
        prof.Zo = FloatToDouble(*(Single*)((Byte*)From + 80)) * (BradetoDbStdBase.cm);
        // The group is copied as raw Int16 with no FloatToDouble call and no unit factor.
        prof.AstmGrp = *(Int16*)((Byte*)From + 148);
    }
    /// <summary>
    /// Inverse of ConvertToProf: the same slots and factors.
    /// </summary>
    protected override
        unsafe
        void ConvertFromProf(BradetoProfileStdBase From, BradetoProfData2* To)
    {
        // Each write divides by the factor ConvertToProf used and narrows to Single, so some
        // precision can be lost. For example, a Bf of 5 * cm writes 5 back at offset 16. Offsets
        // not written here keep their earlier bytes in To.
        BradetoProfileLeq prof = (BradetoProfileLeq)(From);
        *(Single*)((Byte*)To + 16) = (Single)(prof.Bf / (BradetoDbStdBase.cm));
        *(Single*)((Byte*)To + 20) = (Single)(prof.Tf / (BradetoDbStdBase.cm));
        *(Single*)((Byte*)To + 44) = (Single)(prof.R / (BradetoDbStdBase.cm));
        *(Single*)((Byte*)To + 48) = (Single)(prof.Rbf / (BradetoDbStdBase.cm));
        *(Single*)To = (Single)(prof.Wt / (BradetoDbStdBase.kNcm));
        *(Single*)((Byte*)To + 68) = (Single)(prof.A / (BradetoDbStdBase.cm2));
        *(Single*)((Byte*)To + 72) = (Single)(prof.I / (BradetoDbStdBase.cm4));
        *(Single*)((Byte*)To + 124) = (Single)(prof.Iv / (BradetoDbStdBase.cm4));
        *(Single*)((Byte*)To + 128) = (Single)(prof.J / (BradetoDbStdBase.cm4));
        *(Single*)((Byte*)To + 88) = (Single)(prof.S / (BradetoDbStdBase.cm3));
        *(Single*)((Byte*)To + 100) = (Single)(prof.Snp / (BradetoDbStdBase.cm3));
        *(Single*)((Byte*)To + 104) = (Single)(prof.Z / (BradetoDbStdBase.cm3));
        *(Single*)((Byte*)To + 4) = (Single)(prof.Per / (BradetoDbStdBase.cm));
        *(Single*)((Byte*)To + 80) = (Single)(prof.Zo / (BradetoDbStdBase.cm));
        *(Int16*)((Byte*)To + 148) = prof.AstmGrp;
    }
    protected override int GetImgListIcon()
    {
        return 5;
    }
    /// <summary>
    /// Both legs are Bf wide and Tf thick (slots 4 and 5), in millimetres.
    /// </summary>
    protected override
        unsafe
        void ConvertProfToDims(BradetoProfData2* Src, BradetoProfDims* Dst)
    {
        // The base call comes first, so the assignments below are the last writes to these four
        // fields. The raw Single is multiplied by 10f with no FloatToDouble and no unit factor.
        // For example, a raw 5 at offset 16 puts 50 into both db_h and db_w.
        base.ConvertProfToDims(Src, Dst);
        Dst->db_h = Dst->db_w = *(Single*)((Byte*)Src + 16) * 10f;
        Dst->db_s_w = Dst->db_s_f = *(Single*)((Byte*)Src + 20) * 10f;
    }
}
}//namespace Bradeto
