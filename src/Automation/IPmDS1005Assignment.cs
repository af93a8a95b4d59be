namespace torneTec.PlatformManagement.Platforms.Automation
{
	/// <summary>Automation interface of the DS1005's assignment; the DS1005 does not support it.</summary>
	public interface IPmDS1005Assignment
	{
	}
}
