/// <summary>
/// Holds a value type in a class, so that several holders share one mutable value.
/// </summary>
internal class ValueRef<T> where T : struct
{
    public T Value;

    public ValueRef(T Val)
    {
        Value = Val;
    }

    public ValueRef()
    {
    }
}
