namespace A {
  internal sealed class ProvisionRemoteWipe {

    public ProvisionRemoteWipe() {

    }

    /// <summary>
    /// No fields are read, and nothing is ever passed to F here.
    /// </summary>
    public HP ToNode() {

      HP d = new HP(3596);
      return d;
    }
  }
}
