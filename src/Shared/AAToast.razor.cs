/*
 * Displays notifications that other code raises through ToastService. OnInitialized subscribes to
 * ShowToastTrigger. Each event is moved onto the component's dispatcher, where it copies title,
 * content and error flag into a shared Options object, picks error or info colors, requests a
 * re-render and then shows the captured SfToast. The render tree emits the toast plus a style
 * block that writes the chosen colors into the toast CSS classes.
 */
using RennoLia.Client.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Notifications;

namespace RennoLia.Client.Shared;

public partial class AAToast : ComponentBase
{
	/// <summary>
	/// Assigned by the reference capture when the SfToast renders.
	/// </summary>
	private SfToast? Toast;
	/// <summary>
	/// The four style values are null until the first toast and are overwritten on each one.
	/// </summary>
	private string bgcolor;
	private string color;
	private string Icon;
	private string CssClass;

	[Inject]
	private ToastService ToastService { get; set; }

	/// <summary>
	/// One instance is reused for every toast; the template reads its Title and Content at render
	/// time.
	/// </summary>
	private ToastOption Options = new();


	private bool IsToastVisible { get; set; }
	private bool IsError { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<SfToast>(0);
		// Timeout is in milliseconds: 5000 closes a toast after five seconds.
		builder.AddAttribute(1, "Timeout", 5000);
		builder.AddAttribute(2, "ShowProgressBar", true);
		builder.AddAttribute(3, "Icon", Icon);
		builder.AddAttribute(4, "CssClass", CssClass);
		builder.AddAttribute(5, "ChildContent", (RenderFragment)(toast =>
		{
			toast.OpenComponent<ToastTemplates>(6);
			toast.AddAttribute(7, "Title", (RenderFragment)(title => title.AddContent(8, Options.Title)));
			toast.AddAttribute(9, "Content", (RenderFragment)(content => content.AddContent(10, Options.Content)));
			toast.CloseComponent();

			toast.OpenComponent<ToastPosition>(11);
			toast.AddAttribute(12, "X", "Right");
			toast.AddAttribute(13, "Y", "Bottom");
			toast.CloseComponent();
		}));
		builder.AddComponentReferenceCapture(14, value => Toast = (SfToast)value);
		builder.CloseComponent();

		// The style rules target every toast in the container, so a new message also recolors any
		// toast still visible.
		builder.OpenElement(15, "style");
		builder.AddMarkupContent(16,
			"\r\n    /* To change color, font family and font size */\r\n" +
			"    .e-toast-container .e-toast .e-toast-message .e-toast-content {\r\n" +
			"        color: ");
		builder.AddContent(17, color);
		builder.AddMarkupContent(18,
			";\r\n        font-size: 13px;\r\n        font-weight: normal;\r\n    }\r\n\r\n" +
			"    /* To change icon color */\r\n" +
			"    .e-toast-container .e-toast .e-toast-icon {\r\n" +
			"        color: ");
		builder.AddContent(19, color);
		builder.AddMarkupContent(20,
			";\r\n        font-size: 24px !important;\r\n    }\r\n\r\n" +
			"    /* To change background color */\r\n" +
			"    .e-toast-container .e-toast {\r\n" +
			"        background-color: ");
		builder.AddContent(21, bgcolor);
		builder.AddMarkupContent(22, ";\r\n    }\r\n\r\n");
		builder.CloseElement();
	}

	protected override void OnInitialized()
	{
		this.ToastService.ShowToastTrigger += (ToastOption options) =>
		{
			// The trigger may fire outside the renderer's context; InvokeAsync moves the update
			// onto it, which StateHasChanged requires.
			this.InvokeAsync(() =>
			{
				this.Options.Title = options.Title;
				this.Options.Content = options.Content;
				this.Options.IsError = options.IsError;

				if (options.IsError)
				{
					bgcolor = "#F63854";
					color = "#FFFFFF";
					Icon = "e-error-treeview";
					CssClass = "e-toast-danger";
				}
				else
				{
					bgcolor = "aliceblue";
					color = "#262626";
					Icon = "e-circle-info";
					CssClass = "e-toast-info";
				}
				this.IsToastVisible = true;
				// Re-render first so the template and style block carry the new values when the
				// toast is shown.
				this.StateHasChanged();
				this.Toast.ShowAsync();
			});
		};

		base.OnInitialized();
	}
}
