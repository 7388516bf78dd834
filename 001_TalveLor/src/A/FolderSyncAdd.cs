using System.Globalization;

namespace A {
  internal sealed class FolderSyncAdd {

    internal string ServerId;
    internal string ParentId;
    internal string DisplayName;
    internal uint? Type;

    public FolderSyncAdd() {

    }

    /// <summary>
    /// Fields go in the order server id, parent id, display name, type. A null field, or a Type
    /// without a value, is left out.
    /// </summary>
    public HP ToNode() {

      HP d = new HP(1807);
      if (this.ServerId != null) {
        HP dd = new HP(1800);
        dd.Text = this.ServerId;
        d.Add(dd);
      }
      if (this.ParentId != null) {
        HP dd = new HP(1801);
        dd.Text = this.ParentId;
        d.Add(dd);
      }
      if (this.DisplayName != null) {
        HP dd = new HP(1799);
        dd.Text = this.DisplayName;
        d.Add(dd);
      }
      // Invariant culture keeps the number plain digits.
      if (this.Type.HasValue) {
        HP dd = new HP(1802);
        dd.Text = this.Type.Value.ToString(CultureInfo.InvariantCulture);
        d.Add(dd);
      }
      return d;
    }
  }
}
