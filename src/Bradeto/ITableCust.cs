using System;
using System.Collections.Specialized;
using System.Collections.Generic;

namespace Bradeto {
  // interface for tables and records that support customization of the extra properties
  interface ITableCust {
    /// <summary>
    /// Columns can be looked up by index or by name, so the names here must stay unique.
    /// </summary>
    void InsertProperty(PropertyData D);
    /// <summary>
    /// Only the extra properties past this base count are customizable.
    /// </summary>
    int GetElemBasePropertyCount();
    PropertyListItemDescriptor GetPropertyData(int iCol);
    PropertyListItemDescriptor GetPropertyData(string Name);
    void SetPropertyData(PropertyData D);
    void DeleteProperty(int iIndex);
    StringCollection GetNames();
    List<Type> GetTypes();
  }; // ITableCust interface

} // namespace Bradeto
