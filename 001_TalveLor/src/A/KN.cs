namespace A
{
    /// <summary>
    /// An item record that writes itself as a node and compares with another of its kind.
    /// </summary>
    internal interface KN
    {
        HP A();

        int C(KN other);
    }
}
