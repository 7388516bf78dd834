/*
 * Writes one collection estimate: CollectionId under tag 1546, the tag
 * GetItemEstimateCollectionRequest reads it from, followed by Estimate in invariant-culture
 * digits. Unset fields are omitted.
 */
using System.Globalization;
using TalveLor;

namespace A {
  internal sealed class GetItemEstimateCollection {
    internal string CollectionId;
    /// <summary>
    /// This is a byte, so only values 0 to 255 fit.
    /// </summary>
    internal byte? Estimate;

    public GetItemEstimateCollection() {

    }

    public WbxmlNode ToNode() {

      WbxmlNode d = new WbxmlNode(1544);
      if (this.CollectionId != null) {
        WbxmlNode dd = new WbxmlNode(1546);
        dd.Text = this.CollectionId;
        d.Add(dd);
      }
      if (this.Estimate.HasValue) {
        WbxmlNode dd = new WbxmlNode(1548);
        dd.Text = this.Estimate.Value.ToString(CultureInfo.InvariantCulture);
        d.Add(dd);
      }
      return d;
    }
  }
}
