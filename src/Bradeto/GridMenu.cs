using System;
using System.Windows.Forms;

namespace Bradeto {
  // Represents the menu that determines which table we are looking at / editing
  class GridMenu {
    /// <summary>
    /// The strip and its items, built and wired to the handlers by CreateStrip.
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
    /// Builds the strip above the grid: one drop-down button whose three items switch the table,
    /// docked at the top of Parent.
    /// </summary>
    public void CreateStrip(Control Parent)
    {
      ToolStrip1 = new ToolStrip();
      ToolStripDropDownButton1 = new ToolStripDropDownButton("Table");
      ProfileTableToolStripMenuItem = new ToolStripMenuItem("Sections", null, OnProfileTable);
      MaterialTableToolStripMenuItem = new ToolStripMenuItem("Materials", null, OnMaterialTable);
      CombinationTableToolStripMenuItem = new ToolStripMenuItem("Combinations", null, OnCombinationTable);
      ToolStripDropDownButton1.DropDownItems.AddRange(new ToolStripItem[] {
        ProfileTableToolStripMenuItem, MaterialTableToolStripMenuItem, CombinationTableToolStripMenuItem });
      ToolStrip1.Items.Add(ToolStripDropDownButton1);
      Parent.Controls.Add(ToolStrip1);
    }

    /// <summary>
    /// Each handler ignores sender and event args and only switches the table mode.
    /// </summary>
    void OnProfileTable(Object sender, EventArgs e) { GridHandler.SetMode(TableEnum.kProfs); }
    void OnMaterialTable(Object sender, EventArgs e) { GridHandler.SetMode(TableEnum.kMats); }
    void OnCombinationTable(Object sender, EventArgs e) { GridHandler.SetMode(TableEnum.kCombs); }
  } // class GridMenu
} // namespace Bradeto
