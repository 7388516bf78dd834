/*
 * Assembles the provisioning reply in a fixed order: device information, then Status, then
 * policies. Unset parts are skipped, and policies come from Policies.Build rather than from a
 * ToNode method like the other parts.
 */
using System.Globalization;
using TalveLor;

namespace A {
  internal sealed class ProvisionResponse {

    internal ProvisionDeviceInformation DeviceInformation;
    internal byte? Status;
    internal ProvisionPolicies Policies;

    public ProvisionResponse() {

    }

    public WbxmlNode ToNode() {

      WbxmlNode d = new WbxmlNode(3589);
      if (this.DeviceInformation != null) {
        d.Add(this.DeviceInformation.ToNode());
      }
      if (this.Status.HasValue) {
        WbxmlNode dd = new WbxmlNode(3595);
        dd.Text = this.Status.Value.ToString(CultureInfo.InvariantCulture);
        d.Add(dd);
      }
      if (this.Policies != null) {
        d.Add(this.Policies.Build());
      }
      return d;
    }
  }
}
