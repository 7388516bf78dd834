/*
 * Starts the estimate request parse: the child tagged 1543 is handed to
 * GetItemEstimateCollectionsRequest, and Collections stays null if there is none.
 */
using TalveLor;

namespace A {
  internal sealed class GetItemEstimateRequest {

    internal GetItemEstimateCollectionsRequest Collections;

    internal GetItemEstimateRequest(WbxmlNode d) {

      foreach (WbxmlNode dIter in d.Children) {
        switch (dIter.Tag) {
          case 1543:
            this.Collections = new GetItemEstimateCollectionsRequest(dIter);
            break;
        }
      }
    }
  }
}
