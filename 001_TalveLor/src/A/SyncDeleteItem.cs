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
        dd.C = this.ServerId;
        d.F(dd);
      }
      if (this.Class != null) {
        HP dd = new HP(16);
        dd.C = this.Class;
        d.F(dd);
      }
      if (this.InstanceId != null) {
        HP dd = new HP(4397);
        dd.C = this.InstanceId;
        d.F(dd);
      }
      return d;
    }
  }
}
