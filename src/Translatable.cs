/*
 * Translatable holds a lookup id. TranslatableButton fills its Text from
 * LanguageManager.Instance[id] at Start and again on every LanguageChanged event, and unsubscribes
 * in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class Translatable : MonoBehaviour
{
	public string id;
}

public class TranslatableButton : Translatable
{
    public Text title;

    public void Start()
    {
        LanguageManager.Instance.LanguageChanged += Instance_LanguageChanged;
        // Called once directly so the text is filled before any language change fires.
        Instance_LanguageChanged(null, System.EventArgs.Empty);
    }

    public void OnDestroy()
    {
        LanguageManager.Instance.LanguageChanged -= Instance_LanguageChanged;
    }

    void Instance_LanguageChanged(object sender, System.EventArgs e)
    {
        title.text = LanguageManager.Instance[id];
    }
}
