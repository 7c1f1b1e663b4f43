/// <summary>
/// Key wrapper that orders materials only by the hash code of Material, as ProfileKey does
/// profiles.
/// </summary>
internal class MaterialKey // wrapped class
{
    public Bradeto.BradetoMaterialBase Material;

    public MaterialKey(Bradeto.BradetoMaterialBase a)
    {	// construct from base class
        Material = a;
    }

    public bool op_LessThan(MaterialKey a)
    {
        return (Material.GetHashCode() < a.Material.GetHashCode());
    }
}
