/*
 * Numbers script kinds from zero, with kAll last at value four.
 */
using System.Windows.Forms;

namespace Bradeto {
  enum ScriptEnum { kValidate = 0, kAutofill, kContours, kUserData, kAll };
} // namespace Bradeto
