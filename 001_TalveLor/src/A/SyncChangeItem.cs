using System.Globalization;

namespace A {
  internal sealed class SyncChangeItem {

    internal string ServerId;
    internal string Class;
    internal HP ApplicationData;
    internal uint? Status;
    internal string InstanceId;

    public SyncChangeItem() {

    }

    /// <summary>
    /// All five fields are optional. Null strings, a null ApplicationData and a Status without a
    /// value are each skipped.
    /// </summary>
    public HP ToNode() {

      HP d = new HP(8);
      if (this.ServerId != null) {
        HP dd = new HP(13);
        dd.Text = this.ServerId;
        d.Add(dd);
      }
      if (this.Class != null) {
        HP dd = new HP(16);
        dd.Text = this.Class;
        d.Add(dd);
      }
      if (this.ApplicationData != null) {
        d.Add(this.ApplicationData);
      }
      if (this.Status.HasValue) {
        HP dd = new HP(14);
        // With the invariant culture, a status of 1 always becomes "1", whatever the regional
        // settings.
        dd.Text = this.Status.Value.ToString(CultureInfo.InvariantCulture);
        d.Add(dd);
      }
      if (this.InstanceId != null) {
        HP dd = new HP(4397);
        dd.Text = this.InstanceId;
        d.Add(dd);
      }
      return d;
    }
  }
}
