/*
 * Builds the reply element from Status, SyncKey and the nested Changes tree, in that order,
 * omitting whichever is unset. Changes delegates to FolderSyncChanges.ToNode, which in turn
 * serializes each add, delete and update.
 */
using System.Globalization;
using TalveLor;

namespace A {
  internal sealed class FolderSyncResponse {

    internal byte? Status;
    internal string SyncKey;
    internal FolderSyncChanges Changes;

    public FolderSyncResponse() {

    }

    public WbxmlNode ToNode() {

      WbxmlNode d = new WbxmlNode(1814);
      if (this.Status.HasValue) {
        WbxmlNode dd = new WbxmlNode(1804);
        dd.Text = this.Status.Value.ToString(CultureInfo.InvariantCulture);
        d.Add(dd);
      }
      if (this.SyncKey != null) {
        WbxmlNode dd = new WbxmlNode(1810);
        dd.Text = this.SyncKey;
        d.Add(dd);
      }
      if (this.Changes != null) {
        d.Add(this.Changes.ToNode());
      }
      return d;
    }
  }
}
