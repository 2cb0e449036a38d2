namespace AppSettings
{
	/// <summary>The user settings store as MultiShippingForm names it; the same object as Properties.AppSettings2.Default.</summary>
	internal static class UserSettings
	{
		public static Properties.AppSettings2 Default
		{
			get { return Properties.AppSettings2.Default; }
		}
	}
}
