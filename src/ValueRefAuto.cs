/*
 * Holds a ValueRef<T> in Ref, with methods that read and write its Value, and disposes it when
 * disposed.
 */
using System;
using System.Runtime.CompilerServices;

class ValueRefAuto<T> : IDisposable where T : struct
{
    public ValueRef<T> Ref;
    [SpecialName]
    public T op_Implicit() { return Ref.Value; }
    [SpecialName]
    public void op_Assign(T b) { Ref.Value = b; }
    public ValueRefAuto() { Ref = new ValueRef<T>(); }
    public ValueRefAuto(T b) { Ref = new ValueRef<T>(b); }
    private void clear() {
        // Ref is disposed only if its type implements IDisposable; otherwise clearing does
        // nothing.
        IDisposable da = Ref as IDisposable;
        if (da != null) da.Dispose();
    }

    protected virtual void Dispose(bool disposing) { if (disposing) { clear(); } }
    /// <summary>
    /// Calls Dispose virtual method with disposing=true, then prevents being called by GC.<b>SuppressFinalize.</b>
    /// </summary>
    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
}
