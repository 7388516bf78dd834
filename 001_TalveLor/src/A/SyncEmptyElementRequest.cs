/*
 * The constructor reads nothing from the node, so an instance carries no data.
 */
using TalveLor;

namespace A {
  internal sealed class SyncEmptyElementRequest {

    internal SyncEmptyElementRequest(WbxmlNode d) {

    }
  }
}
