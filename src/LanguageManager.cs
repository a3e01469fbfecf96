/*
 * Serves translated strings by key from a table loaded out of a Resources text asset named after
 * the current language. Setting Language reloads the table and then raises LanguageChanged so
 * listeners can refresh their text.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageManager : MonoBehaviour
{
    private static LanguageManager _instance;
    public static LanguageManager Instance
    {
        get
        {
            // Looks up the first instance in the scene on first access; the result stays null if
            // none exists.
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<LanguageManager>();
            }

            return _instance;
        }
    }

    private string language;
    public event System.EventHandler LanguageChanged;
    public string Language
    {
        get { return language; }
        set
        {
            language = value;
            OnLanguageChanged();
        }
    }

    private Dictionary<string, string> resources = new Dictionary<string, string>();
    public string this[string key]
    {
        get
        {
            string result;
            if (resources.TryGetValue(key, out result))
                return result;
            // An unknown key is returned unchanged, so untranslated text shows its key.
            return key;
        }
    }

    public void Awake()
    {
        Language = "en";
    }

    public void Update()
    {
        if (Input.GetKeyUp(KeyCode.A))
            Language = "de";
    }

    public void OnLanguageChanged()
    {
        // Clearing first means an absent asset leaves an empty table.
        resources.Clear();

        var data = Resources.Load<TextAsset>(string.Format("lang_{0}", language));
        if (data != null)
        {
            using (var reader = new System.IO.StringReader(data.text))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // "title = Hello" trims to key "title", value "Hello"; text after a second '='
                    // is dropped.
                    var datas = line.Split('=');
                    if (datas.Length < 2)
                        continue;
                    // Add throws on a duplicate key.
                    resources.Add(datas[0].Trim(), datas[1].Trim());
                }
            }
        }

        if (LanguageChanged != null)
            LanguageChanged(this, System.EventArgs.Empty);
    }
}
