using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelrimex.AppComm.Localization
{
	[ContentProperty ("Text")]
	public class TranslateExtension : IMarkupExtension
	{
		static CultureInfo culture;
		ResourceManager resourceManager;

		public TranslateExtension ()
		{
			try
			{
				// If no ILocalize implementation is registered, or it throws, the device's current
				// culture is used. The field is static, so the last extension created sets it for
				// all.
				culture = DependencyService.Get<ILocalize> ().GetCurrentCultureInfo ();
			}
			catch
			{
				culture = CultureInfo.CurrentCulture;
			}

			resourceManager = App.LocalizationResources;
		}


		public string Text { get; set; }

		static string ResPrefix = "RES_";

		public object ProvideValue (IServiceProvider serviceProvider)
		{
			if (Text == null)
				return "";

			string retVal = null;

			try
			{
				//
				// This throws an exception if resource is not available!? Workaroud using try/catch
				//
				retVal = resourceManager.GetString (Text, culture);
			}
			catch (Exception)
			{
				retVal = null;
			}

			// A key not found in the resources, or a lookup that throws, becomes "$" plus the key
			// without "RES_", for example "RES_Save" shows as "$Save", so missing translations stay
			// visible.
			if (retVal == null)
			{
				var key = Text;

				if (key.StartsWith (ResPrefix))
				{
					key = key.Remove (0, ResPrefix.Length);
				}

				retVal = $"${key}";
			}

			return retVal;
		}
	}
}
