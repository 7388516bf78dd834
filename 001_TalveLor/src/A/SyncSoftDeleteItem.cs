namespace A {
  internal sealed class SyncSoftDeleteItem {

    internal string ServerId;

    public SyncSoftDeleteItem() {

    }

    /// <summary>
    /// When ServerId is null, F is never called on the result.
    /// </summary>
    public HP ToNode() {

      HP d = new HP(33);
      if (this.ServerId != null) {
        HP dd = new HP(13);
        dd.Text = this.ServerId;
        d.Add(dd);
      }
      return d;
    }
  }
}
