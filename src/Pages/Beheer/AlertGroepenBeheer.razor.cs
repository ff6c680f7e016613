using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using RennoLia.Shared;
using System.Text.Json;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;

namespace RennoLia.Client.Pages.Beheer
{
    public partial class AlertGroepenBeheer : AlertGroepenBeheerBase
    {

    }
}
