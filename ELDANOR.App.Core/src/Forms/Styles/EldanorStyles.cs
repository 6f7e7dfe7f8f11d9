/*
 * Reads and replaces the app-wide primary and secondary colors kept in the current application's
 * resources. StyleChanged is raised after each replacement so that listeners can refresh.
 */
namespace ELDANOR.App.Core.Forms.Styles
{
	using System;
	using Xamarin.Forms;

	public static class EldanorStyles
	{
		public static event EventHandler StyleChanged;

		/// <summary>
		/// LightGray and DimGray are used only when there is no current application.
		/// </summary>
		public static Color ColorPrimary => (Color)(Application.Current?.Resources["ColorPrimary"] ?? Color.LightGray);

		public static Color ColorSecondary => (Color)(Application.Current?.Resources["ColorSecondary"] ?? Color.DimGray);

		public static void UpdateColors(Color primary, Color secondary)
		{
			var app = Application.Current;
			// Without an application nothing changes and no event fires.
			if (app == null)
				return;

			app.Resources["ColorPrimary"] = primary;
			app.Resources["ColorSecondary"] = secondary;

			// The event is static, so the sender is null.
			StyleChanged?.Invoke(null, EventArgs.Empty);
		}

		public static void ResetColors()
		{
			var app = Application.Current;
			if (app == null)
				return;

			// Both colors go back to the same DalleFenGreen resource.
			app.Resources["ColorPrimary"] = app.Resources["DalleFenGreen"];
			app.Resources["ColorSecondary"] = app.Resources["DalleFenGreen"];

			StyleChanged?.Invoke(null, EventArgs.Empty);
		}
	}
}
