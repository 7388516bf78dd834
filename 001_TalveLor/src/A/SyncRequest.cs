/*
 * Starts the sync request parse: collections and the partial element are handed to their own
 * classes, while Wait, HeartbeatInterval and WindowSize are parsed from child text into nullable
 * uints.
 */
using System;
using TalveLor;

namespace A {
  internal sealed class SyncRequest {

    internal SyncCollectionsRequest Collections;
    internal SyncPartialRequest Partial;
    internal uint? Wait;
    internal uint? HeartbeatInterval;
    internal uint? WindowSize;

    internal SyncRequest(WbxmlNode d) {

      foreach (WbxmlNode dIter in d.Children) {
        switch (dIter.Tag) {
          case 28:
            this.Collections = new SyncCollectionsRequest(dIter);
            break;
          case 38:
            // Partial holds no data, so a non-null value only records that the element was
            // present.
            this.Partial = new SyncPartialRequest(dIter);
            break;
          case 36:
            this.Wait = (dIter.Text != null ? UInt32.Parse(dIter.Text) : null);
            break;
          case 41:
            this.HeartbeatInterval = (dIter.Text != null ? UInt32.Parse(dIter.Text) : null);
            break;
          case 21:
            this.WindowSize = (dIter.Text != null ? UInt32.Parse(dIter.Text) : null);
            break;
        }
      }
    }
  }
}
