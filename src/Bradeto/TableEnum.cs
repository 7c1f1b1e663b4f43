using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace Bradeto {
  // Enum type for the grid controller to determine which table type is to be displayed
  enum TableEnum : int { kProfs = 0, kMats, kCombs };   
} // namespace Bradeto
