/*
 * Holds a non-generic IComparer so it can be passed on as one object.
 */
using System.Collections.Generic;
using System.Collections;

 
namespace cliext
{
internal class ComparerHolder{
internal System.Collections.IComparer _Mycomp;
public ComparerHolder(System.Collections.IComparer _Comp){this._Mycomp=_Comp;}
 }
 }
