using System;
using System.Text;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The save file's versions share this base. The bytes are the save's fields as JSON, with the
/// version number among them, so a save is only read back by the version that wrote it.
/// </summary>
public abstract class TSSaveDataVersioned
{
    public const int LATEST_VERSION = 7;

    private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

    public int _version;

    public static byte[] Serialize(TSSaveDataVersioned data)
    {
        return Encoding.UTF8.GetBytes(JsonSerializer.Serialize(data, data.GetType(), Options));
    }

    /// <summary>
    /// Returns null for bytes that no save version accepts.
    /// </summary>
    public static TSSaveDataVersioned Deserialize(byte[] data)
    {
        try
        {
            using (JsonDocument document = JsonDocument.Parse(data))
            {
                JsonElement version;
                if (document.RootElement.ValueKind != JsonValueKind.Object
                    || !document.RootElement.TryGetProperty("_version", out version)
                    || version.ValueKind != JsonValueKind.Number
                    || version.GetInt32() != LATEST_VERSION)
                {
                    return null;
                }
                return document.RootElement.Deserialize<SaveDataV7>(Options);
            }
        }
        catch (Exception e) when (e is JsonException || e is FormatException || e is ArgumentException)
        {
            return null;
        }
    }

    /// <summary>
    /// A new player's save: full volumes, a new GUID, no progress and no scores.
    /// </summary>
    public static SaveDataV7 GenerateFreshSave()
    {
        SaveDataV7 fresh = new SaveDataV7();
        fresh._playerGUID = Guid.NewGuid().ToString();
        return fresh;
    }

    /// <summary>
    /// Brings a save up to the newest version. Version 7 is the only one, so it is returned as it is.
    /// </summary>
    public static TSSaveDataVersioned CascadeToLatestVersion(TSSaveDataVersioned data)
    {
        return data;
    }

    public static void LogSaveFile(TSSaveDataVersioned data)
    {
        Debug.Log("Save data v" + data._version + ": " + Encoding.UTF8.GetString(Serialize(data)));
    }
}
