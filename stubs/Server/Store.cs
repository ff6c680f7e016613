// Stand-in for the API server's database: the records the client reads and writes, kept in memory.
namespace RennoLia.Server
{
    public partial class Store
    {
        public readonly object Lock = new();

        public List<string> SysMessages { get; } = new();
    }
}
