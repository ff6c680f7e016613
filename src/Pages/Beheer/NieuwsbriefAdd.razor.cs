using Microsoft.AspNetCore.Authorization;

namespace RennoLia.Client.Pages.Beheer
{
    [Authorize(Roles = "Admin")]
    public partial class NieuwsbriefAdd
    {
    }
}
