/*
 * Each call returns a new element with no children and no text.
 */
using TalveLor;

namespace A {
  internal sealed class ProvisionRemoteWipe {

    public ProvisionRemoteWipe() {

    }

    public WbxmlNode ToNode() {

      WbxmlNode d = new WbxmlNode(3596);
      return d;
    }
  }
}
