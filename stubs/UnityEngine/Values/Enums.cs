// Stand-in for UnityEngine's KeyCode, SystemLanguage and RuntimePlatform enums (Unity engine, not available here):
// the values the game names.
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		Space = 32,
		B = 98,
	}

	public enum SystemLanguage
	{
		Chinese,
		English,
		French,
		Indonesian,
		Japanese,
		Korean,
		Russian,
		Spanish,
		ChineseSimplified,
		ChineseTraditional,
	}

	public enum RuntimePlatform
	{
		WindowsEditor,
		Android,
	}
}
