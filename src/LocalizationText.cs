/*
 * Keeps a UI Text showing the localized value for key, rechecking every frame and writing only
 * when the text differs.
 */
using UnityEngine;

public class LocalizationText : MonoBehaviour
{

    public string key = " ";
    void Start()
    {
        this.GetComponent<UnityEngine.UI.Text>().text = LocalizationManager.GetInstance.GetValue(key);
    }

    void Update()
    {
        if (GetComponent<UnityEngine.UI.Text>().text == LocalizationManager.GetInstance.GetValue(key))
        {
            return;
        }
        this.GetComponent<UnityEngine.UI.Text>().text = LocalizationManager.GetInstance.GetValue(key);
    }
}
