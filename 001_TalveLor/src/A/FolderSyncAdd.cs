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
        dd.C = this.ServerId;
        d.F(dd);
      }
      if (this.ParentId != null) {
        HP dd = new HP(1801);
        dd.C = this.ParentId;
        d.F(dd);
      }
      if (this.DisplayName != null) {
        HP dd = new HP(1799);
        dd.C = this.DisplayName;
        d.F(dd);
      }
      // Invariant culture keeps the number plain digits.
      if (this.Type.HasValue) {
        HP dd = new HP(1802);
        dd.C = this.Type.Value.ToString(CultureInfo.InvariantCulture);
        d.F(dd);
      }
      return d;
    }
  }
}
