namespace Pelrimex.AppComm
{
	/// <summary>
	/// The platform's push registration. The app reaches it as AbstractPushRegistrationService,
	/// which DependencyService hands out.
	/// </summary>
	public interface IPushRegistrationService
	{
	}
}
