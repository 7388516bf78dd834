/*
 * Writes one soft delete whose only possible child is ServerId, tagged as in the other sync items.
 */
using TalveLor;

namespace A {
  internal sealed class SyncSoftDeleteItem {

    internal string ServerId;

    public SyncSoftDeleteItem() {

    }

    public WbxmlNode ToNode() {

      WbxmlNode d = new WbxmlNode(33);
      if (this.ServerId != null) {
        WbxmlNode dd = new WbxmlNode(13);
        dd.Text = this.ServerId;
        d.Add(dd);
      }
      return d;
    }
  }
}
