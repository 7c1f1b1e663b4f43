/*
 * Clears a shared boolean for the life of a using block and sets it back to true on Dispose, but
 * only if it was true when constructed; a flag that was already false is left untouched.
 */
using System;
using cliext;

class SwitchOffBool: IDisposable
{
    public SwitchOffBool(ValueRefAuto<bool> B) {
        ValueRef<bool> Ref = B.Ref;
        if(Ref.Value) {
            m_Ref = Ref;
            Ref.Value = false;
        }
    }
    public SwitchOffBool(ValueRef<bool> Ref) {
        if(Ref.Value) {
            m_Ref = Ref;
            Ref.Value = false;
        }
    }
    private void RestoreValue () {
        if(m_Ref != null) {
            m_Ref.Value = true;
        }
    }
    protected virtual void Dispose(bool bDisposing) 
    {
        if(bDisposing)
            RestoreValue ();
    }
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
private ValueRef<bool> m_Ref;
}
