/*
 * Singleton that survives scene loads and holds the player's save data and the TextManager. Awake
 * loads the default save slot. If that throws LoadException, it builds fresh levels, takes the
 * system language and writes a new save. Later copies of the object destroy themselves. SetLang
 * falls back to the first listed language for any unsupported name, so a French system ends up
 * English.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameControl : MonoBehaviour
{
    public static GameControl instance;
    public static string defaultSaveSlot = "playerData59.dat";

    public PlayerData playerData;
    public TextManager trans;

    public int curLevel = 0;

    public string[] Languages
    {
        // Builds a new array on each access, and index 0 is the fallback language.
        get {return new string[] { "English", "Russian", "Chinese", "German" };}
    }

    void Awake()
    {
        

        if (instance == null)
        {
            
            DontDestroyOnLoad(gameObject);
            playerData = new PlayerData();

            instance = this;
            trans = new TextManager();
            try
            {
                playerData = Load(defaultSaveSlot);
                SetLang(playerData.lang);
            }
            catch (LoadException)
            {
                // Initialises the fresh PlayerData created above, so that instance must exist
                // before this point.
                playerData = InitLevels.Init(playerData);
                SetLang(Application.systemLanguage.ToString());
                Save(defaultSaveSlot);
            }
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void SetLang(string lang)
    {
        int pos = System.Array.IndexOf(Languages, lang);
        if (pos > -1)
        {
            trans.LoadLanguage(lang);
            playerData.lang = lang;
        }
        else
        {
            trans.LoadLanguage(Languages[0]);
            playerData.lang = Languages[0];
        }
    }
    public void Save(string fileName)
    {
        SaveLoad<PlayerData>.Save(fileName, playerData);
    }
    public void Save()
    {
        SaveLoad<PlayerData>.Save(defaultSaveSlot, playerData);
    }
    public PlayerData Load(string fileName)
    {
        return SaveLoad<PlayerData>.Load(fileName);
    }
    public PlayerData Load()
    {
        return SaveLoad<PlayerData>.Load(defaultSaveSlot);
    }
}
