namespace AppSettings
{
	/// <summary>The user settings store under the name this part uses; the same object as Properties.AppSettings2.Default.</summary>
	internal static class UserSettings
	{
		public static Properties.AppSettings2 Default
		{
			get { return Properties.AppSettings2.Default; }
		}
	}
}
