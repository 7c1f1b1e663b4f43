using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

internal unsafe partial class Module1
{
    /// <summary>
    /// Display units of the catalogue columns: category, group, the unit the headers show, and how
    /// many of it one record unit (cm, cm2, cm3, cm4, cm6, kN/cm, kN/cm2, kN) makes. Properties1
    /// is scaled by the same factor as Dimensions, so the two show the same unit.
    /// </summary>
    static readonly object[,] s_Units =
    {
        { "Cross Section", "Dimensions", "mm", 10.0 },
        { "Cross Section", "Properties1", "mm", 10.0 },
        { "Cross Section", "Properties2", "cm2", 1.0 },
        { "Cross Section", "Properties3", "cm3", 1.0 },
        { "Cross Section", "Properties4", "cm4", 1.0 },
        { "Cross Section", "Properties6", "cm6", 1.0 },
        { "Cross Section", "LinearWt", "kN/m", 100.0 },
        { "Material properties", "StressLimit", "MPa", 10.0 },
        { "Material properties", "ForceLimit", "kN", 1.0 },
    };

    static Dictionary<int, string> s_Strings;

    /// <summary>
    /// A record float as a double with the digits the float holds: 0.1f gives 0.1, not
    /// 0.100000001490116.
    /// </summary>
    internal static double FloatToDouble(float f)
    {
        return double.Parse(f.ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
    }

    static int FindUnits(string UnitsCat, string UnitsVal)
    {
        for (int i = 0; i < s_Units.GetLength(0); i++)
        {
            if ((string)s_Units[i, 0] == UnitsCat && (string)s_Units[i, 1] == UnitsVal)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// The unit a column of this category and group shows; a pair outside the table, as a user
    /// column may name, shows its group text.
    /// </summary>
    internal static string UnitName(string UnitsCat, string UnitsVal)
    {
        int i = FindUnits(UnitsCat, UnitsVal);
        return i < 0 ? UnitsVal : (string)s_Units[i, 2];
    }

    internal static double UnitFactor(string UnitsCat, string UnitsVal)
    {
        return (double)s_Units[FindUnits(UnitsCat, UnitsVal), 3];
    }

    /// <summary>
    /// The text of string id from the string table (Strings.txt, one "id TAB text" per line, "\n"
    /// standing for a line break); null for an id the table lacks.
    /// </summary>
    internal static string Str(int id)
    {
        if (s_Strings == null)
        {
            Dictionary<int, string> Table = new Dictionary<int, string>();
            using (StreamReader Rdr = new StreamReader(typeof(Module1).Assembly.GetManifestResourceStream("Strings.txt")))
            {
                string Line;
                while ((Line = Rdr.ReadLine()) != null)
                {
                    int iTab = Line.IndexOf('\t');
                    if (iTab > 0)
                        Table[int.Parse(Line.Substring(0, iTab))] = Line.Substring(iTab + 1).Replace("\\n", "\n");
                }
            }
            s_Strings = Table;
        }
        string Text;
        return s_Strings.TryGetValue(id, out Text) ? Text : null;
    }

    internal static string Format(int id, params object[] Args)
    {
        return string.Format(Str(id), Args);
    }

    /// <summary>
    /// Picture or icon art shipped with the program, by name (e.g. "Pic335", "Icon3").
    /// </summary>
    internal static Image LoadArt(string Name)
    {
        using (Stream S = typeof(Module1).Assembly.GetManifestResourceStream(Name + ".png"))
            return new Bitmap(S);
    }

    /// <summary>
    /// The font a LOGFONT describes: face, height in pixels, weight, italic, underline, strike-out
    /// and character set. (Mono's Font.FromLogFont takes only a LOGFONT of its own.)
    /// </summary>
    internal static Font FontFromLogFont(tagLOGFONTW* lf)
    {
        FontStyle Style = (lf->lfWeight >= 700 ? FontStyle.Bold : 0) | (lf->lfItalic != 0 ? FontStyle.Italic : 0)
            | (lf->lfUnderline != 0 ? FontStyle.Underline : 0) | (lf->lfStrikeOut != 0 ? FontStyle.Strikeout : 0);
        return new Font(new string(lf->lfFaceName), Math.Abs(lf->lfHeight), Style, GraphicsUnit.Pixel, lf->lfCharSet);
    }

    /// <summary>
    /// The LOGFONT of a font, its height in pixels at 96 dots per inch, as the native font dialog
    /// gave it.
    /// </summary>
    internal static void LogFontFromFont(Font F, tagLOGFONTW* lf)
    {
        lf->lfHeight = -(int)Math.Round(F.SizeInPoints * 96 / 72);
        lf->lfWeight = F.Bold ? 700 : 400;
        lf->lfItalic = (byte)(F.Italic ? 1 : 0);
        lf->lfUnderline = (byte)(F.Underline ? 1 : 0);
        lf->lfStrikeOut = (byte)(F.Strikeout ? 1 : 0);
        lf->lfCharSet = F.GdiCharSet;
        for (int i = 0; i < 31 && i < F.Name.Length; i++)
            lf->lfFaceName[i] = F.Name[i];
    }

    /// <summary>
    /// Queues the message for the window behind hWnd through the Windows Forms message queue of
    /// Mono, so the host window handles it in its WndProc after the current event returns.
    /// </summary>
    internal static int PostMessageW(HWND__* hWnd, uint Msg, uint wParam, int lParam)
    {
        Type XplatUI = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
        Type MsgType = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
        MethodInfo Post = XplatUI.GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic,
            null, new Type[] { typeof(IntPtr), MsgType, typeof(IntPtr), typeof(IntPtr) }, null);
        bool bPosted = (bool)Post.Invoke(null, new object[] { (IntPtr)hWnd, Enum.ToObject(MsgType, Msg), (IntPtr)wParam, (IntPtr)lParam });
        return bPosted ? 1 : 0;
    }
}
