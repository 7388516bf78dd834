namespace A {
  internal sealed class SyncDeleteItem {

    internal string ServerId;
    internal string Class;
    internal string InstanceId;

    public SyncDeleteItem() {

    }

    /// <summary>
    /// Any of the three fields may be null and is then left out. With all three null, F is never
    /// called.
    /// </summary>
    public HP ToNode() {

      HP d = new HP(9);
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
      if (this.InstanceId != null) {
        HP dd = new HP(4397);
        dd.Text = this.InstanceId;
        d.Add(dd);
      }
      return d;
    }
  }
}
