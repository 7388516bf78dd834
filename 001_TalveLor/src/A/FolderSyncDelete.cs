/*
 * Writes a folder deletion element whose only possible child is ServerId, tagged as in adds and
 * updates.
 */
using TalveLor;

namespace A {
  internal sealed class FolderSyncDelete {

    internal string ServerId;

    public FolderSyncDelete() {

    }

    public WbxmlNode ToNode() {

      WbxmlNode d = new WbxmlNode(1808);
      if (this.ServerId != null) {
        WbxmlNode dd = new WbxmlNode(1800);
        dd.Text = this.ServerId;
        d.Add(dd);
      }
      return d;
    }
  }
}
