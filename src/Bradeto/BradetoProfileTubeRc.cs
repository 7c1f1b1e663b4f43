/*
 * Holds one rectangular-tube row as plain double fields plus a short group code. Each field is
 * exposed through a property with no checks, so any value, including zero or a negative number, is
 * stored as given. Each Units category matches the factor the converter applies: Dimensions and
 * Properties1 use cm, Properties2 cm2, Properties3 cm3, Properties4 cm4 and LinearWt kNcm. The
 * first View argument numbers the properties 1 to 17 in declaration order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Bradeto
{
	/// <summary>
	/// Each stored field is filled in working units by BradetoDbStdTubeRc.ConvertToProf.
	/// </summary>
	[Serializable]
	internal class BradetoProfileTubeRc : BradetoProfileStdBase
	{
		/// <summary>
		/// The fields follow the property order. Because the class is Serializable and no field is
		/// marked NonSerialized, every field is serialized.
		/// </summary>
		private double height;

		private double flangeWidth;

		private double webThickness;

		private double flangeThickness;

		private double radius;

		private double area;

		private double weightPerLength;

		private double momentOfInertiaX;

		private double momentOfInertiaY;

		private double torsionalConstant;

		private double sectionModulusX;

		private double sectionModulusY;

		private double shapeFactor;

		private double plasticModulusX;

		private double plasticModulusY;

		private double perimeter;

		/// <summary>
		/// Backs both the AstmGrp property and GetAstmGroup/SetAstmGroup, so all three read and
		/// write one value.
		/// </summary>
		private short astmGroup;

		[Units("Cross Section", "Dimensions")]
		[View(1, 182)]
		public double Height
		{
			get => height;
			set => height = value;
		}

		[Units("Cross Section", "Dimensions")]
		[View(2, 203)]
		public double FlangeWidth
		{
			get => flangeWidth;
			set => flangeWidth = value;
		}

		[Units("Cross Section", "Dimensions")]
		[View(3, 206)]
		public double WebThickness
		{
			get => webThickness;
			set => webThickness = value;
		}

		[Units("Cross Section", "Dimensions")]
		[View(4, 207)]
		public double FlangeThickness
		{
			get => flangeThickness;
			set => flangeThickness = value;
		}

		[Units("Cross Section", "Dimensions")]
		[View(5, 211)]
		public double Radius
		{
			get => radius;
			set => radius = value;
		}

		[Units("Cross Section", "Properties2")]
		[View(6, 217)]
		public double Area
		{
			get => area;
			set => area = value;
		}

		[Units("Cross Section", "LinearWt")]
		[View(7, 200)]
		public double WeightPerLength
		{
			get => weightPerLength;
			set => weightPerLength = value;
		}

		[Units("Cross Section", "Properties4")]
		[View(8, 218)]
		public double MomentOfInertiaX
		{
			get => momentOfInertiaX;
			set => momentOfInertiaX = value;
		}

		[Units("Cross Section", "Properties4")]
		[View(9, 219)]
		public double MomentOfInertiaY
		{
			get => momentOfInertiaY;
			set => momentOfInertiaY = value;
		}

		[Units("Cross Section", "Properties4")]
		[View(10, 256)]
		public double TorsionalConstant
		{
			get => torsionalConstant;
			set => torsionalConstant = value;
		}

		[Units("Cross Section", "Properties3")]
		[View(11, 222)]
		public double SectionModulusX
		{
			get => sectionModulusX;
			set => sectionModulusX = value;
		}

		[Units("Cross Section", "Properties3")]
		[View(12, 223)]
		public double SectionModulusY
		{
			get => sectionModulusY;
			set => sectionModulusY = value;
		}

		/// <summary>
		/// Shares the Properties3 category with the section and plastic moduli, matching the cm3
		/// factor the converter applies to slot 24.
		/// </summary>
		[Units("Cross Section", "Properties3")]
		[View(13, 224, "Sf")]
		public double ShapeFactor
		{
			get => shapeFactor;
			set => shapeFactor = value;
		}

		[Units("Cross Section", "Properties3")]
		[View(14, 226)]
		public double PlasticModulusX
		{
			get => plasticModulusX;
			set => plasticModulusX = value;
		}

		[Units("Cross Section", "Properties3")]
		[View(15, 227)]
		public double PlasticModulusY
		{
			get => plasticModulusY;
			set => plasticModulusY = value;
		}

		[Units("Cross Section", "Properties1")]
		[View(16, 0, 258)]
		public double Perimeter
		{
			get => perimeter;
			set => perimeter = value;
		}

		/// <summary>
		/// This is the only property without a Units attribute, and the converters copy its value
		/// raw.
		/// </summary>
		[View(17, 259, 260)]
		public short AstmGrp
		{
			get => astmGroup;
			set => astmGroup = value;
		}


		public override short GetAstmGroup()
		{
			return astmGroup;
		}

		public override void SetAstmGroup(short g)
		{
			astmGroup = g;
		}
	}
}
