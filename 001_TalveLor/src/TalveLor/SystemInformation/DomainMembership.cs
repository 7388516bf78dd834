/*
 * Fills a domain-membership record from a parsed WBXML node by matching each child's numeric tag
 * to a field.
 */
namespace TalveLor.SystemInformation
{
    internal sealed class DomainMembership
    {
        internal string            Domain;
        internal string            Workgroup;
        internal A.SyncEmptyElementRequest Information;
        internal string            Role;

        internal DomainMembership(WbxmlNode node)
        {
            // Unlisted tags are skipped, missing ones leave their field null, and a repeated tag
            // keeps only the last child's value.
            foreach (WbxmlNode child in node.Children) switch (child.Tag)
            {
                case 5393: Domain = child.Text; break;
                case 5395: Workgroup = child.Text; break;
                case 5384: Information = new A.SyncEmptyElementRequest(child); break;
                case 6164: Role = child.Text; break;
            }
        }
    }
}
