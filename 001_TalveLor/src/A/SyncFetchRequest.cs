namespace A {
  internal sealed class SyncFetchRequest {

    internal string ServerId;

    /// <summary>
    /// When several children match 13, the last one sets ServerId.
    /// </summary>
    internal SyncFetchRequest(HP d) {

      foreach (HP dIter in d.H) {
        if (dIter.A == 13) {
          this.ServerId = dIter.C;
        }
      }
    }
  }
}
