/*
 * Backs a settings page that edits the ApplicationSettings instance and offers a fixed choice of
 * two colour styles. A command resets three settings to preset values. Each StyleConfiguration
 * builds its NavigationPage and Button styles once, in its constructor, from the colours it is
 * given. LoadAsync and the navigation hooks are empty, so Settings is read only once, when the
 * view model is constructed.
 */
using Prism.Navigation;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Pelrimex.AppComm
{
	public class SettingsViewModel : ContentPageBaseViewModel, INavigationAware, INavigatedAware, INavigatingAware
	{
		#region Fields

		ApplicationSettings settings;

		/// <summary>
		/// Static, so every SettingsViewModel shares this one list, and Styles hands out that same
		/// list object.
		/// </summary>
		static readonly List<StyleConfiguration> styles = new List<StyleConfiguration>{
			new StyleConfiguration(
				name: "Fabrikam",
				backgroundColor : Color.FromHex("#00A340"),
				textColor : Color.White,
				menuColor : Color.FromHex("#444444")
			),
			new StyleConfiguration(
				name: "Northwind",
				backgroundColor : Color.FromHex("#fbc10f"), // Gelb
				textColor : Color.FromHex("#032c58"), // Blau
				menuColor : Color.FromHex("#032c58") // Blau
			)
		};

		#endregion


		#region Properties

		public ApplicationSettings Settings
		{
			get { return settings; }
			set { SetProperty (ref settings, value, nameof(Settings)); }
		}

		public List<StyleConfiguration> Styles
		{
			get { return styles; }
		}

		#endregion


		#region Ctor

		public SettingsViewModel (INavigationService navigationService) : base (navigationService)
		{
			Settings = ApplicationSettings.Instance;
		}

		#endregion


		#region Commands

		Command provideDefaultsCommand;

		public Command ProvideDefaultsCommand
		{
			get
			{
				// Created on first access and reused afterwards; the CanExecute delegate returns
				// true, so the command is always enabled.
				return provideDefaultsCommand ?? (provideDefaultsCommand = new Command(ProvideDefaults, () =>
				{
					return true;
				}));
			}
		}
		#endregion

		void ProvideDefaults()
		{
			// Only these three values are reset; any other setting keeps its current value.
			Settings.Betriebsanfang = 0;
			Settings.Betriebsende = 30;
			Settings.MaxFutureDuties = 92;
		}


		#region Methods

		protected override async Task LoadAsync(bool live)
		{
		}


		public void OnNavigatingTo (NavigationParameters parameters)
		{
		}

		public void OnNavigatedTo (NavigationParameters parameters)
		{
		}

		public void OnNavigatedFrom (NavigationParameters parameters)
		{
		}

		#endregion



		#region Structs

		/// <summary>
		/// Style configuration for app
		/// </summary>
		public class StyleConfiguration
		{
			/// <summary>
			/// Sets only Name, so the colours stay default and NavigationPageStyle and ButtonStyle
			/// stay null.
			/// </summary>
			public StyleConfiguration()
			{
				Name = "Default";
			}


			/// <summary>
			/// Omitted colours fall back to default(Color) and are still written into both styles.
			/// </summary>
			public StyleConfiguration(
				string name, 
				Color backgroundColor = default(Color), 
				Color textColor = default(Color), 
				Color menuColor = default(Color)
				)
			{
				Name = name;
				BackgroundColor = backgroundColor;
				TextColor = textColor;
				MenuColor = menuColor;

				// The bar takes the background and text colours; menuColor is used only for the
				// button border.
				NavigationPageStyle = new Style(typeof(NavigationPage))
				{
					Setters =
					{
						new Setter { Property = NavigationPage.BarBackgroundColorProperty, Value = backgroundColor },
						new Setter { Property = NavigationPage.BarTextColorProperty, Value = textColor }
					}
				};

				ButtonStyle = new Style(typeof(Button))
				{
					Setters =
					{
						new Setter { Property = Button.BorderColorProperty, Value = menuColor },
						new Setter { Property = Button.BackgroundColorProperty, Value = backgroundColor },
						new Setter { Property = Button.TextColorProperty, Value = textColor }
					}
				};
			}


			public string Name { get; }

			public Color MenuColor { get; }

			public Color BackgroundColor { get; }

			public Color TextColor { get; }

			public Style NavigationPageStyle { get; }

			public Style ButtonStyle { get; }

			/// <summary>
			/// Returning Name lets a control that shows items as text list these styles by name,
			/// for example "Northwind".
			/// </summary>
			public override string ToString()
			{
				return Name;
			}
		}

		#endregion
	}
}
