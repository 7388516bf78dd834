/*
 * Reads SyncKey from child tag 1810, the tag FolderSyncResponse writes it under, and ignores other
 * children.
 */
using TalveLor;

namespace A {
  internal sealed class FolderSyncRequest {

    internal string SyncKey;

    internal FolderSyncRequest(WbxmlNode d) {

      foreach (WbxmlNode dIter in d.Children) {
        switch (dIter.Tag) {
          case 1810:
            this.SyncKey = dIter.Text;
            break;
        }
      }
    }
  }
}
