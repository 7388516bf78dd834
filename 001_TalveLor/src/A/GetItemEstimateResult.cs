/*
 * Serializes one estimate result as an optional Status in invariant-culture digits, followed by
 * the nested node from GetItemEstimateCollection.ToNode. Either part is omitted when unset.
 */
using System.Globalization;
using TalveLor;

namespace A {
  internal sealed class GetItemEstimateResult {
    internal byte? Status;
    internal GetItemEstimateCollection Collection;

    public GetItemEstimateResult() {

    }

    public WbxmlNode ToNode() {

      WbxmlNode d = new WbxmlNode(1549);
      if (this.Status.HasValue) {
        WbxmlNode dd = new WbxmlNode(1550);
        dd.Text = this.Status.Value.ToString(CultureInfo.InvariantCulture);
        d.Add(dd);
      }
      if (this.Collection != null) {
        d.Add(this.Collection.ToNode());
      }
      return d;
    }
  }
}
