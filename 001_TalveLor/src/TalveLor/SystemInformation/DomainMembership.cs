namespace TalveLor.SystemInformation
{
    internal sealed class DomainMembership
    {
        internal string            Domain;
        internal string            Workgroup;
        internal DomainInformation Information;
        internal string            Role;

        internal DomainMembership(InfoNode node)
        {
            // Children with other ids are skipped, a repeated id keeps the last child's value, and
            // an absent id leaves its field null.
            foreach (InfoNode child in node.Children) switch (child.Tag)
            {
                case 5393: Domain = child.Text; break;
                case 5395: Workgroup = child.Text; break;
                case 5384: Information = new DomainInformation(child); break;
                case 6164: Role = child.Text; break;
            }
        }
    }
}
