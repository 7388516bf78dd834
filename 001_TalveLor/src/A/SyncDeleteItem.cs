/*
 * Serializes one delete as ServerId, Class and InstanceId in that order, each only when non-null,
 * with the same child tags SyncChangeItem uses; a new instance yields an empty element.
 */
using TalveLor;

namespace A {
  internal sealed class SyncDeleteItem {

    internal string ServerId;
    internal string Class;
    internal string InstanceId;

    public SyncDeleteItem() {

    }

    public WbxmlNode ToNode() {

      WbxmlNode d = new WbxmlNode(9);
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
      if (this.InstanceId != null) {
        WbxmlNode dd = new WbxmlNode(4397);
        dd.Text = this.InstanceId;
        d.Add(dd);
      }
      return d;
    }
  }
}
