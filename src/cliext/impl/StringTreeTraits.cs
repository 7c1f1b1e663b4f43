/*
 * Tree traits for string sets where each value is its own key, ordered by a less-than delegate and
 * built with duplicates off.
 */
using System;
using Microsoft.VisualC.StlClr;

namespace cliext.impl
{
internal abstract class StringTreeTraits : Tree<StringTreeNode, String, String>{
internal BinaryDelegate<String,String,bool> comp;
internal bool _Multi;
public StringTreeTraits(BinaryDelegate<String,String,bool> _Pred) { this.comp = _Pred; this._Multi = false; }
/// <summary>
/// Without a predicate, ordering falls back to Module1.IsWideStringLess.
/// </summary>
public StringTreeTraits() { this.comp = new BinaryDelegate<String, String, Boolean>(Module1.IsWideStringLess); this._Multi = false; }
public BinaryDelegate<String,String,bool> key_comp(){return comp;}
public BinaryDelegate<String,String,bool> value_comp(){return comp;}
/// <summary>
/// Key and value are the same string.
/// </summary>
public static String get_key(ref String _Val){return _Val;}
public static void unmake_value(ref String _Val){}
 }
 }
