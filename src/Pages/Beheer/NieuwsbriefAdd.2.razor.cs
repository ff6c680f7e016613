using System.Linq.Expressions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.RichTextEditor;
using RennoLia.Shared.Articles;
using static RennoLia.Shared.Nieuwsbrief;
using Syncfusion.Blazor.DropDowns;

namespace RennoLia.Client.Pages.Beheer
{
    [Authorize(Roles = "Admin")]
    public partial class NieuwsbriefAdd
    {
    }
}
