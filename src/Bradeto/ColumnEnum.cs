namespace Bradeto {
  // Enumeration that controls the types of columns placed into a DSNestingContainerItem
  enum ColumnEnum { kString = 0, Integer, kDouble };
} // namespace Bradeto
