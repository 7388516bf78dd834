using System;

namespace A {
  internal sealed class GetItemEstimateCollectionRequest {

    internal string SyncKey;
    internal string CollectionId;
    internal bool? ConversationMode;
    internal GetItemEstimateOptionsRequest Options;
    internal uint? FilterType;

    internal GetItemEstimateCollectionRequest(HP d) {

      foreach (HP dIter in d.H) {
        switch (dIter.A) {
          case 11:
            this.SyncKey = dIter.C;
            break;
          case 1546:
            this.CollectionId = dIter.C;
            break;
          case 39:
            // A null C means true. "0" means false, any other integer means true, and non-integer
            // text throws.
            this.ConversationMode = (dIter.C == null || Int32.Parse(dIter.C) != 0 ? true : false);
            break;
          case 23:
            this.Options = new GetItemEstimateOptionsRequest(dIter);
            break;
          case 24:
            // This top-level FilterType is separate from the one inside Options, and both may be
            // set.
            this.FilterType = (dIter.C != null ? UInt32.Parse(dIter.C) : (uint?)null);
            break;
        }
      }
    }
  }
}
