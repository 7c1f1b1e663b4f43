/// <summary>
/// Key of a combination: the row indexes of its profile and its material, ordered by profile
/// first.
/// </summary>
internal class CombinationKey
{
    public int ProfIndex;
    public int MatIndex;

    public CombinationKey(int ProfIndex, int MatIndex)
    {
        this.ProfIndex = ProfIndex;
        this.MatIndex = MatIndex;
    }

    public bool op_LessThan(CombinationKey a)
    {
        return ProfIndex < a.ProfIndex || (ProfIndex == a.ProfIndex && MatIndex < a.MatIndex);
    }
}
