/*
 * Builds the device-information element: Status first when set, then the remote-wipe element when
 * RemoteWipe is non-null. ProvisionRemoteWipe produces that element with no children.
 */
using System.Globalization;
using TalveLor;

namespace A {
  internal sealed class ProvisionDeviceInformation {
    internal byte? Status;
    internal ProvisionRemoteWipe RemoteWipe;

    public ProvisionDeviceInformation() {

    }

    public WbxmlNode ToNode() {

      WbxmlNode d = new WbxmlNode(4630);
      if (this.Status.HasValue) {
        WbxmlNode dd = new WbxmlNode(4614);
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
