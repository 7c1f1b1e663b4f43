using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Bradeto {
  // interface for Tabled objects that have lists of properties
  interface IPropertyList {
    /// <summary>
    /// Lists are passed as object, so callers must cast to the concrete list type the implementer
    /// uses.
    /// </summary>
    object GetPropertyList(int iIndex);
    void SetPropertyList(int iIndex, object lst);
    void SetPropertyDescriptions(List<PropertyListItemDescriptor> lst);
    /// <summary>
    /// Restore takes the same descriptor list shape as SetPropertyDescriptions, so the two can undo
    /// each other.
    /// </summary>
    void RestorePropertyDescriptions(List<PropertyListItemDescriptor> lst);
    int GetBasePropCount();
    void InsertProperty(int iIndex);
    void ChangePropertyType(int iIndex);
    void DeleteProperty(int iIndex);
  }; // IPropertyList interface

} // namespace Bradeto
