/*
 * Sorts a client commands node's children into add, delete, change and fetch lists by tag,
 * building each entry with the matching request class; other tags are ignored.
 */
using System.Collections.Generic;
using TalveLor;

namespace A {
  internal sealed class SyncCommandsRequest {

    internal List<SyncAddRequest> Adds;
    internal List<SyncDeleteRequest> Deletes;
    internal List<SyncChangeRequest> Changes;
    internal List<SyncFetchRequest> Fetches;

    internal SyncCommandsRequest(WbxmlNode d) {

      // Each list is created on first use and stays null if its kind never appears. Order within a
      // list follows the input, but the interleaving between kinds, such as a delete before an
      // add, is lost.
      foreach (WbxmlNode dIter in d.Children) {
        switch (dIter.Tag) {
          case 7:
            if (this.Adds == null) {
              this.Adds = new List<SyncAddRequest>();
            }
            this.Adds.Add(new SyncAddRequest(dIter));
            break;
          case 9:
            if (this.Deletes == null) {
              this.Deletes = new List<SyncDeleteRequest>();
            }
            this.Deletes.Add(new SyncDeleteRequest(dIter));
            break;
          case 8:
            if (this.Changes == null) {
              this.Changes = new List<SyncChangeRequest>();
            }
            this.Changes.Add(new SyncChangeRequest(dIter));
            break;
          case 10:
            if (this.Fetches == null) {
              this.Fetches = new List<SyncFetchRequest>();
            }
            this.Fetches.Add(new SyncFetchRequest(dIter));
            break;
        }
      }
    }
  }
}
