namespace cliext
{
	// map from material to its row index
	internal class MaterialIndexMap : impl.MapTree<MaterialKey, int>
	{
		protected override bool _Less(MaterialKey _Key1, MaterialKey _Key2) { return Module1.LessThanMaterialKey(_Key1, _Key2); }
		protected override bool _Ismulti() { return false; }
	}

	// map from (profile row, material row) to the combination, null while there is none
	internal class CombinationMap : impl.MapTree<CombinationKey, Bradeto.BradetoCombinationBase>
	{
		protected override bool _Less(CombinationKey _Key1, CombinationKey _Key2) { return Module1.LessThanCombinationKey(_Key1, _Key2); }
		protected override bool _Ismulti() { return false; }
	}
}
