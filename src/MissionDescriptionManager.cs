using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

/// <summary>
/// The text that describes each mission, read from missions.json under Resources: each mission's
/// name to its description.
/// </summary>
public class MissionDescriptionManager : MonoBehaviour
{
    private static MissionDescriptionManager _instance;
    public static MissionDescriptionManager Instance { get { return _instance; } }

    private Dictionary<string, object> _descriptions;

    private void Awake()
    {
        _instance = this;
        _descriptions = Json.Deserialize(Resources.Load<TextAsset>("missions").text) as Dictionary<string, object>;
    }

    /// <summary>
    /// Null for a mission with no description.
    /// </summary>
    public string DescriptionForMission(int mission)
    {
        object description;
        _descriptions.TryGetValue(((Mission)mission).ToString(), out description);
        return description as string;
    }
}
