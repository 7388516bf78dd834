/*
 * Turns each child tagged 15 into a SyncCollectionRequest, in document order. Items is created on
 * the first match and stays null when no such child is present.
 */
using System.Collections.Generic;
using TalveLor;

namespace A {
  internal sealed class SyncCollectionsRequest {

    internal List<SyncCollectionRequest> Items;

    internal SyncCollectionsRequest(WbxmlNode d) {

      foreach (WbxmlNode dIter in d.Children) {
        if (dIter.Tag == 15) {
          if (this.Items == null) {
            this.Items = new List<SyncCollectionRequest>();
          }
          this.Items.Add(new SyncCollectionRequest(dIter));
        }
      }
    }
  }
}
