using System.Globalization;

namespace A {
  internal sealed class GetItemEstimateResult {
    internal byte? Status;
    internal GetItemEstimateCollection Collection;

    public GetItemEstimateResult() {

    }

    /// <summary>
    /// Status is a byte, so it ranges from 0 to 255. The collection block is skipped when
    /// Collection is null.
    /// </summary>
    public HP ToNode() {

      HP d = new HP(1549);
      if (this.Status.HasValue) {
        HP dd = new HP(1550);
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
