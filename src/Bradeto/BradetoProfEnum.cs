namespace Bradeto
{
    /// <summary>
    /// Kind of the sections of a standard catalogue; each value is the kind code that
    /// BradetoDbBase.CreateNew takes, and 0 stands for a custom catalogue.
    /// </summary>
    enum BradetoProfEnum
    {
        sptLeq = 100, sptLun = 200, sptI = 300, Channel = 400, spt_bsLight = 500, Tee = 600, Pipe = 700,
        TubeSq = 800, TubeRc = 900, Clike = 1000, spt_RRound = 1100, spt_RSquare = 1200, Rope = 1300, sptZ = 1400
    };
}
