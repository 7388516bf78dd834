/*
 * Serializes the result of one change in the order ServerId, Class, ApplicationData, Status,
 * InstanceId, skipping unset fields. Per-field handling matches SyncAddItem, though the outer tag
 * and the order differ.
 */
using System.Globalization;
using TalveLor;

namespace A {
  internal sealed class SyncChangeItem {

    internal string ServerId;
    internal string Class;
    internal WbxmlNode ApplicationData;
    internal uint? Status;
    internal string InstanceId;

    public SyncChangeItem() {

    }

    public WbxmlNode ToNode() {

      WbxmlNode d = new WbxmlNode(8);
      if (this.ServerId != null) {
        WbxmlNode dd = new WbxmlNode(13);
        dd.Text = this.ServerId;
        d.Add(dd);
      }
      if (this.Class != null) {
        WbxmlNode dd = new WbxmlNode(16);
        dd.Text = this.Class;
        d.Add(dd);
      }
      if (this.ApplicationData != null) {
        d.Add(this.ApplicationData);
      }
      if (this.Status.HasValue) {
        WbxmlNode dd = new WbxmlNode(14);
        dd.Text = this.Status.Value.ToString(CultureInfo.InvariantCulture);
        d.Add(dd);
      }
      if (this.InstanceId != null) {
        // InstanceId is written under tag 4397, the tag SyncChangeRequest and SyncDeleteRequest
        // read it from.
        WbxmlNode dd = new WbxmlNode(4397);
        dd.Text = this.InstanceId;
        d.Add(dd);
      }
      return d;
    }
  }
}
