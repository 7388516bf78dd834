namespace A {
  internal sealed class SyncDeleteRequest {

    internal string ServerId;
    internal string InstanceId;

    /// <summary>
    /// Both fields stay null unless a matching child appears, and the last match wins.
    /// </summary>
    internal SyncDeleteRequest(HP d) {

      foreach (HP dIter in d.H) {
        switch (dIter.A) {
          case 13:
            this.ServerId = dIter.C;
            break;
          case 4397:
            this.InstanceId = dIter.C;
            break;
        }
      }
    }
  }
}
