/*
 * Shows recent posts of one Twitter account as cards. OnInitializedAsync fetches the posts for
 * AccountName from PolDataService and drops replies. When HashTags is set, it keeps only posts
 * carrying one of the listed tags and stores the result in tw. BuildRenderTree then draws up to
 * MaxItems of those posts with their images, linked text, tags, date and links back to the account
 * and post. Linkify turns the post text into encoded HTML with clickable web addresses.
 */
using RennoLia.Shared.Services;
using RennoLia.Shared.TwitterData;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace RennoLia.Client.Shared;

public partial class AATwitterData : ComponentBase
{
	[Inject]
	private PolDataService PolDataService { get; set; }

	[Parameter]
	public string AccountName { get; set; }

	[Parameter]
	public string HashTags { get; set; }

	[Parameter]
	public int MaxItems { get; set; }
	/// <summary>
	/// Filled once during initialization; Contains keeps a post from being added twice when several
	/// listed tags match it.
	/// </summary>
	private List<Tweet> tw = new();

	int tweetCount = 0;

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		if (tw != null && tw.Count > 0)
		{
			builder.OpenElement(0, "section");
			builder.AddAttribute(1, "id", "services");
			builder.AddAttribute(2, "class", "section-padding");
			// Reset on each render because the field outlives a single pass.
			tweetCount = 0;
			foreach (var tweet in tw)
			{
				if (string.IsNullOrEmpty(tweet.InReplyToUserId))
				{
					builder.OpenElement(3, "div");
					builder.AddAttribute(4, "class", "row");
					builder.OpenElement(5, "div");
					builder.AddAttribute(6, "class", "services-item wow fadeInRight");
					builder.AddAttribute(7, "data-wow-delay", "0.9s");
					builder.AddAttribute(8, "style", "border-left-style:solid; border-left-color:lightgray");

					builder.OpenElement(9, "div");
					if (tweet.Attachments != null && tweet.Attachments.Media.Count > 0)
					{
						foreach (var medium in tweet.Attachments.Media)
						{
							// Only media whose Type is 1 get an img element; the others are
							// skipped.
							if (medium.Type == 1)
							{
								builder.OpenElement(10, "img");
								builder.AddAttribute(11, "class", "img-fluid rounded mx-auto d-block");
								builder.AddAttribute(12, "style", "min-width: 180px; max-width: 320px;");
								builder.AddAttribute(13, "src", medium.Url);
								builder.AddAttribute(14, "alt");
								builder.CloseElement();
							}
						}
					}
					builder.CloseElement();

					builder.OpenElement(15, "div");
					builder.AddAttribute(16, "class", "services-content");

					builder.OpenElement(17, "div");
					// Linkify output is inserted as raw HTML, so all escaping of the post text
					// depends on Linkify.
					builder.AddContent(18, (MarkupString)Linkify(tweet.Text));
					builder.CloseElement();

					builder.OpenElement(19, "p");
					if (tweet.Entities?.Hashtags != null && tweet.Entities.Hashtags.Count > 0)
					{
						foreach (var hashtag in tweet.Entities.Hashtags)
						{
							builder.OpenElement(20, "span");
							builder.AddContent(21, "#");
							builder.AddContent(22, hashtag.Tag);
							builder.CloseElement();
						}
					}
					builder.CloseElement();

					builder.OpenElement(23, "p");
					builder.AddContent(24, tweet.CreatedAt);
					// A non-breaking space keeps the date and "via" apart.
					builder.AddContent(25, "\u00A0");
					builder.OpenElement(26, "strong");
					builder.AddContent(27, "via ");
					builder.OpenElement(28, "a");
					builder.AddAttribute(29, "href", "https://twitter.com/" + AccountName);
					builder.AddAttribute(30, "target", "_blank");
					builder.AddContent(31, "@");
					builder.AddContent(32, AccountName);
					builder.CloseElement();
					builder.CloseElement();
					builder.CloseElement();

					builder.OpenElement(33, "p");
					builder.OpenElement(34, "a");
					builder.AddAttribute(35, "href", "https://twitter.com/" + AccountName + "/status/" + tweet.Id);
					builder.AddAttribute(36, "target", "_blank");
					builder.AddAttribute(37, "class", "btn btn-common mt-3");
					builder.AddContent(38, "Meer info");
					builder.CloseElement();
					builder.CloseElement();

					builder.CloseElement();
					builder.CloseElement();
					builder.CloseElement();
				}
				// Counted for every post visited, whether it was shown or not.
				tweetCount++;
				if (tweetCount == MaxItems)
				{
					break;
				}
			}
			builder.CloseElement();
		}
	}

	protected override async Task OnInitializedAsync()
	{
		if (!string.IsNullOrEmpty(AccountName))
		{
			var td = await PolDataService.GetTweets(AccountName);
			// Replies are removed before the tag filter, so they never reach tw.
			td = td.Where(t => string.IsNullOrEmpty(t.InReplyToUserId)).ToList();
			if (td != null)
			{
				foreach (var item in td)
				{
					if (!string.IsNullOrEmpty(HashTags))
					{
						foreach (string hash in HashTags.Split(','))
						{
							if (item.Entities != null && item.Entities.Hashtags != null && item.Entities.Hashtags.Count > 0)
							{
								foreach (var h in item.Entities.Hashtags)
								{
									if (h.Tag.ToLower().Trim() == hash.ToLower().Trim() && !tw.Contains(item))
									{
										tw.Add(item);
									}
								}
							}
						}
					}
					else
					{
						tw.Add(item);
					}
				}
			}
		}
	}
	protected string Linkify(string SearchText)
	{
		Regex regx = new(@"\b(((\S+)?)(@|mailto\:|(news|(ht|f)tp(s?))\://)\S+)\b",
		RegexOptions.IgnoreCase);

		//Make sure to remove &nbsp; from text as Regex will replace it as well
		SearchText = SearchText.Replace("&nbsp;", " ");
		// Decoding first means entities already in the text, such as "&amp;", are encoded once
		// instead of twice.
		SearchText = WebUtility.HtmlDecode(SearchText);

		var result = new StringBuilder();
		int last = 0;
		foreach (Match match in regx.Matches(SearchText))
		{
			// Text between matches is encoded before it is appended.
			result.Append(WebUtility.HtmlEncode(SearchText.Substring(last, match.Index - last)));
			string encoded = WebUtility.HtmlEncode(match.Value);
			if (match.Value.StartsWith("http"))
			{
				result.Append(@"<a href='" + encoded + "' target='_blank'>" + encoded + @"</a>");
			}
			else
			{
				result.Append(encoded);
			}
			last = match.Index + match.Length;
		}
		// Appends the tail after the last match; with no match this is the whole text, encoded.
		result.Append(WebUtility.HtmlEncode(SearchText.Substring(last)));
		return result.ToString();
	}
}
