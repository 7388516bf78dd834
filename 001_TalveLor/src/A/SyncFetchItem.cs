using System.Globalization;

namespace A {
  internal sealed class SyncFetchItem {

    internal string ServerId;
    internal uint? Status;
    internal HP ApplicationData;

    public SyncFetchItem() {

    }

    /// <summary>
    /// Each field is passed on only when it is set.
    /// </summary>
    public HP ToNode() {

      HP d = new HP(10);
      if (this.ServerId != null) {
        HP dd = new HP(13);
        dd.Text = this.ServerId;
        d.Add(dd);
      }
      if (this.Status.HasValue) {
        HP dd = new HP(14);
        // Invariant culture keeps the digits independent of the thread's culture settings.
        dd.Text = this.Status.Value.ToString(CultureInfo.InvariantCulture);
        d.Add(dd);
      }
      if (this.ApplicationData != null) {
        d.Add(this.ApplicationData);
      }
      return d;
    }
  }
}
