// Stand-in for the engine's SystemLanguage: the device's language.
namespace UnityEngine
{
	public enum SystemLanguage
	{
		English,
		Russian,
		Ukrainian,
		German,
		French,
		Spanish,
		Italian,
		Portuguese,
		Chinese,
		Japanese,
		Korean,
		Unknown
	}
}
