/*
 * Reads the credits from a JSON text asset once, when the component wakes, and hands the parsed
 * pieces out through getters. Awake stores the component as the static instance and then parses
 * the asset with MiniJSON into a dictionary. It switches on each top-level key. Two keys hold
 * arrays of name/role objects that become DeveloperCredit lists. The other keys hold arrays whose
 * first object's "text" string is copied into a field, and unmatched keys are skipped. Getters
 * return the stored values as they are, so they only hold data after Awake has run.
 */
using System.Collections.Generic;
using UnityEngine;

using MiniJSON;

/// <summary>
/// One name/role pair. Both fields start as empty strings until the loader assigns the values read
/// from a JSON entry.
/// </summary>
public class DeveloperCredit
{
	public string name = string.Empty;
	public string role = string.Empty;
}

public class CreditsManager : MonoBehaviour 
{
	[SerializeField]
	private TextAsset _creditsJSON;

	/// <summary>
	/// Filled in JSON order from the "Developers" array; the getter hands out this same list
	/// object.
	/// </summary>
	private List<DeveloperCredit> _developers = new List<DeveloperCredit>();

	private const string DEVELOPER_JSON_KEY = "Developers";
	private const string SPECIAL_THANKS_JSON_KEY = "Special_Thanks";

	private string _specialThanksSection;
	private const string EMOJI_ONE_KEY = "EmojiOne";
	private string _emojiOneAttribution;
	private const string VALVE_KEY = "Valve";
	private string _valveThanks;

	private const string SONY_KEY = "Sony";
	private string _sonyThanks;

	private const string NINTENDO_KEY = "Nintendo";
	private string _nintendoThanks;

	private const string TRANSLATION_KEY = "Translation_Assistance";
	private string _translationThanks;

	private List<DeveloperCredit> _audioAssistants = new List<DeveloperCredit>();
	private const string AUDIO_ASSISTANTS_KEY = "Audio_Assistants";

	private const string ALPHA_COMMUNITY_KEY = "Alpha";
	private string _alphaThanks;

	private const string IN_PERSON_TEST_KEY = "In_Person_Testers";
	private string _inPersonThanks;

	private const string PERSONAL_THANKS_KEY = "Personal";
	private string _personalThanks;

	/// <summary>
	/// Set by Awake to the component that woke most recently, and null before any has.
	/// </summary>
	private static CreditsManager _instance = null;
	public static CreditsManager Instance
	{
		get
		{
			return _instance;
		}
	}

	void Awake()
	{
		// Assigned before loading, so the instance is already set even if parsing then throws.
		_instance = this;
		LoadCreditsData();
	}

	private void LoadCreditsData()
	{
		// If the root is not a JSON object, the as-cast yields null and the loop below throws.
		var dict = Json.Deserialize(_creditsJSON.text) as Dictionary<string, object>;
		
		foreach(var pair in dict)
		{
			switch(pair.Key)
			{
				// Each element must be an object with "name" and "role" keys; a missing key makes
				// the dictionary indexer throw. For example, [{"name":"A","role":"Art"}] adds one
				// entry.
				case DEVELOPER_JSON_KEY: //Developers
				
					List<object> developers = pair.Value as List<object>;
				
					for (int i =0; i < developers.Count; i++)
					{
						var dev = developers[i] as Dictionary<string, object>;
						
						string name = (string)dev["name"];
						string role = (string)dev["role"];
						DeveloperCredit entry = new DeveloperCredit {name = name, role = role };
						_developers.Add(entry);
					}
					break;
					
				// This case and the similar ones below read only element 0 of the array. For
				// example, [{"text":"Hi"},{"text":"x"}] stores "Hi", and an empty array throws.
				case SPECIAL_THANKS_JSON_KEY:
					//Special Thanks
					List<object> segments = pair.Value as List<object>;
					var texts = segments[0] as Dictionary<string, object>;
					
					_specialThanksSection = (string)texts["text"];
					
					break;
				case EMOJI_ONE_KEY:
					List<object> emojiOne = pair.Value as List<object>;
					var emojiOneDict = emojiOne[0] as Dictionary<string, object>;
					_emojiOneAttribution = (string)emojiOneDict["text"];
					break;
					
				case VALVE_KEY:
					//Valve
					List<object> valve = pair.Value as List<object>;
					var valveDict = valve[0] as Dictionary<string, object>;
					_valveThanks = (string)valveDict["text"];
					break;
				case SONY_KEY:
					List<object> sony = pair.Value as List<object>;
					var sonyDict = sony[0] as Dictionary<string, object>;
					_sonyThanks = (string)sonyDict["text"];
					break;
				case NINTENDO_KEY:
					List<object> nintendo = pair.Value as List<object>;
					var nintendoDict = nintendo[0] as Dictionary<string, object>;
					_nintendoThanks = (string)nintendoDict["text"];
					break;
				case TRANSLATION_KEY:
					List<object> translation = pair.Value as List<object>;
					var translationDict = translation[0] as Dictionary<string, object>;
					_translationThanks = (string)translationDict["text"];
					break;
				// Same element shape as the developers case, but entries go to _audioAssistants.
				case AUDIO_ASSISTANTS_KEY:
					//Audio Assistants
					List<object> assistants = pair.Value as List<object>;
					
					for (int i =0; i < assistants.Count; i++)
					{
						var a = assistants[i] as Dictionary<string, object>;
						
						string name = (string)a["name"];
						string role = (string)a["role"];
						DeveloperCredit entry = new DeveloperCredit {name = name, role = role };
						_audioAssistants.Add(entry);
					}
					break;
				case ALPHA_COMMUNITY_KEY:
					List<object> alpha = pair.Value as List<object>;
					var alphaDict = alpha[0] as Dictionary<string, object>;
					_alphaThanks = (string)alphaDict["text"];
					break;
				case IN_PERSON_TEST_KEY:
					List<object> inPerson = pair.Value as List<object>;
					var inPersonDict = inPerson[0] as Dictionary<string, object>;
					_inPersonThanks = (string)inPersonDict["text"];
					break;
				case PERSONAL_THANKS_KEY:
					List<object> personal = pair.Value as List<object>;
					var personalDict = personal[0] as Dictionary<string, object>;
					_personalThanks = (string)personalDict["text"];
					break;
			}
		}
	}

	/// <summary>
	/// Returns the live list, so changes made by a caller are seen by every later caller.
	/// </summary>
	public List<DeveloperCredit> GetDeveloperCredits()
	{
		return _developers;
	}

	public string GetSpecialThanksSegments()
	{
		return _specialThanksSection;
	}

	public string GetEmojiOneAttribution()
	{
		return _emojiOneAttribution;
	}

	public string GetValveThanks()
	{
		return _valveThanks;
	}

	public string GetSonyThanks()
	{
		return _sonyThanks;
	}

	public string GetNintendoThanks()
	{
		return _nintendoThanks;
	}

	public string GetTranslationThanks()
	{
		return _translationThanks;
	}

	public List<DeveloperCredit> GetAudioAssistants()
	{
		return _audioAssistants;
	}

	public string GetAlphaThanks()
	{
		return _alphaThanks;
	}

	public string GetInPersonThanks()
	{
		return _inPersonThanks;
	}

	/// <summary>
	/// Returns null when the JSON had no "Personal" key, as each string getter does for its own
	/// key.
	/// </summary>
	public string GetPersonalThanks()
	{
		return _personalThanks;
	}
}
