/*
 * Reads ServerId from any child tagged 13: with several such children the last wins, and with none
 * it stays null.
 */
using TalveLor;

namespace A {
  internal sealed class SyncFetchRequest {

    internal string ServerId;

    internal SyncFetchRequest(WbxmlNode d) {

      foreach (WbxmlNode dIter in d.Children) {
        if (dIter.Tag == 13) {
          this.ServerId = dIter.Text;
        }
      }
    }
  }
}
