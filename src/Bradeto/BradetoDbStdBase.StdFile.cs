using System.IO;

namespace Bradeto
{
  internal abstract partial class BradetoDbStdBase
  {
    /// <summary>
    /// Writes the catalogue as a standard catalogue file through the library's writer: a record
    /// per section, grade and combination, each section and grade with its name (a grade with its
    /// norm too), a combination with the indexes of its section and grade.
    /// </summary>
    public override unsafe void SaveToFile(char* szPath)
    {
      BradetoStdFileData Data = new BradetoStdFileData(this.m_Profs.Count, this.m_Mats.Count, this.m_Combs.Count);
      Data.iKind = (int)Notes.eProfType;
      Data.iRanges = Notes.iSteelPropCount;
      for (int i = 0; i < Data.Profs.Length; i++)
      {
        BradetoProfileStdBase Prof = (BradetoProfileStdBase)this.m_Profs[i];
        Data.ProfNames[i] = Prof.Name;
        fixed (BradetoProfData2* pRec = &Data.Profs[i])
          this.ConvertFromProf(Prof, pRec);
      }
      for (int i = 0; i < Data.Mats.Length; i++)
      {
        BradetoSteelBase Mat = (BradetoSteelBase)this.m_Mats[i];
        Data.MatNames[i] = Mat.m_Name;
        Data.MatNorms[i] = Mat.m_Norm;
        fixed (BradetoSteelData4* pRec = &Data.Mats[i])
          this.ConvertFromSteel(Mat, pRec);
      }
      for (int i = 0; i < Data.Combs.Length; i++)
      {
        BradetoCombinationBase Comb = (BradetoCombinationBase)this.m_Combs[i];
        Data.Combs[i].iProf = this.m_Profs.IndexOf(Comb.m_Prof);
        Data.Combs[i].iMat = this.m_Mats.IndexOf(Comb.m_Mat);
        fixed (BradetoProfSteelComb* pRec = &Data.Combs[i])
          this.ConvertFromComb(Comb, pRec);
      }
      BradetoDbStdBase.s_pWriter->WriteStdFile(new string(szPath), Data);
    }

    /// <summary>
    /// Reads a standard catalogue file through the library's reader into a new catalogue of the
    /// file's kind with the file's range count; each combination is linked to its section and
    /// grade. A missing file, a foreign one or one of no standard kind throws, and the catalogue
    /// begun is disposed.
    /// </summary>
    public static unsafe BradetoDbStdBase LoadStdFile(string Path)
    {
      BradetoStdFileData Data = BradetoDbStdBase.s_pContGen->ReadStdFile(Path);
      BradetoDbBase Made = BradetoDbBase.CreateNew(Data.iKind, true);
      BradetoDbStdBase Db = Made as BradetoDbStdBase;
      try
      {
        if (Db == null)
          throw new InvalidDataException(Path + ": " + Data.iKind + " is not the code of a standard catalogue kind.");
        if (Db.AllowChangeMatPropCnt())
          Db.SetNewSteelPropCount(Data.iRanges);
        for (int i = 0; i < Data.Profs.Length; i++)
        {
          BradetoProfileStdBase Prof = Db.CreateNewProf();
          fixed (BradetoProfData2* pRec = &Data.Profs[i])
            Db.ConvertToProf(pRec, Prof);
          Prof.Name = Data.ProfNames[i];
          Db.m_Profs.Add(Prof);
        }
        for (int i = 0; i < Data.Mats.Length; i++)
        {
          BradetoSteelBase Mat = Db.CreateNewSteel();
          fixed (BradetoSteelData4* pRec = &Data.Mats[i])
            Db.ConvertToSteel(pRec, Mat);
          Mat.m_Name = Data.MatNames[i];
          Mat.m_Norm = Data.MatNorms[i];
          Db.m_Mats.Add(Mat);
        }
        for (int i = 0; i < Data.Combs.Length; i++)
        {
          BradetoCombinationBase Comb = (BradetoCombinationBase)Db.CreateCombObj(Data.Combs[i].iProf, Data.Combs[i].iMat);
          fixed (BradetoProfSteelComb* pRec = &Data.Combs[i])
            Db.ConvertToComb(pRec, Comb);
          Db.m_Combs.Add(Comb);
        }
        Db.NormalizeCombs();
        return Db;
      }
      catch
      {
        Made.Dispose();
        throw;
      }
    }
  }
}
