using System.Collections.Generic;

namespace A {
  internal sealed class SyncCollectionsRequest {

    internal List<AE> Items;

    internal SyncCollectionsRequest(HP d) {

      foreach (HP dIter in d.Children) {
        if (dIter.Tag == 15) {
          // Items stays null when no child matches 15, so readers must check for null.
          if (this.Items == null) {
            this.Items = new List<AE>();
          }
          this.Items.Add(new AE(dIter));
        }
      }
    }
  }
}
