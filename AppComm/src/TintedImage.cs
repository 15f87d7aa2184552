using Xamarin.Forms;

namespace Pelrimex.AppComm
{
	/// <summary>
	/// An image drawn in TintColor, such as the unread marker of a message.
	/// </summary>
	public class TintedImage : Image
	{
		public static readonly BindableProperty TintColorProperty = BindableProperty.Create(nameof(TintColor), typeof(Color), typeof(TintedImage), Color.Default);

		public Color TintColor
		{
			get { return (Color)GetValue(TintColorProperty); }
			set { SetValue(TintColorProperty, value); }
		}
	}
}
