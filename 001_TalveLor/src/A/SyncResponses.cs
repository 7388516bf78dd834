/*
 * Builds the responses element from four lists in the order adds, fetches, changes, deletes,
 * keeping list order within each kind and skipping null lists. This kind order differs from the
 * one SyncCommands uses.
 */
using System.Collections.Generic;
using TalveLor;

namespace A {
  internal sealed class SyncResponses {

    internal List<SyncAddItem> Adds;
    internal List<SyncFetchItem> Fetches;
    internal List<SyncChangeItem> Changes;
    internal List<SyncDeleteItem> Deletes;

    public SyncResponses() {

    }

    public WbxmlNode ToNode() {

      // Adds and Changes use the same item classes as SyncCommands, so their child layout matches.
      WbxmlNode d = new WbxmlNode(6);
      if (this.Adds != null) {
        foreach (SyncAddItem udIter in this.Adds) {
          d.Add(udIter.ToNode());
        }
      }
      if (this.Fetches != null) {
        foreach (SyncFetchItem tdIter in this.Fetches) {
          d.Add(tdIter.ToNode());
        }
      }
      if (this.Changes != null) {
        foreach (SyncChangeItem wdIter in this.Changes) {
          d.Add(wdIter.ToNode());
        }
      }
      if (this.Deletes != null) {
        foreach (SyncDeleteItem vdIter in this.Deletes) {
          d.Add(vdIter.ToNode());
        }
      }
      return d;
    }
  }
}
