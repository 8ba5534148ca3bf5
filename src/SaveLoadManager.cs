/*
 * Static JSON file helpers built on Newtonsoft.Json: Save writes indented JSON and Load reads it
 * back. Both log errors instead of throwing. Load returns a new T when the file is missing, and
 * default(T) (null for classes) when reading or parsing fails.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using UnityEngine;
using static UnityEngine.EventSystems.EventTrigger;

public static class SaveLoadManager
{
    public static void Save<T>(T dataToSave, string filePath)
    {
        try
        {
            if (!File.Exists(filePath))
            {
                FileStream stream = File.Create(filePath);
                stream.Dispose();
            }
            string json = JsonConvert.SerializeObject(dataToSave,Formatting.Indented);
            File.WriteAllText(filePath, json);
        }
        catch (Exception ex)
        {
            // Every exception, such as a missing directory, is only logged, so callers get no
            // failure signal.
            Debug.LogError("SaveLoadManager.Save failed: " + ex.Message);
        }
    }

    public static T Load<T>(string filePath) where T : new()
    {
        try
        {
            if (!File.Exists(filePath))
            {
                return new T();
            }
            string json = File.ReadAllText(filePath);
            return JsonConvert.DeserializeObject<T>(json);
        }
        catch (JsonException ex)
        {
            Debug.LogError("SaveLoadManager.Load failed: " + ex.Message);
        }
        catch (Exception ex)
        {
            Debug.LogError("SaveLoadManager.Load failed: " + ex.Message);
        }
        return default;
    }
}
