/*
 * Reads nothing from its node, so only whether SyncRequest created one carries information.
 */
using TalveLor;

namespace A {
  internal sealed class SyncPartialRequest {

    internal SyncPartialRequest(WbxmlNode d) {

    }
  }
}
