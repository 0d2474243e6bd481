/*
 * Keeps the cheat list persisted as JSON in PlayerPrefs under "CheatList". The list is wrapped in
 * CheatListWrapper because JsonUtility cannot serialize a bare list. Each cheat's unlocked flag
 * lives in that JSON, while its active flag is a separate int preference keyed by its name. Most
 * static accessors reload the list from preferences first and mutators save it back, so the static
 * list reflects storage rather than unsaved edits. Every load and save invokes cheatsUpdateEvent,
 * which listeners use to reapply cheat effects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class Cheat
{
    [SerializeField] public string name;
    [SerializeField] public string description;
    [SerializeField] public bool unlocked;

    public void Activate(bool activate)
    {
        if(activate)
        {
            PlayerPrefs.SetInt(name, 1);
            unlocked = true;
        }
        else
        {
            // Deactivating leaves unlocked as it is.
            PlayerPrefs.SetInt(name, 0);
        }
    }

    public bool IsActive()
    {
        return PlayerPrefs.GetInt(name) == 1;
    }

}

[Serializable]
public class CheatListWrapper
{
    public List<Cheat> cheats;

    public CheatListWrapper(List<Cheat> cheats)
    {
        this.cheats = cheats;
    }
}

[Serializable]
public class CheatList
{
    public static List<Cheat> cheats;
    public static UnityEvent cheatsUpdateEvent; // sends events when saving or loading cheats
    public static bool Contains(string name)
    {
        // Reads the list as it is in memory without loading, so cheats must have been loaded first
        // or the loop throws on null.
        name = TrimName(name);
        bool result = false;
        foreach (var cheat in cheats){
            if (cheat.name == name)
                result = true;
        }
        return result;
    }
    public static void LockAllCheats(bool unlocked)
    {
        LoadList();
        foreach (var cheat in cheats)
        {
            cheat.unlocked = unlocked;
        }
        SaveList();
    }

    public static void SetCheats(List<Cheat> rawCheats)
    {
        if (CheckForStoredList())
        {
            LoadList();
            // The stored list, with its unlocked flags, is kept only when it has the same count
            // and the same names in the same order. Stored [a, b] against raw [a, b] keeps the
            // stored list; raw [a, c] or [b, a] replaces it.
            if (rawCheats.Count == cheats.Count)
            {
                bool sameNames = true;
                for (int i = 0; i < rawCheats.Count; i++)
                {
                    sameNames = (rawCheats[i].name == cheats[i].name) && sameNames;
                }
                if (!sameNames)
                    cheats = rawCheats;
            }
            else
                cheats = rawCheats;
        }
        else
            cheats = rawCheats;

        SaveList();
    }

    public static bool IsCheatUnlocked(string name)
    {
        // GetCheat returns null for an unknown name, so this and the other single-cheat callers
        // raise a NullReferenceException in that case.
        return GetCheat(name).unlocked;
    }
    public static void UnlockCheat(string name)
    {
        GetCheat(name).unlocked = true;
        SaveList();
    }
    public static Cheat GetCheat(string name)
    {
        LoadList();
        Cheat result = null;
        name = TrimName(name);
        foreach (var cheat in cheats)
        {
            // If several cheats share a name, the last one wins.
            if (cheat.name == TrimName(name))
            {
                result = cheat;
            }
        }

        return result;
    }
    public static bool IsCheatActive(string name){
        return GetCheat(name).IsActive();
    }
    public static bool IsAnyCheatActive()
    {
        LoadList();
        bool anyCheat = false;
        foreach(var cheat in cheats)
        {
            anyCheat = cheat.IsActive() || anyCheat;
        }
        return anyCheat;
    }
    public static void ActivateAll(bool activate)
    {
        LoadList();
        foreach (var cheat in cheats)
        {
            cheat.Activate(activate);
        }
        SaveList();
    }
    public static bool GetCheatValue(string name)
    {
        name = TrimName(name);
        // Reads the preference directly without loading the list or raising the event, so
        // listeners can call it from inside their handler without recursion.
        return PlayerPrefs.GetInt(name) == 1;
    }
    public static void ActivateCheat(string name, bool activate)
    {
        GetCheat(name).Activate(activate);
        SaveList();
    }

    public static string GetDescription(string name)
    {
        name = TrimName(name);
        string desc = "";
        foreach (var cheat in cheats)
        {
            if(cheat.name == name)
            {
                desc = cheat.description;
            }
        }
        return desc;
    }

    public static void LoadList()
    {
        if (PlayerPrefs.HasKey("CheatList"))
        {
            string json = PlayerPrefs.GetString("CheatList");
            var wrapper = JsonUtility.FromJson<CheatListWrapper>(json);
            // Replaces the static list and discards any unsaved in-memory changes.
            cheats = wrapper.cheats;
        }
        else
        {
            cheats = new List<Cheat>();
        }
        if(cheatsUpdateEvent == null)
            cheatsUpdateEvent = new UnityEvent();
        // Fires on every loading accessor such as GetCheat, not only on saves.
        cheatsUpdateEvent.Invoke();
    }

    public static bool CheckForStoredList()
    {
        // Uses a local list, so the static cheats is left untouched.
        List<Cheat> cheats= null;
        if (PlayerPrefs.HasKey("CheatList"))
        {
            string json = PlayerPrefs.GetString("CheatList");
            var wrapper = JsonUtility.FromJson<CheatListWrapper>(json);
            cheats = wrapper.cheats;
        }
        return cheats != null;
    }

    public static void SaveList()
    {
        string json = JsonUtility.ToJson(new CheatListWrapper(cheats));
        PlayerPrefs.SetString("CheatList", json);
        PlayerPrefs.SetString("xyzEasteregg", "Wow, you\'re really digging around here?!"); // Consider yourself VIP
        if (cheatsUpdateEvent == null)
            cheatsUpdateEvent = new UnityEvent();
        cheatsUpdateEvent.Invoke();
    }

    public static string TrimName(string name)
    {
        // Example: "Super Bounce" becomes "superbounce".
        return name.ToLower().Replace(" ", string.Empty);
    }
}
