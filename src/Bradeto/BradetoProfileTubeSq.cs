/*
 * Holds one square-tube row: eleven double fields and a short group code behind plain properties
 * with no validation, in a Serializable class so every field is serialized. Compared with the
 * rectangular profile, it has one wall thickness and a single inertia, section modulus and plastic
 * modulus. Its View positions run from 1 to 12.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Bradeto
{
	[Serializable]
	internal class BradetoProfileTubeSq : BradetoProfileStdBase
	{
		private double height;

		private double wallThickness;

		private double radius;

		private double area;

		private double weightPerLength;

		private double momentOfInertia;

		private double torsionalConstant;

		private double sectionModulus;

		private double shapeFactor;

		private double plasticModulus;

		private double perimeter;

		/// <summary>
		/// Shared by AstmGrp and the GetAstmGroup/SetAstmGroup overrides. It has no Units attribute
		/// and is copied unscaled at byte 148.
		/// </summary>
		private short astmGroup;

		[View(1, 182)]
		[Units("Cross Section", "Dimensions")]
		public double Height
		{
			get => height;
			set => height = value;
		}

		[Units("Cross Section", "Dimensions")]
		[View(2, 279)]
		public double WallThickness
		{
			get => wallThickness;
			set => wallThickness = value;
		}

		[Units("Cross Section", "Dimensions")]
		[View(3, 211)]
		public double Radius
		{
			get => radius;
			set => radius = value;
		}

		[View(4, 217)]
		[Units("Cross Section", "Properties2")]
		public double Area
		{
			get => area;
			set => area = value;
		}

		[Units("Cross Section", "LinearWt")]
		[View(5, 200)]
		public double WeightPerLength
		{
			get => weightPerLength;
			set => weightPerLength = value;
		}

		[Units("Cross Section", "Properties4")]
		[View(6, 218)]
		public double MomentOfInertia
		{
			get => momentOfInertia;
			set => momentOfInertia = value;
		}

		[Units("Cross Section", "Properties4")]
		[View(7, 256)]
		public double TorsionalConstant
		{
			get => torsionalConstant;
			set => torsionalConstant = value;
		}

		[View(8, 222)]
		[Units("Cross Section", "Properties3")]
		public double SectionModulus
		{
			get => sectionModulus;
			set => sectionModulus = value;
		}

		/// <summary>
		/// Uses the Properties3 category like the moduli, matching the cm3 factor applied to slot
		/// 24.
		/// </summary>
		[Units("Cross Section", "Properties3")]
		[View(9, 224, "Sf")]
		public double ShapeFactor
		{
			get => shapeFactor;
			set => shapeFactor = value;
		}

		[View(10, 226)]
		[Units("Cross Section", "Properties3")]
		public double PlasticModulus
		{
			get => plasticModulus;
			set => plasticModulus = value;
		}

		[View(11, 0, 258)]
		[Units("Cross Section", "Properties1")]
		public double Perimeter
		{
			get => perimeter;
			set => perimeter = value;
		}

		[View(12, 259, 260)]
		public short AstmGrp
		{
			get => astmGroup;
			set => astmGroup = value;
		}


		/// <summary>
		/// Base-class overrides backed by the same field as AstmGrp, so a value set either way
		/// reads back both ways.
		/// </summary>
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
