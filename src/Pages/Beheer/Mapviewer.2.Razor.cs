using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Maps;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using System.Net.Http.Json;
using System.Text.Json;

namespace RennoLia.Client.Pages.Beheer
{
    [Authorize(Roles = "Admin")]
    [Route("/beheer/map")]
    public partial class Mapviewer : MapviewerBase
    {
    }
}
