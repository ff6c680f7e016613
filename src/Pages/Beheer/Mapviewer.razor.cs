using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace RennoLia.Client.Pages.Beheer
{
    [Authorize(Roles = "Admin")]
    [Route("/beheer/map")]
    public partial class Mapviewer : MapviewerBase
    {
    }
}
