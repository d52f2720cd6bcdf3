/*
 * Saves and restores the state of every object in the scene that implements ISaveable, using one
 * JSON file named save.sv in Application.persistentDataPath. Save collects each saveable with a
 * non-empty, unique Id and writes its Serialize text under that Id. Load reads the file back and
 * gives each stored text to the object whose Id matches. On Start, when
 * TemporaryInformation.LoadSave is set, loading runs a few frames later while OnGUI hides the
 * screen; OnLoadComplete is raised either way. PlayerPrefs key SaveGameLevel records the level a
 * save was made in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SaveManager : MonoBehaviour, IUniversalAction, IGameAction<EmptyParameter>
{
    /// <summary>
    /// Set by the first instance to run Awake; Invoke and other callers reach the manager through
    /// it.
    /// </summary>
    public static SaveManager Instance;

    private Texture2D _loadingTexture;
    private bool _loadComplete;

    public bool LoadOnStart = false;

    public event Action OnLoadComplete;

    void Awake()
    {
        // A later SaveManager leaves Instance, the clip count and its own texture untouched, and
        // its _loadingTexture stays null.
        if (Instance != null)
            return;
        SoundManager.ResetClipsCount();
        _loadComplete = false;
        Instance = this;
        // A 1x1 black pixel that OnGUI stretches over the whole screen while a load is pending.
        _loadingTexture = new Texture2D(1,1);
        _loadingTexture.SetPixel(0, 0, Color.black);
        _loadingTexture.Apply();
    }

    public static List<Guid> Ids = new List<Guid>();
    
    void Start()
    {
        Debug.Log("Start Save Manager");
        // With no save to load, the scene counts as loaded at once and any stored level name is
        // cleared, so HaveSavedLevel turns false.
        if (TemporaryInformation.LoadSave)
        {
            _loadComplete = false;
            StartCoroutine(WaitFrames());
        }
        else
        {
            _loadComplete = true;
            if(OnLoadComplete != null)
                OnLoadComplete();
            PlayerPrefs.SetString("SaveGameLevel", String.Empty);
            PlayerPrefs.Save();
        }
    }

    private System.Collections.IEnumerator WaitFrames()
    {
        // Load runs only after three end-of-frame points, so scene objects have had their first
        // frame, including Start, before their state is overwritten.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        Debug.Log("Start Loading");
        Load();
        // Once the saved state is applied, the object named LevelLoader is destroyed if it exists,
        // and the cover drawn by OnGUI stops.
        var go = GameObject.Find("LevelLoader");
        
        if (go != null)
            GameObject.Destroy(go);
        _loadComplete = true;
        if(OnLoadComplete != null)
            OnLoadComplete();
    }

    void OnGUI()
    {
        if (!_loadComplete)
            GUI.DrawTexture(new Rect(-10,-10,Screen.width+10,Screen.height+10), _loadingTexture);
    }

    public void Save()
    {
        var writer = new LitJson.JsonWriter();
        // FindObjectsOfTypeAll also returns inactive objects, so disabled saveables are saved too.
        var objectsInScenes = Resources.FindObjectsOfTypeAll(typeof (MonoBehaviour));
        var saveableObjects = new List<ISaveable>();
        foreach (var o in objectsInScenes)
        {
            if (o.GetType().GetInterfaces().Any(l => l == typeof (ISaveable)))
                saveableObjects.Add(o as ISaveable);
        }
        ISaveable[] objectsToSave = saveableObjects.ToArray();
        // Resulting layout: {"Saves":[{"Id":"<guid>","Object":"<text from Serialize>"}, ...]}.
        writer.WriteObjectStart();
        writer.WritePropertyName("Saves");
        writer.WriteArrayStart();
        var guids = new List<Guid>();
        foreach (var o in objectsToSave)
        {
            // Objects whose Id is still Guid.Empty (no Generate called and no stored text id) are
            // never saved.
            if (o.Id == Guid.Empty)
                continue;
            // When two objects share an Id, only the first one found is written.
            if (guids.Contains(o.Id))
            {
                continue;
            }
            guids.Add(o.Id);
            var s = o.Serialize();
            if (String.IsNullOrEmpty(s))
                continue;
            writer.WriteObjectStart();
            writer.WritePropertyName("Id");
            writer.Write(o.Id.ToString());
            writer.WritePropertyName("Object");
            // The object's own JSON is stored as a string value, so Load can hand it back
            // unchanged to Deserialize.
            writer.Write(s);
            writer.WriteObjectEnd();
        }
        writer.WriteArrayEnd();
        writer.WriteObjectEnd();
        WriteSave(writer.ToString());

        // The level name is recorded only when this scene was not started by loading a save.
        if (TemporaryInformation.LoadSave == false)
        {
            PlayerPrefs.SetString("SaveGameLevel", Application.loadedLevelName);
            PlayerPrefs.Save();
        }
    }

    public void Load()
    {
        Debug.Log(Application.persistentDataPath +  "/save.sv");
        var save = ReadSave();
        if (String.IsNullOrEmpty(save))
        {
            Debug.Log("File not exist");
            return;
        }
        var objectsInScenes = UnityEngine.Object.FindObjectsOfTypeAll(typeof(MonoBehaviour));
        var saveableObjects = new List<ISaveable>();
        foreach (var o in objectsInScenes)
        {
            if (o.GetType().GetInterfaces().Any(l => l == typeof(ISaveable)))
                saveableObjects.Add(o as ISaveable);
        }
        ISaveable[] objectsToLoad = saveableObjects.ToArray();
        // JsonMapper fills SaveArrayFormat by matching the property names Saves, Id and Object
        // written by Save.
        var saves = LitJson.JsonMapper.ToObject<SaveArrayFormat>(save);
        foreach (var item in saves.Saves)
        {
            // Ids are compared as text; both sides use Guid.ToString, so they match. Entries with
            // no matching object are ignored.
            var o = objectsToLoad
                .FirstOrDefault(g => g.Id.ToString() == item.Id);
            if (o != null)
                o.Deserialize(item.Object);
        }
        Debug.Log("Load complete");
    }

    public static void WriteSave(string content)
    {
        Debug.Log(Application.persistentDataPath +  "/save.sv");
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(content);
 
        // FileMode.Create replaces any earlier save file completely.
        using (System.IO.FileStream fs = new System.IO.FileStream(Application.persistentDataPath + "/save.sv", System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None, 256, true))
        {
            // The write is started asynchronously and ended before the file closes; WriteCallback
            // only logs its completion.
            fs.EndWrite(fs.BeginWrite(bytes, 0, bytes.Length, WriteCallback, null));
        }
    }

    private static void WriteCallback(IAsyncResult ar)
    {
        Debug.Log("Save complete");
    }
 
    public static string ReadSave()
    {
        // A missing file gives an empty string, which Load treats as no save.
        if (!System.IO.File.Exists(Application.persistentDataPath + "/save.sv"))
            return String.Empty;
        string content = System.IO.File.ReadAllText(Application.persistentDataPath + "/save.sv");
        return content;
    }

    private class SaveArrayFormat
    {
        public SaveFormat[] Saves { get; set; }
    }

    private class SaveFormat
    {
        public string Id { get; set; }
        public string Object { get; set; }

    }

    public void Invoke(ITriggerParameter<EmptyParameter> parameter)
    {
        // Save is handed to CoroutineHelper.PauseFramesDo with 2 and run as a coroutine instead of
        // being called directly.
        StartCoroutine(CoroutineHelper.PauseFramesDo(Save, 2));
    }

    public Type ActionType
    {
        get { return typeof (EmptyParameter); }
    }

    public static bool HaveSavedLevel
    {
        get
        {
            // True only while SaveGameLevel holds a name, that is after a Save in a scene that was
            // not loaded from a save.
            return !string.IsNullOrEmpty(PlayerPrefs.GetString("SaveGameLevel", string.Empty));
        }
    }
}
