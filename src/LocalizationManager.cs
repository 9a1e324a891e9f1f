/*
 * Loads the "lang" text resource into Chinese and English tables and keeps the current language in
 * a singleton created on first use. The starting language comes from PlayerPrefs, or from the
 * channel on first run.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalizationManager
{
    private static LocalizationManager _instance;
    private const string chinese = "zh";
    private const string english = "en";
    private const string langKey = "lang";
    public string language = "zh";
    private Dictionary<string, string> chineseTexts = new Dictionary<string, string>();
    private Dictionary<string, string> englishTexts = new Dictionary<string, string>();

    public LocalizationManager()
    {
        TextAsset langAsset = Resources.Load<TextAsset>(langKey);
        string text = langAsset.text;
        // Each nonempty line must read key=chinese=english. Fewer than three parts throws
        // IndexOutOfRangeException, and a repeated key makes Dictionary.Add throw. Extra parts are
        // ignored, so "a=b=c=d" stores c as the English value.
        string[] lines = text.Split('\n');
        foreach (string s in lines)
        {
            if (string.IsNullOrEmpty(s))
            {
                continue;
            }
            string[] parts = s.Split('=');
            chineseTexts.Add(parts[0], parts[1]);
            englishTexts.Add(parts[0], parts[2]);
        }
    }

    public static LocalizationManager GetInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LocalizationManager();
                // First run only: the "overseas" channel defaults to en, and every other channel
                // to zh.
                if (!PlayerPrefs.HasKey(langKey))
                {
                    if (Constant.instance.getChannel() == "overseas")
                    {
                        PlayerPrefs.SetString(langKey, english);
                    }
                    else
                    {
                        PlayerPrefs.SetString(langKey, chinese);
                    }
                }
                _instance.setLang(PlayerPrefs.GetString(langKey));
            }
            return _instance;
        }
    }

    public void setLang(string lan)
    {
        language = lan;
        PlayerPrefs.SetString(langKey, lan);
    }

    public string GetValue(string key)
    {
        // Any language other than "zh" reads the English table. A missing key returns null in
        // either language.
        if (language == chinese)
        {
            if (!chineseTexts.ContainsKey(key))
            {
                return null;
            }
            string res = null;
            chineseTexts.TryGetValue(key, out res);
            return res;
        }
        else
        {
            if (!englishTexts.ContainsKey(key))
            {
                return null;
            }
            string res = null;
            englishTexts.TryGetValue(key, out res);
            return res;
        }
    }
}
