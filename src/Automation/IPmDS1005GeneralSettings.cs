namespace torneTec.PlatformManagement.Platforms.Automation
{
	/// <summary>Automation interface of the DS1005's general settings; the DS1005 does not support them.</summary>
	public interface IPmDS1005GeneralSettings
	{
	}
}
