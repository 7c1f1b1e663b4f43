/*
 * Gives material and combination rows a fixed set of built-in properties plus a run-time list of
 * user-defined ones, and keeps a bindable table of such rows in step with its column definitions.
 * The descriptor classes implement ICustomTypeDescriptor so that grids and property editors see
 * these properties. The property-list classes add one PropertyDescriptor per custom column after
 * the cached base ones, and hold the matching values in PropertyList by position.
 * SortableBindingListCust owns the one descriptor list and hands that same list object to every
 * row. On an insert, retype or delete it changes that list first, then each row's value at the
 * same index.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;

namespace Bradeto
{
	[Serializable]
	class BradetoMaterialCustDescriptor : BradetoMaterialCustBase, ICustomTypeDescriptor
	{
		public BradetoMaterialCustDescriptor() { }

		public virtual string GetClassName() { return null; }
		public virtual string GetComponentName() { return null; }
		public virtual TypeConverter GetConverter() { return null; }
		public virtual EventDescriptor GetDefaultEvent() { return null; }
		public virtual PropertyDescriptor GetDefaultProperty() { return null; }
		public virtual object GetEditor(Type editorBaseType) { return null; }
		/// <summary>
		/// Property values are read and written on this object itself.
		/// </summary>
		public virtual object GetPropertyOwner(PropertyDescriptor pd) { return this; }
		public virtual AttributeCollection GetAttributes() { return new AttributeCollection(null); }
		public virtual EventDescriptorCollection GetEvents(Attribute[] A) { return new EventDescriptorCollection(null); }
		public virtual EventDescriptorCollection GetEvents() { return new EventDescriptorCollection(null); }

		/// <summary>
		/// Lists the type's reflected properties; asking by type rather than by this instance keeps
		/// TypeDescriptor from calling back into this method.
		/// </summary>
		public virtual PropertyDescriptorCollection GetProperties()
		{
			List<PropertyDescriptor> props = new List<PropertyDescriptor>();
			foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(GetType()))
				props.Add(pd);
			return new PropertyDescriptorCollection(props.ToArray());
		}

		/// <summary>
		/// The attribute filter is ignored; callers get the same full set.
		/// </summary>
		public virtual PropertyDescriptorCollection GetProperties(Attribute[] A)
		{
			return GetProperties();
		}
	}
//=============================================================


	[Serializable]
	abstract class BradetoMaterialCustPropertyList : BradetoMaterialCustDescriptor, IPropertyList, IDisposable
	{
		/// <summary>
		/// Custom values, one per entry of m_PropDescr at the same index; this list is serialized
		/// while the descriptors are not.
		/// </summary>
		public List<object> PropertyList;
		/// <summary>
		/// Not serialized, so after deserialization this is null until RestorePropertyDescriptions
		/// runs; GetProperties, InsertProperty, ChangePropertyType and SetPropertyList all need it
		/// set.
		/// </summary>
		[NonSerialized]
		protected List<PropertyListItemDescriptor> m_PropDescr;
		/// <summary>
		/// Filled once by the static constructor and shared by every instance of this class and its
		/// subclasses.
		/// </summary>
		[NonSerialized]
		protected static PropertyDescriptor[] m_s_BaseProps;
	
		/// <summary>
		/// Base fields come from BradetoMaterialCustBase, so Name is included in the fixed part.
		/// </summary>
		static BradetoMaterialCustPropertyList()
		{
			int i;

			PropertyDescriptorCollection basePropForType = TypeDescriptor.GetProperties(typeof(BradetoMaterialCustBase));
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
		/// Keeps a reference to the caller's list rather than a copy, so later inserts or deletes
		/// made by the owning table are seen here; then builds a fresh value for each descriptor in
		/// order.
		/// </summary>
		public virtual void SetPropertyDescriptions(List<PropertyListItemDescriptor> Descrs)
		{
			int i;
			m_PropDescr = Descrs;
			PropertyList = new List<object>(Descrs.Count);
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
		/// Called after the owning table has already inserted the descriptor, so iIndex must lie
		/// inside the updated list. Example: with three descriptors and two values, index 2 appends
		/// and index 1 inserts before the old second value.
		/// </summary>
		public virtual void InsertProperty(int iIndex)
		{
			if (iIndex < 0 || iIndex >= m_PropDescr.Count)
				throw new IndexOutOfRangeException();
			if (iIndex<PropertyList.Count)
				PropertyList.Insert(iIndex, m_PropDescr[iIndex].CreateValue());
			else
				PropertyList.Add(m_PropDescr[iIndex].CreateValue());
		}
		/// <summary>
		/// Replaces the value with one converted by the descriptor at the same index, whose data
		/// has just been changed.
		/// </summary>
		public virtual void ChangePropertyType(int iIndex)
		{
		  PropertyList[iIndex] = m_PropDescr[iIndex].ConvertValue(PropertyList[iIndex]);
		}

		public virtual void DeleteProperty(int iIndex)
		{
		  PropertyList.RemoveAt(iIndex);
		}

		/// <summary>
		/// Number of built-in properties placed before the custom ones in GetProperties.
		/// </summary>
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
		/// Base descriptors come first, then custom ones in list order, so custom entry i sits at
		/// position GetBasePropCount() + i.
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
		/// An out-of-range index yields an empty string instead of throwing.
		/// </summary>
		public virtual object GetPropertyList(int iIndex)
		{
			return iIndex < 0 || iIndex >= PropertyList.Count ? "" : PropertyList[iIndex];
		}
		/// <summary>
		/// Requires the exact type reported by the descriptor, so a value of a derived type is
		/// rejected too.
		/// </summary>
		public virtual void SetPropertyList(int iIndex,object NewVal)
		{
		  if (NewVal.GetType() != m_PropDescr[iIndex].GetValueType())
			throw new InvalidOperationException();
		  PropertyList[iIndex] = NewVal;
		}

		/// <summary>
		/// Values are released only on the disposing path; no finalizer is declared here.
		/// </summary>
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
	class BradetoMaterialCust : BradetoMaterialCustPropertyList
	{
		public BradetoMaterialCust() { }
	}

//=============================================================

	[Serializable]
	class BradetoCombinationBaseDescriptor : BradetoCombinationBase, ICustomTypeDescriptor
	{
		/// <summary>
		/// Same descriptor pattern as the material rows, applied over BradetoCombinationBase.
		/// </summary>
		public virtual string GetClassName() { return null; }
		public virtual string GetComponentName() { return null; }
		public virtual TypeConverter GetConverter() { return null; }
		public virtual EventDescriptor GetDefaultEvent() { return null; }
		public virtual PropertyDescriptor GetDefaultProperty() { return null; }
		public virtual object GetEditor(Type editorBaseType) { return null; }
		public virtual object GetPropertyOwner(PropertyDescriptor pd) { return this; }
		public virtual AttributeCollection GetAttributes() { return new AttributeCollection(null); }
		public virtual EventDescriptorCollection GetEvents(Attribute[] A) { return new EventDescriptorCollection(null); }
		public virtual EventDescriptorCollection GetEvents() { return new EventDescriptorCollection(null); }

		public virtual PropertyDescriptorCollection GetProperties()
		{
			List<PropertyDescriptor> props = new List<PropertyDescriptor>();
			foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(GetType()))
				props.Add(pd);
			return new PropertyDescriptorCollection(props.ToArray());
		}

		public virtual PropertyDescriptorCollection GetProperties(Attribute[] A)
		{
			return GetProperties();
		}
	}

//=============================================================

	[Serializable]
	abstract class BradetoCombinationPropertyList : BradetoCombinationBaseDescriptor, IPropertyList, IDisposable
	{
	  public List<object> PropertyList;
	  [NonSerialized]
	  protected List<PropertyListItemDescriptor> m_PropDescr;
	  [NonSerialized]
	  protected static PropertyDescriptor[] m_s_BaseProps;

		/// <summary>
		/// Caches the built-in descriptors of BradetoCombinationBase once; they precede the custom
		/// ones in GetProperties.
		/// </summary>
		static BradetoCombinationPropertyList()
		{
			int i;

			PropertyDescriptorCollection basePropForType = TypeDescriptor.GetProperties(typeof(BradetoCombinationBase));
			m_s_BaseProps = new PropertyDescriptor[basePropForType.Count];
			i = 0;
			if (0 < basePropForType.Count) do
			{
				m_s_BaseProps[i] = basePropForType[i];
				++i;
			}
			while (i < basePropForType.Count);
		}

		public BradetoCombinationPropertyList() { }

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
	
		public virtual object GetPropertyList(int iIndex)
		{
			return iIndex < 0 || iIndex >= PropertyList.Count ? "" : PropertyList[iIndex];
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
	class BradetoCombinationCust : BradetoCombinationPropertyList
	{
		public BradetoCombinationCust() { }
	}
//=============================================================

	[Serializable]
	[DefaultMember("Item")]
	class SortableBindingListCust<Telem> : SortableBindingList<Telem>, ITableCust where Telem : class, IPropertyList, new()
	{
	  /// <summary>
	  /// The one descriptor list, shared by reference with every row this table creates; its order
	  /// fixes the order of the custom columns.
	  /// </summary>
	  protected List<PropertyListItemDescriptor> m_PropDescrs;

	  public SortableBindingListCust(ValueRef<bool> AllowBradeto)
		  : base(AllowBradeto)
	  {
		m_PropDescrs = new List<PropertyListItemDescriptor>();
	  }

	  /// <summary>
	  /// Rows must be made here, or through adding-new, so that their values line up with the
	  /// current descriptors; a bare new Telem() has no PropertyList.
	  /// </summary>
	  public Telem NewElem()
	  {
		Telem elem = new Telem();
		elem.SetPropertyDescriptions(m_PropDescrs);
		return elem;
	  }
	  
	  public PropertyListItemDescriptor GetProperty(int i)
	  {
		return m_PropDescrs[i];
	  }
	
	  /// <summary>
	  /// Builds and disposes a temporary row just to read its base count, so each call pays for
	  /// creating one value per custom property.
	  /// </summary>
	  public virtual int GetElemBasePropertyCount()
	  {
		Telem elem = NewElem();
		int res = elem.GetBasePropCount();
		IDisposable disp = elem as IDisposable;
		if (disp != null)
		  disp.Dispose();
		return res;
	  }
	  /// <summary>
	  /// Rejects a name already used by a reflected or custom property, and allows iInd up to Count
	  /// so the new property can be appended. Example: with three descriptors and iInd 1, entries 1
	  /// and 2 get MoveRight, the new one goes to 1, and each row inserts a value at 1; with iInd 3
	  /// nothing moves and both lists append.
	  /// </summary>
	  public virtual void InsertProperty(PropertyData D)
	  {
		if (GetNames().Contains(D.Name))
		  throw new Exception(Module1.Format(172, D.Name));
		if (D.iInd<0 || D.iInd>m_PropDescrs.Count)
		  throw new IndexOutOfRangeException();
		int i;
		PropertyListItemDescriptor descr = new PropertyListItemDescriptor(D);
			i = D.iInd;
			if (i < m_PropDescrs.Count) do
			{
				m_PropDescrs[i].MoveRight();
				++i;
			}
			while (i < m_PropDescrs.Count);
			if (D.iInd<m_PropDescrs.Count)
				m_PropDescrs.Insert(D.iInd,descr);
			else
				m_PropDescrs.Add(descr);
			foreach (Telem item in this)
			  item.InsertProperty(D.iInd);
	  }
	  /// <summary>
	  /// Reflected public property names of Telem come first, then the custom names in column
	  /// order.
	  /// </summary>
	  public virtual StringCollection GetNames()
	  {
		int i;
		StringCollection res = new StringCollection();
		PropertyInfo[] props = typeof(Telem).GetProperties();
		i = 0;
		if (0 < props.Length) do
		{
			res.Add(props[i].Name);
			++i;
		}
		while (i < props.Length);
		foreach (PropertyListItemDescriptor descr in m_PropDescrs)
		  res.Add(descr.m_Data.Name);
		return res;
	  }
	  /// <summary>
	  /// Matches GetNames entry for entry, with reflected types first and then each descriptor's
	  /// value type.
	  /// </summary>
	  public virtual List<Type> GetTypes()
	  {
		int i;
		List<Type> res = new List<Type>();
		PropertyInfo[] props = typeof(Telem).GetProperties();
		i = 0;
		if (0 < props.Length) do
		{
			res.Add(props[i].PropertyType);
			++i;
		}
		while (i < props.Length);
		foreach (PropertyListItemDescriptor descr in m_PropDescrs)
		  res.Add(descr.GetValueType());
		return res;
	  }
	  /// <summary>
	  /// Linear search by exact name over the custom properties only; returns null when none
	  /// matches.
	  /// </summary>
	  public virtual PropertyListItemDescriptor GetPropertyData(string Name)
	  {
		int i;
		PropertyListItemDescriptor D;
		int limit;
		PropertyListItemDescriptor res = null;
		i = 0;
		limit = m_PropDescrs.Count;
		if (0 < limit) do
		{
			D = m_PropDescrs[i];
			if (D.m_Data.Name == Name) { res = D; break; }
			++i;
	  } while (i < limit);
		return res;
	  }
	  /// <summary>
	  /// Turns a grid column into a custom index by removing the base count; e.g. with 4 base
	  /// properties, column 6 is custom entry 2. A base column gives a negative index and throws.
	  /// </summary>
	  public virtual PropertyListItemDescriptor GetPropertyData(int iCol)
	  {
		iCol = iCol - GetElemBasePropertyCount();
		return m_PropDescrs[iCol];
	  }
	  /// <summary>
	  /// The descriptor is updated before the rows convert, so ConvertValue works from the new
	  /// data.
	  /// </summary>
	  public virtual void SetPropertyData(PropertyData Dat)
	  {
		m_PropDescrs[Dat.iInd].SetData(Dat);
		foreach (Telem item in this)
		  item.ChangePropertyType(Dat.iInd);
	  }
	  /// <summary>
	  /// Descriptors after iIndex move left before the removal, then each row drops its value at
	  /// the same index.
	  /// </summary>
	  public virtual void DeleteProperty(int iIndex)
	  {
		int i;
		for (i=iIndex+1;i<m_PropDescrs.Count;++i)
			m_PropDescrs[i].MoveLeft();
		m_PropDescrs.RemoveAt(iIndex);
		foreach (Telem item in this)
			item.DeleteProperty(iIndex);
	  }

	  /// <summary>
	  /// Reattaches the shared descriptor list to every row, which is needed after deserialization
	  /// because rows do not keep it.
	  /// </summary>
	  public void RestoreDescriptions()
	  {
		foreach (Telem item in this)
		  item.RestorePropertyDescriptions(m_PropDescrs);
	  }
	
	  /// <summary>
	  /// Supplies a row whose values match the current descriptors before the base handler runs.
	  /// </summary>
	  protected override void OnAddingNew(AddingNewEventArgs e)
	  {
		e.NewObject = NewElem();
		base.OnAddingNew(e);
	  }
	}
}
