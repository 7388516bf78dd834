/*
 * Builds WBXML node trees from account and out-of-office response objects. Each ToNode creates a
 * parent node with a fixed numeric tag and appends one child per non-null field, so unset fields
 * are left out rather than written empty. AccountsResponse wraps a single AccountResponse, while
 * nested objects such as Pos and the three fields of OofMessageResponse serialize themselves
 * through their own XSerialize.
 */
namespace TalveLor.SystemInformation
{
    internal sealed class AccountsResponse
    {
        internal AccountResponse Instance;

        public WbxmlNode ToNode()
        {
            WbxmlNode node = new WbxmlNode(4644);
            // With no Instance set, the result is still a node, an empty container, and never
            // null.
            if ((this.Instance!=null)) node.Add(this.Instance.ToNode());
            return node;
        }
    }

    internal sealed class AccountResponse
    {
        internal string       Domain;
        internal string       Name;
        internal string       OSLanguage;
        internal bool?        PortableOperatingSystem;
        internal EmailAddressesResponse Pos;

        public WbxmlNode ToNode()
        {
            WbxmlNode node = new WbxmlNode(4645);
            if ((this.Domain!=null)) node.Add(new WbxmlNode(4646) { Text = this.Domain });
            if ((this.Name!=null)) node.Add(new WbxmlNode(4647) { Text = this.Name });
            if ((this.OSLanguage!=null)) node.Add(new WbxmlNode(4648) { Text = this.OSLanguage });
            // A null value leaves the element out entirely; otherwise true writes StringTable
            // entry 42 and false writes entry 39.
            if ((this.PortableOperatingSystem!=null)) node.Add(new WbxmlNode(4649) { Text = this.PortableOperatingSystem.Value ? StringTable.Get(42) : StringTable.Get(39) });
            if ((this.Pos!=null)) node.Add(this.Pos.XSerialize());
            return node;
        }
    }

    internal sealed class OofMessageResponse
    {
        internal AppliesToInternalResponse Advanced;
        internal AppliesToExternalKnownResponse Miscellaneous;
        internal AppliesToExternalUnknownResponse PosInformation;
        internal string                   RelativePath;
    
        public WbxmlNode ToNode()
        {
            WbxmlNode node = new WbxmlNode(4621);
            // Children are appended in this fixed field order, so the output order never depends
            // on which fields happen to be set.
            if ((this.Advanced!=null)) node.Add(this.Advanced.XSerialize());
            if ((this.Miscellaneous!=null)) node.Add(this.Miscellaneous.XSerialize());
            if ((this.PosInformation!=null)) node.Add(this.PosInformation.XSerialize());
            if ((this.RelativePath!=null)) node.Add(new WbxmlNode(4625) { Text = this.RelativePath });
            return node;
        }
    }
}
