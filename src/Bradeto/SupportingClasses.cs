/*
 * Defines serializable data classes for steel materials and standard profiles. BradetoSteelT1
 * stores a name, a norm and one thickness range with four stress values. BradetoSteelT2 inherits
 * all of that and adds a second, identically shaped range. Every public property carries a
 * ViewAttribute with a running index, and the numeric ones also carry a Units category.
 */
using System;

namespace Bradeto
{
	/// <summary>
	/// Subclasses must implement both the getter and the setter of the ASTM group.
	/// </summary>
	[Serializable]
	internal abstract class BradetoProfileStdBase : BradetoProfileBase
	{
		public abstract short GetAstmGroup();
		public abstract void SetAstmGroup(short value);

		public BradetoProfileStdBase()
		{}
	}

	[Serializable]
	internal class BradetoSteelBase : BradetoMaterialBase
	{
		public string m_Norm;

		/// <summary>
		/// Returns the m_Name field inherited from the base class, so an object with an unset name
		/// prints as that field's current value.
		/// </summary>
		public override string ToString()
		{
			return m_Name;
		}

		/// <summary>
		/// Because the constructor is protected, only subclasses can create instances.
		/// </summary>
		protected BradetoSteelBase()
		{
			// Starts as an empty string, so Norm is not null until the setter assigns null.
			m_Norm = "";
		}
	}

	//--------Класс, хранящий данные об единичном диапозоне толщин---------------------
	[Serializable]
	internal class BradetoSteelT1 : BradetoSteelBase
	{
		/// <summary>
		/// Backing fields with no validation: nothing enforces tmin1 &lt;= tmax1 or any sign on the
		/// stresses.
		/// </summary>
		private double tmin1;
		private double tmax1;
		private double ry1;
		private double ru1;
		private double ryn1;
		private double run1;

		/// <summary>
		/// BradetoSteelT2 continues this 0–7 sequence of first ViewAttribute arguments at 8.
		/// </summary>
		[ViewAttribute(0, 261, 180)]
		public string Name
		{
			get
			{
				return this.m_Name;
			}
			set
			{
				this.m_Name = value;
			}
		}

		[ViewAttribute(1, 240, 241)]
		public string Norm
		{
			get
			{
				return this.m_Norm;
			}
			set
			{
				this.m_Norm = value;
			}
		}

		/// <summary>
		/// The thickness bounds use the "Dimensions" unit category, while the four stress values
		/// below use "StressLimit".
		/// </summary>
		[ViewAttribute(2, 242), Units("Cross Section", "Dimensions")]
		public double Tmin1
		{
			get
			{
				return this.tmin1;
			}
			set
			{
				this.tmin1 = value;	
			}
		}

		[ViewAttribute(3, 243), Units("Cross Section", "Dimensions")]
		public double Tmax1
		{
			get
			{
				return this.tmax1;
			}
			set
			{
				this.tmax1 = value;
			}
		}

		[ViewAttribute(4, 244), Units("Material properties", "StressLimit")]
		public double Ry1
		{
			get
			{
				return this.ry1;
			}
			set
			{
				this.ry1 = value;
			}
		}

		[ViewAttribute(5, 245), Units("Material properties", "StressLimit")]
		public double Ru1
		{
			get
			{
				return this.ru1;
			}
			set
			{
				this.ru1 = value;
			}
		}

		[ViewAttribute(6, 246), Units("Material properties", "StressLimit")]
		public double Ryn1
		{
			get
			{
				return this.ryn1;
			}
			set
			{
				this.ryn1 = value;
			}
		}

		[ViewAttribute(7, 247), Units("Material properties", "StressLimit")]
		public double Run1
		{
			get
			{
				return this.run1;
			}
			set
			{
				this.run1 = value;
			}
		}

		public BradetoSteelT1()
		{}
	}

	//-------Класс, хранящий данные об группах сталей-------------------------------
	[Serializable]
	internal class BradetoSteelT2 : BradetoSteelT1
	{
		private double tmin2;
		private double tmax2;
		private double ry2;
		private double ru2;
		private double ryn2;
		private double run2;

		/// <summary>
		/// Each second-range property repeats the second ViewAttribute argument of its first-range
		/// counterpart, for example 242 on both Tmin1 and Tmin2.
		/// </summary>
		[ViewAttribute(8, 242), Units("Cross Section", "Dimensions")]
		public double Tmin2
		{
			get
			{
				return this.tmin2;
			}
			set
			{
				this.tmin2 = value;
			}
		}

		[ViewAttribute(9, 243), Units("Cross Section", "Dimensions")]
		public double Tmax2
		{
			get
			{
				return this.tmax2;
			}
			set
			{
				this.tmax2 = value;
			}
		}

		[ViewAttribute(10, 244), Units("Material properties", "StressLimit")]
		public double Ry2
		{
			get
			{
				return this.ry2;
			}
			set
			{
				this.ry2 = value;
			}
		}

		[ViewAttribute(11, 245), Units("Material properties", "StressLimit")]
		public double Ru2
		{
			get
			{
				return this.ru2;
			}

			set
			{
				ru2 = value;
			}
		}

		[ViewAttribute(12, 246), Units("Material properties", "StressLimit")]
		public double Ryn2
		{
			get
			{
				return ryn2;
			}

			set
			{
				ryn2 = value;
			}
		}

		[ViewAttribute(13, 247), Units("Material properties", "StressLimit")]
		public double Run2
		{
			get
			{
				return run2;
			}

			set
			{
				run2 = value;
			}
		}
	}
}
