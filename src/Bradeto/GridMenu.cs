using System;
using System.Windows.Forms;

namespace Bradeto {
  // Represents the menu that determines which table we are looking at / editing
  class GridMenu {
    /// <summary>
    /// The strip and its items are declared here but never created or wired to the handlers in this
    /// class.
    /// </summary>
    ToolStrip ToolStrip1;
    ToolStripDropDownButton ToolStripDropDownButton1;
    ToolStripMenuItem ProfileTableToolStripMenuItem;
    ToolStripMenuItem MaterialTableToolStripMenuItem;
    ToolStripMenuItem CombinationTableToolStripMenuItem;

    /// <summary>
    /// Every menu choice is forwarded to this handler, so it must be non-null before any handler
    /// fires.
    /// </summary>
    GridCtlHandler GridHandler;

    // Constructor
    public GridMenu(GridCtlHandler Hndl)
    {
      GridHandler = Hndl;
    }

    /// <summary>
    /// Each handler ignores sender and event args and only switches the table mode.
    /// </summary>
    void OnMenu1(Object sender, EventArgs e) { GridHandler.SetMode(TableEnum.kProfs); }
    void OnMenu2(Object sender, EventArgs e) { GridHandler.SetMode(TableEnum.kMats); }
    void OnMenu3(Object sender, EventArgs e) { GridHandler.SetMode(TableEnum.kCombs); }
  } // class GridMenu
} // namespace Bradeto
