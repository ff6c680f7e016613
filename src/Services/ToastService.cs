/*
 * Passes a title, content text and error flag from any ShowToast caller to every handler
 * subscribed to ShowToastTrigger.
 */
namespace RennoLia.Client.Services
{
	public class ToastOption
	{
		public string Title { get; set; }
		public string Content { get; set; }
		public bool IsError { get; set; }
	}

	public class ToastService
	{
		public event Action<ToastOption> ShowToastTrigger;
		public void ShowToast(ToastOption options)
		{
			ShowToastTrigger.Invoke(options);
		}
	}
}
