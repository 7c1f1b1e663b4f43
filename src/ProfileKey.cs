/// <summary>
/// Key wrapper that orders profiles only by the hash code of Profile.
/// </summary>
internal class ProfileKey // wrapped class
{
    public Bradeto.BradetoProfileBase Profile;

    public ProfileKey(ProfileKey a)
    {	// construct by copying a
        Profile = a.Profile;
    }

    public ProfileKey(Bradeto.BradetoProfileBase a)
    {	// construct from base class
        Profile = a;
    }

    /// <summary>
    /// Throws when either Profile is null; profiles with equal hash codes are treated as the same
    /// key.
    /// </summary>
    public bool op_LessThan(ProfileKey a)
    {
        return (Profile.GetHashCode() < a.Profile.GetHashCode());
    }
}
