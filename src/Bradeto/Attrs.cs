/*
 * Custom attributes attach a display order, a name and a description to properties, each given as
 * literal text or as an integer resource id resolved through Module1.Str. Separate attributes
 * attach units. Each attribute has a static Find that scans an attribute array for its first
 * instance. The serializable note, profile, material and combination classes hold document data,
 * and their properties carry these attributes.
 */
using System;
using System.Drawing;

namespace Bradeto
{
    /// <summary>
    /// Attaches a unit category and a unit value to a property as two plain strings.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    [Serializable]
    internal class UnitsAttribute : Attribute
    {
        public string UnitsCat;

        public string UnitsVal;

        public UnitsAttribute(string UCat, string UVal)
            : base()
        {
            UnitsCat = UCat;
            UnitsVal = UVal;
        }

        /// <summary>
        /// Returns the first element that is a UnitsAttribute, or null when there is none; an empty
        /// array returns null without looping, and a null array throws on Atrs.Length.
        /// </summary>
        public static UnitsAttribute Find(object[] Atrs)
        {
            int index = 0;
            UnitsAttribute result = null;
            int count = Atrs.Length;
            if (0 < count)
            {
                do
                {
                    result = Atrs[index] as UnitsAttribute;
                    if (result != null)
                    {
                        break;
                    }
                    index++;
                }
                while (index < count);
            }
            return result;
        }
    }

    /// <summary>
    /// Every resource id field uses -1 for unset. GetName and GetDescr treat any id that is not
    /// positive as absent.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    internal class ViewAttribute : Attribute
    {
        /// <summary>
        /// The display order, which GetOrder returns unchanged.
        /// </summary>
        private int m_iOrder;

        private int m_iIdsDescr;

        private int m_iIdsName;

        private string m_Name;

        private string m_Descr;

        /// <summary>
        /// Uses literal text for both the name and the description, so neither resource id is ever
        /// consulted.
        /// </summary>
        public ViewAttribute(int i, string Name, string Descr)
            : base()
        {
            m_iOrder = i;
            m_iIdsDescr = -1;
            m_iIdsName = -1;
            m_Name = Name;
            m_Descr = Descr;
        }

        /// <summary>
        /// Mixes sources: the description comes from resource id iTT unless text is set, and the
        /// name always comes from the UserName text.
        /// </summary>
        public ViewAttribute(int i, int iTT, string UserName)
            : base()
        {
            m_iOrder = i;
            m_iIdsDescr = iTT;
            m_iIdsName = -1;
            m_Name = UserName;
        }

        public ViewAttribute(int i, string UserName)
            : base()
        {
            m_iOrder = i;
            m_iIdsDescr = -1;
            m_iIdsName = -1;
            m_Name = UserName;
        }

        /// <summary>
        /// Leaves m_Name null and the name id at -1, so GetName returns null for attributes built
        /// this way.
        /// </summary>
        public ViewAttribute(int i, int iTT)
            : base()
        {
            m_iOrder = i;
            m_iIdsDescr = iTT;
            m_iIdsName = -1;
        }

        public ViewAttribute(int i, int iTT, int iUsrName)
            : base()
        {
            m_iOrder = i;
            m_iIdsDescr = iTT;
            m_iIdsName = iUsrName;
        }

        /// <summary>
        /// This scan matches UnitsAttribute.Find; it stops at the first match and returns null for
        /// an empty array.
        /// </summary>
        public static ViewAttribute Find(object[] Atrs)
        {
            int index = 0;
            ViewAttribute result = null;
            int count = Atrs.Length;
            if (0 < count)
            {
                do
                {
                    result = Atrs[index] as ViewAttribute;
                    if (result != null)
                    {
                        break;
                    }
                    index++;
                }
                while (index < count);
            }
            return result;
        }

        public int GetOrder()
        {
            return m_iOrder;
        }

        /// <summary>
        /// Literal text takes priority over the resource id. For example, View(0, 181, 180) stores
        /// no text and a name id of 180, so this returns Module1.Str(180); an id of 0 or -1 returns
        /// null.
        /// </summary>
        public string GetName()
        {
            string result = null;
            if (m_Name != null)
            {
                result = m_Name;
            }
            else
            {
                if (m_iIdsName > 0)
                {
                    result = Module1.Str(m_iIdsName);
                }
            }
            return result;
        }

        /// <summary>
        /// Follows the same rule as GetName. With View(0, 181, 180) it returns Module1.Str(181).
        /// </summary>
        public string GetDescr()
        {
            string result = null;
            if (m_Descr != null)
            {
                result = m_Descr;
            }
            else
            {
                if (m_iIdsDescr > 0)
                {
                    result = Module1.Str(m_iIdsDescr);
                }
            }
            return result;
        }
    }
    [Serializable]
    internal class BradetoDocNotes
    {
        public BradetoProfEnum eProfType;

        public string ProfType;

        public bool bIsColdFormed;

        public string Prefix;

        public string ProfNote;

        public string ProfNorms;

        public string Sort;

        public bool bSortCost;

        public Image SmallIcon;

        public short iSteelPropCount;

        public string MatNote;

        public string MatNorms;

        public string FileNote;

        public string FileNorms;

        public Font Font;

        public uint nCodePage;

        /// <summary>
        /// Scroll position and hidden columns and rows of the section and grade tables, kept with
        /// the document.
        /// </summary>
        [Serializable]
        public struct POV
        {
            public int top, left, hidecols, hiderows;
        }

        public POV[] Pov = new POV[2];

        /// <summary>
        /// Font, SmallIcon, eProfType and iSteelPropCount keep their default values here. The Pov
        /// array is created by its field initializer with two zeroed entries.
        /// </summary>
        public BradetoDocNotes()
        {
            // Every string field starts empty rather than null.
            ProfType = ProfNote = ProfNorms = Prefix = MatNote = MatNorms = FileNote = FileNorms = Sort = "";

            bSortCost = false;
            nCodePage = 1251u;
        }
    }

    [Serializable]
    internal class BradetoProfileBase
    {
        private string m_Name;

        [View(0, 181, 180)]
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        /// <summary>
        /// Returns the stored name, so a list showing these objects shows the names; a new instance
        /// shows an empty string.
        /// </summary>
        public override string ToString()
        {
            return m_Name;
        }

        public BradetoProfileBase()
        {
            m_Name = "";
        }
    }

    [Serializable]
    internal class BradetoMaterialBase
    {
        public string m_Name;

        public override string ToString()
        {
            return m_Name;
        }

        /// <summary>
        /// Protected, so only derived classes create materials; the public m_Name field starts
        /// empty instead of null.
        /// </summary>
        protected BradetoMaterialBase()
        {
            m_Name = "";
        }
    }

    [Serializable]
    internal class BradetoCombinationBase
    {
        /// <summary>
        /// Neither reference is serialized, so after deserialization Profile and Material are both
        /// null until they are assigned again.
        /// </summary>
        [NonSerialized]
        public BradetoProfileBase m_Prof;

        [NonSerialized]
        public BradetoMaterialBase m_Mat;

        /// <summary>
        /// GetOrder returns 0 here and 1 on Material, which places the profile before the material.
        /// </summary>
        [View(0, 248, 250)]
        public BradetoProfileBase Profile
        {
            get
            {
                return m_Prof;
            }
            set
            {
                m_Prof = value;
            }
        }

        [View(1, 249, 251)]
        public BradetoMaterialBase Material
        {
            get
            {
                return m_Mat;
            }
            set
            {
                m_Mat = value;
            }
        }

        protected BradetoCombinationBase()
        {
        }
    }
}
