/*
 * Gives profile rows the same mix of fixed and user-defined properties as the material and
 * combination rows, and adds the Name property used by material rows. BradetoProfileCustBase
 * caches BradetoProfileBase's descriptors, keeps custom values in PropertyList by the index of a
 * shared descriptor list, and lists the base descriptors before the custom ones.
 * BradetoMaterialCustBase exposes the m_Name field as a public Name property, so the reflection
 * done on that type picks it up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;

namespace Bradeto
{
	#region [Classes AND INTERFACES] ===========================
	[Serializable]
	abstract class BradetoProfileCustBase : CustomPropertyBase, IPropertyList, IDisposable
	{
		/// <summary>
		/// Custom values, paired by index with m_PropDescr; only this list is serialized.
		/// </summary>
		public List<object> PropertyList;
		/// <summary>
		/// Null after deserialization until RestorePropertyDescriptions is called.
		/// </summary>
		[NonSerialized]
		protected List<PropertyListItemDescriptor> m_PropDescr;
		[NonSerialized]
		protected static PropertyDescriptor[] m_s_BaseProps;

		/// <summary>
		/// Caches the built-in property descriptors of BradetoProfileBase once per type, so every
		/// instance shows the same fixed fields first.
		/// </summary>
		static BradetoProfileCustBase()
		{
			int i;
			PropertyDescriptorCollection basePropForType = TypeDescriptor.GetProperties(typeof(BradetoProfileBase));
			m_s_BaseProps = new PropertyDescriptor[basePropForType.Count];
			i = 0;
			if (0 < basePropForType.Count) do
			{
				m_s_BaseProps[i] = basePropForType[i];
				++i;
			}
			while (i < basePropForType.Count);
		}

		/// <summary>
		/// Stores the caller's list by reference and creates one starting value per descriptor.
		/// </summary>
		public virtual void SetPropertyDescriptions(List<PropertyListItemDescriptor> Descrs)
		{
			int i;
			m_PropDescr = Descrs;
			PropertyList = new List < object >(Descrs.Count);
			i = 0;
			if (0 < m_PropDescr.Count) do
			{
				PropertyList.Add(m_PropDescr[i].CreateValue());
				++i;
			}
			while (i < m_PropDescr.Count);
		}

		public virtual void RestorePropertyDescriptions(List<PropertyListItemDescriptor> Descrs)
		{
			m_PropDescr = Descrs;
		}

		/// <summary>
		/// The owning table inserts the descriptor first, so iIndex must already be valid in
		/// m_PropDescr.
		/// </summary>
		public virtual void InsertProperty(int iIndex)
		{
			if (iIndex<0 || iIndex>=m_PropDescr.Count)
				throw new IndexOutOfRangeException();
			if (iIndex<PropertyList.Count)
				PropertyList.Insert(iIndex,m_PropDescr[iIndex].CreateValue());
			else
				PropertyList.Add(m_PropDescr[iIndex].CreateValue());
		}
		public virtual void ChangePropertyType(int iIndex)
		{
		  PropertyList[iIndex] = m_PropDescr[iIndex].ConvertValue(PropertyList[iIndex]);
		}

		public virtual void DeleteProperty(int iIndex)
		{
		  PropertyList.RemoveAt(iIndex);
		}

		public virtual int GetBasePropCount()
		{
			return m_s_BaseProps.Length;
		}

		private void DisposePropertyValues()
		{
			foreach (object val in PropertyList)
			{
				IDisposable disp = val as IDisposable;
				if (disp != null)
					disp.Dispose();
			}
			IDisposable listDisp = PropertyList as IDisposable;
			if (listDisp != null)
				listDisp.Dispose();
		}

		/// <summary>
		/// Overrides CustomPropertyBase's listing: the cached base descriptors, then each custom
		/// descriptor in order.
		/// </summary>
		public override PropertyDescriptorCollection GetProperties()
		{
		  int i;
		  PropertyDescriptorCollection res = new PropertyDescriptorCollection(m_s_BaseProps);
		i = 0;
		if (0 < m_PropDescr.Count) do
		{
				res.Add(m_PropDescr[i].m_Descr);
				++i;
			}
			while (i < m_PropDescr.Count);
		return res;
		}
	
		/// <summary>
		/// Returns an empty string for an index outside PropertyList.
		/// </summary>
		public virtual object GetPropertyList(int iIndex)
		{
		  return iIndex<0 || iIndex>=PropertyList.Count ? "" : PropertyList[iIndex];
		}
		public virtual void SetPropertyList(int iIndex,object NewVal)
		{
		  if (NewVal.GetType() != m_PropDescr[iIndex].GetValueType())
			throw new InvalidOperationException();
		  PropertyList[iIndex] = NewVal;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
				DisposePropertyValues();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
//=============================================================
	

	[Serializable]
	class BradetoProfileCust : BradetoProfileCustBase
	{
		public BradetoProfileCust() { }
	}
	
	/// <summary>
	/// Material row exposing Name with a View attribute on top of BradetoMaterialBase.
	/// </summary>
	[Serializable]
	class BradetoMaterialCustBase : BradetoMaterialBase
	{
		/// <summary>
		/// Being a public property, Name is among the descriptors cached for
		/// BradetoMaterialCustBase by BradetoMaterialCustPropertyList.
		/// </summary>
		[View(0, 261, 180)]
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

		public BradetoMaterialCustBase() { }
	}
	#endregion
}
