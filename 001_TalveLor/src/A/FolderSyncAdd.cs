/*
 * Serializes one folder addition into a WbxmlNode. Children are written in a fixed order
 * (ServerId, ParentId, DisplayName, Type) and only for fields that are set, so a fresh instance
 * yields an element with no children.
 */
using System.Globalization;
using TalveLor;

namespace A {
  internal sealed class FolderSyncAdd {

    internal string ServerId;
    internal string ParentId;
    internal string DisplayName;
    internal uint? Type;

    public FolderSyncAdd() {

    }

    public WbxmlNode ToNode() {

      WbxmlNode d = new WbxmlNode(1807);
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
      if (this.Type.HasValue) {
        WbxmlNode dd = new WbxmlNode(1802);
        // The invariant culture keeps the digits culture-neutral, so Type 12 is written as "12".
        dd.Text = this.Type.Value.ToString(CultureInfo.InvariantCulture);
        d.Add(dd);
      }
      return d;
    }
  }
}
