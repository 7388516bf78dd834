using System.Globalization;

namespace A {
  internal sealed class FolderSyncResponse {

    internal byte? Status;
    internal string SyncKey;
    internal FolderSyncChanges Changes;

    public FolderSyncResponse() {

    }

    /// <summary>
    /// The order is status, sync key, then changes. Each is skipped when unset, so with nothing set
    /// F is never called.
    /// </summary>
    public HP ToNode() {

      HP d = new HP(1814);
      if (this.Status.HasValue) {
        HP dd = new HP(1804);
        dd.Text = this.Status.Value.ToString(CultureInfo.InvariantCulture);
        d.Add(dd);
      }
      if (this.SyncKey != null) {
        HP dd = new HP(1810);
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
