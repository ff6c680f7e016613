// Stand-in for the sign-in server's user database: the registered users and their roles, kept in memory.
using RennoLia.Shared.ApplicationUser;

namespace RennoLia.Server
{
    public partial class Store
    {
        /// <summary>The registered users.</summary>
        public List<ApplicationUser> Users { get; } = new();

        /// <summary>The roles of each user, keyed by the user's Id.</summary>
        public Dictionary<string, List<string>> Roles { get; } = new();

        /// <summary>The user with this e-mail address (compared upper-case), or null.</summary>
        public ApplicationUser FindUserByEmail(string email)
        {
            var normalized = (email ?? "").Trim().ToUpperInvariant();
            lock (Lock) return Users.FirstOrDefault(u => u.NormalizedEmail == normalized);
        }

        /// <summary>The user with this Id, or null.</summary>
        public ApplicationUser FindUserById(string id)
        {
            lock (Lock) return Users.FirstOrDefault(u => u.Id == id);
        }

        /// <summary>A copy of the user's roles (empty when the user has none).</summary>
        public List<string> RolesOf(string userId)
        {
            lock (Lock) return Roles.TryGetValue(userId ?? "", out var roles) ? roles.ToList() : new List<string>();
        }
    }
}
