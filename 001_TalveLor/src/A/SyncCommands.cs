/*
 * Builds the server's commands element from four lists, writing all adds, then all deletes, then
 * all changes, then all soft deletes. List order is kept within each kind, and a null list is
 * skipped.
 */
using System.Collections.Generic;
using TalveLor;

namespace A {
  internal sealed class SyncCommands {
    internal List<SyncAddItem> Adds;
    internal List<SyncDeleteItem> Deletes;
    internal List<SyncChangeItem> Changes;
    internal List<SyncSoftDeleteItem> SoftDeletes;

    public SyncCommands() {

    }

    public WbxmlNode ToNode() {

      // An object with all four lists null still yields an empty element.
      WbxmlNode d = new WbxmlNode(22);
      if (this.Adds != null) {
        foreach (SyncAddItem udIter in this.Adds) {
          d.Add(udIter.ToNode());
        }
      }
      if (this.Deletes != null) {
        foreach (SyncDeleteItem vdIter in this.Deletes) {
          d.Add(vdIter.ToNode());
        }
      }
      if (this.Changes != null) {
        foreach (SyncChangeItem wdIter in this.Changes) {
          d.Add(wdIter.ToNode());
        }
      }
      if (this.SoftDeletes != null) {
        foreach (SyncSoftDeleteItem xdIter in this.SoftDeletes) {
          d.Add(xdIter.ToNode());
        }
      }
      return d;
    }
  }
}
