/*
 * A role name and whether it is assigned.
 */
namespace RennoLia.Shared
{
    public class uRole
    {
        public string RoleName { get; set; }
        public bool Assigned { get; set; }
    }
}
