/*
 * Serializes monitor-size data into WBXML: MonitorSizes wraps at most one MonitorSize, and each
 * MonitorSize field becomes a tagged child element only when it is non-null.
 */
using System.Globalization;

namespace TalveLor.SystemInformation
{
    internal sealed class MonitorSizes
    {
        internal MonitorSize  Size;

        public WbxmlNode ToNode()
        {
            WbxmlNode node = new WbxmlNode(2055);
            if ((this.Size!=null)) node.Add(this.Size.ToNode());
            return node;
        }
    }

    internal sealed class MonitorSize
    {
        internal string       EnhancedEdid;
        internal uint?        MinimumHeight;
        internal string       Name;
        
        public WbxmlNode ToNode()
        {
            WbxmlNode node = new WbxmlNode(2058);
            if ((this.EnhancedEdid!=null)) node.Add(new WbxmlNode(2056) { Text = this.EnhancedEdid });
            // The invariant culture gives the same plain digits whatever the current thread
            // culture, so 1080 is always written as "1080".
            if ((this.MinimumHeight!=null)) node.Add(new WbxmlNode(2059) { Text = this.MinimumHeight.Value.ToString(CultureInfo.InvariantCulture) });
            if ((this.Name!=null)) node.Add(new WbxmlNode(2053) { Text = this.Name });
            return node;
        }
    }
}
