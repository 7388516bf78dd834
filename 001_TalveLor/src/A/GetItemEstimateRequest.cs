namespace A {
  internal sealed class GetItemEstimateRequest {

    internal GetItemEstimateCollectionsRequest Collections;

    /// <summary>
    /// Only a child matching 1543 is read, and a later one replaces an earlier one.
    /// </summary>
    internal GetItemEstimateRequest(HP d) {

      foreach (HP dIter in d.H) {
        switch (dIter.A) {
          case 1543:
            this.Collections = new GetItemEstimateCollectionsRequest(dIter);
            break;
        }
      }
    }
  }
}
