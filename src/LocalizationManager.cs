using System.Collections.Generic;
using UnityEngine;

public class LocalizationManager
{
    private static LocalizationManager _instance;
    private const string chinese = "zh";
    private const string english = "en";
    private const string mytextlang = "lang";
    public string language = "zh";
    private Dictionary<string, string> dic1 = new Dictionary<string, string>();
    private Dictionary<string, string> dic2 = new Dictionary<string, string>();

    public LocalizationManager()
    {
        TextAsset bindata = Resources.Load<TextAsset>(mytextlang) as TextAsset;
        string text = bindata.text;
        string[] line = text.Split('\n');
        foreach (string s in line)
        {
            if (string.IsNullOrEmpty(s))
            {
                continue;
            }
            string[] l = s.Split('=');
            dic1.Add(l[0], l[1]);
            dic2.Add(l[0], l[2]);
        }
    }

    public static LocalizationManager GetInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LocalizationManager();
                if (!PlayerPrefs.HasKey(mytextlang))
                {
                    if (Constant.instance.getChannel() == "overseas")
                    {
                        PlayerPrefs.SetString(mytextlang, english);
                    }
                    else
                    {
                        PlayerPrefs.SetString(mytextlang, chinese);
                    }
                }
                _instance.setLang(PlayerPrefs.GetString(mytextlang));
            }
            return _instance;
        }
    }

    public void setLang(string lan)
    {
        language = lan;
        PlayerPrefs.SetString(mytextlang, lan);
    }

    public string GetValue(string key)
    {
        if (language == chinese)
        {
            if (!dic1.ContainsKey(key))
            {
                return null;
            }
            string res = null;
            dic1.TryGetValue(key, out res);
            return res;
        }
        else
        {
            if (!dic2.ContainsKey(key))
            {
                return null;
            }
            string res = null;
            dic2.TryGetValue(key, out res);
            return res;
        }
    }
}
