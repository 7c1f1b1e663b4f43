using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


namespace Bradeto {
  // Structure for a simple double vertex
  struct BradetoPoint {
    /// <summary>
    /// The third coordinate is upper case Z while the others are lower case.
    /// </summary>
    public double x, y, Z;
  } // struct BradetoPoint


} // namespace Bradeto
