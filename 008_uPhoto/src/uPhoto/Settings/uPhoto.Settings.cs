/*
 * Eleven setting categories numbered 0 to 10 in order; None is 0.
 */
namespace uPhoto.Settings
{
	public enum SettingTypeEnum
	{
		None,
		General,
		Appearance,
		Advanced,
		RAW,
		Accounts,
		HEIC,
        Lang,
        Apps,
        Info,
        Thumb,
    }
}
