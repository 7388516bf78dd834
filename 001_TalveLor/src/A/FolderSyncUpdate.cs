/*
 * Serializes one folder update with the same child tags and order as FolderSyncAdd (ServerId,
 * ParentId, DisplayName, Type). Only the outer tag differs, and unset fields produce no child.
 */
using System.Globalization;
using TalveLor;

namespace A {
  internal sealed class FolderSyncUpdate {

    internal string ServerId;
    internal string ParentId;
    internal string DisplayName;
    internal uint? Type;

    public FolderSyncUpdate() {

    }

    public WbxmlNode ToNode() {

      WbxmlNode d = new WbxmlNode(1809);
      if (this.ServerId != null) {
        WbxmlNode dd = new WbxmlNode(1800);
        dd.Text = this.ServerId;
        d.Add(dd);
      }
      if (this.ParentId != null) {
        WbxmlNode dd = new WbxmlNode(1801);
        dd.Text = this.ParentId;
        d.Add(dd);
      }
      if (this.DisplayName != null) {
        WbxmlNode dd = new WbxmlNode(1799);
        dd.Text = this.DisplayName;
        d.Add(dd);
      }
      // Type is written in the invariant culture, so 3 becomes "3" on any machine.
      if (this.Type.HasValue) {
        WbxmlNode dd = new WbxmlNode(1802);
        dd.Text = this.Type.Value.ToString(CultureInfo.InvariantCulture);
        d.Add(dd);
      }
      return d;
    }
  }
}
