using System.Globalization;

namespace A {
  internal sealed class ProvisionDeviceInformation {
    internal byte? Status;
    internal ProvisionRemoteWipe RemoteWipe;

    public ProvisionDeviceInformation() {

    }

    /// <summary>
    /// When Status is set, it comes before the remote wipe part. Either can be absent, and then F
    /// is not called for it.
    /// </summary>
    public HP ToNode() {

      HP d = new HP(4630);
      if (this.Status.HasValue) {
        HP dd = new HP(4614);
        dd.Text = this.Status.Value.ToString(CultureInfo.InvariantCulture);
        d.Add(dd);
      }
      if (this.RemoteWipe != null) {
        d.Add(this.RemoteWipe.ToNode());
      }
      return d;
    }
  }
}
