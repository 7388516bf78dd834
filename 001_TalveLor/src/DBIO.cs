using System.Threading;

/// <summary>
/// The gates of the stores, one for each kind of database work. StartOrWait enters a gate,
/// waiting while another caller is inside it, and Done leaves it.
/// </summary>
internal sealed class DBIO {
  internal readonly Gate contentBump = new Gate(), contentFind = new Gate(), contentAdd = new Gate(), contentInsert = new Gate(),
                         contentFindBySourcePath = new Gate(), contentActiveDirTreeBySource = new Gate(),
                         contentGetChangedContents = new Gate(), contentGetActiveByHash = new Gate();
  internal readonly Gate setBitPositions = new Gate();

  internal sealed class Gate {
    private readonly SemaphoreSlim inside = new SemaphoreSlim(1, 1);

    internal void StartOrWait() => inside.Wait();
    internal void Done() => inside.Release();
  }
}
