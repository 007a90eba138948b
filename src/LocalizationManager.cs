/*
 * Keeps the current language and resolves text keys through the language config. The language
 * starts as the system language in Awake, and changing it fires the language-change event so that
 * listeners can refresh.
 */
using UnityEngine;
public class LocalizationManager:MonoSingleton<LocalizationManager>
{
    public LanguageConfig languageConfig;
    public SystemLanguage language;
    
    public override void Awake()
    {
        //builder os native language
        language = Application.systemLanguage;
        base.Awake();
    }
    
    public string GetString(string key)
    {
        Debug.Log(key);
        Debug.Log(language);
        return languageConfig.GetString(key, language);
    }

    public void ChangeLanguage(SystemLanguage _language)
    {
        // This is set before the event fires, so handlers that call GetString already get the new
        // language.
        language = _language;
        //refresh page 
        MonoSingleton<EventManager>.Instance.TriggerEvent(EventKey.EventLanguageChange);
    }
}
