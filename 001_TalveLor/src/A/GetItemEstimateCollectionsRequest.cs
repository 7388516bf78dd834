/*
 * Collects every child tagged 1544 as a GetItemEstimateCollectionRequest, in document order, and
 * ignores all other children.
 */
using System.Collections.Generic;
using TalveLor;

namespace A {
  internal sealed class GetItemEstimateCollectionsRequest {

    internal List<GetItemEstimateCollectionRequest> Items;

    internal GetItemEstimateCollectionsRequest(WbxmlNode d) {

      foreach (WbxmlNode dIter in d.Children) {
        switch (dIter.Tag) {
          case 1544:
            // The list is created on the first match, so Items stays null, not empty, when no
            // collection is present.
            if (this.Items == null) {
              this.Items = new List<GetItemEstimateCollectionRequest>();
            }
            this.Items.Add(new GetItemEstimateCollectionRequest(dIter));
            break;
        }
      }
    }
  }
}
