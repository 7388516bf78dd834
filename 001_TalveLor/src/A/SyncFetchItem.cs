/*
 * Serializes one fetch result as ServerId, Status in invariant-culture digits, then the
 * caller-built ApplicationData node added as is. Each part is omitted when unset, so the element
 * can hold only ServerId and Status.
 */
using System.Globalization;
using TalveLor;

namespace A {
  internal sealed class SyncFetchItem {

    internal string ServerId;
    internal uint? Status;
    internal WbxmlNode ApplicationData;

    public SyncFetchItem() {

    }

    public WbxmlNode ToNode() {

      WbxmlNode d = new WbxmlNode(10);
      if (this.ServerId != null) {
        WbxmlNode dd = new WbxmlNode(13);
        dd.Text = this.ServerId;
        d.Add(dd);
      }
      if (this.Status.HasValue) {
        WbxmlNode dd = new WbxmlNode(14);
        dd.Text = this.Status.Value.ToString(CultureInfo.InvariantCulture);
        d.Add(dd);
      }
      if (this.ApplicationData != null) {
        d.Add(this.ApplicationData);
      }
      return d;
    }
  }
}
