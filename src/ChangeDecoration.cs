/*
 * Cycles one garden decoration through its sprites and uses the object's sibling index as its slot
 * in GameManager's decoration data. The whole set is saved to prefs after each change.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeDecoration : MonoBehaviour
{
    public Sprite[] images;
    public Image image;

    public void ChangeImage()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.buttonClick2);

        // Example: with 3 sprites and stored index 2, the next index is 3, which wraps to 0.
        var index = GameManager.instance.GetDecorationData(this.transform.GetSiblingIndex()) + 1;
        if(index >= images.Length)
        {
            index = 0;
        }

        GameManager.instance.FlagDecorated();
 
        image.sprite = images[index];

        GameManager.instance.SetDecorationData(this.transform.GetSiblingIndex(), index);
        GameManager.instance.SaveDecorationToPrefs();
    }

    /// <summary>
    /// Sets a given sprite index with no wrap or click sound, so the index must lie within images.
    /// </summary>
    public void ChangeImage(int index)
    {
        GameManager.instance.FlagDecorated();

        GameManager.instance.SetDecorationData(this.transform.GetSiblingIndex(), index);
        image.sprite = images[index];

        GameManager.instance.SaveDecorationToPrefs();
    }
   
}
