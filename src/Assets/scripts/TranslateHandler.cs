/*
 * In Start, sets this object's Text to one of its per-language strings, chosen from
 * GlobalData.phoneLanguage. Any language without its own field falls back to english.
 */
using UnityEngine;
using UnityEngine.UI;

public class TranslateHandler : MonoBehaviour
{
	public string korean;
	public string japan;
	public string english;
	public string spanish;
	public string chineseTraditional;
	public string chineseSimple;
	public string russian;
	public string indonesian;

	Text text;

	void Awake()
	{
		// The Text is cached in Awake so that Start, which runs later, can write to it.
		text = GetComponent<Text>();
	}

	// Use this for initialization
	void Start()
	{
		// Reads the language set by GlobalDataHandler.Init, which maps generic Chinese to
		// ChineseSimplified. Both values end up on chineseSimple.
		if(GlobalData.phoneLanguage == SystemLanguage.Korean)
		{
			text.text = korean;
		}
		else if(GlobalData.phoneLanguage == SystemLanguage.Japanese)
		{
			text.text = japan;
		}
		else if(GlobalData.phoneLanguage == SystemLanguage.Spanish)
		{
			text.text = spanish;
		}
		else if(GlobalData.phoneLanguage == SystemLanguage.Chinese)
		{
			text.text = chineseSimple;
		}
		else if(GlobalData.phoneLanguage == SystemLanguage.ChineseTraditional)
		{
			text.text = chineseTraditional;
		}
		else if(GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified)
		{
			text.text = chineseSimple;
		}
		else if(GlobalData.phoneLanguage == SystemLanguage.Russian)
		{
			text.text = russian;
		}
		else if(GlobalData.phoneLanguage == SystemLanguage.Indonesian)
		{
			text.text = indonesian;
		}
		else
		{
			text.text = english;
		}
	}
}
