/*
 * Wraps each GetItemEstimateResult node, in list order, in one response element. A null or empty
 * Responses yields an element with no children.
 */
using System.Collections.Generic;
using TalveLor;

namespace A {
  internal sealed class GetItemEstimateResponse {
    internal List<GetItemEstimateResult> Responses;

    public GetItemEstimateResponse() {

    }

    public WbxmlNode ToNode() {

      WbxmlNode d = new WbxmlNode(1541);
      if (this.Responses != null) {
        foreach (GetItemEstimateResult meIter in this.Responses) {
          d.Add(meIter.ToNode());
        }
      }
      return d;
    }
  }
}
