/*
 * Serializes the result of one add as ClientId, ServerId, the caller-supplied ApplicationData
 * node, Class, then Status, omitting each one that is unset.
 */
using System.Globalization;
using TalveLor;

namespace A {
  internal sealed class SyncAddItem {

    internal string ClientId;
    internal string ServerId;
    /// <summary>
    /// Holds an already-built node that ToNode adds as is, so its tag and content come from whoever
    /// set it.
    /// </summary>
    internal WbxmlNode ApplicationData;
    internal string Class;
    internal uint? Status;

    public SyncAddItem() {

    }

    public WbxmlNode ToNode() {

      WbxmlNode d = new WbxmlNode(7);
      if (this.ClientId != null) {
        WbxmlNode dd = new WbxmlNode(12);
        dd.Text = this.ClientId;
        d.Add(dd);
      }
      if (this.ServerId != null) {
        WbxmlNode dd = new WbxmlNode(13);
        dd.Text = this.ServerId;
        d.Add(dd);
      }
      if (this.ApplicationData != null) {
        d.Add(this.ApplicationData);
      }
      if (this.Class != null) {
        WbxmlNode dd = new WbxmlNode(16);
        dd.Text = this.Class;
        d.Add(dd);
      }
      if (this.Status.HasValue) {
        WbxmlNode dd = new WbxmlNode(14);
        // Status is written in invariant-culture digits, so 1 becomes "1".
        dd.Text = this.Status.Value.ToString(CultureInfo.InvariantCulture);
        d.Add(dd);
      }
      return d;
    }
  }
}
