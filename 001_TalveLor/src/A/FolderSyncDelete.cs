namespace A {
  internal sealed class FolderSyncDelete {

    internal string ServerId;

    public FolderSyncDelete() {

    }

    /// <summary>
    /// When ServerId is null, F is never called on the result.
    /// </summary>
    public HP ToNode() {

      HP d = new HP(1808);
      if (this.ServerId != null) {
        HP dd = new HP(1800);
        dd.Text = this.ServerId;
        d.Add(dd);
      }
      return d;
    }
  }
}
