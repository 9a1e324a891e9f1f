/*
 * The dialog that offers to save a picture of the garden. Its Dialog child holds the Message text
 * and the Picture; the answer moves the picture to the album or drops it.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogSavePictureManager : MonoBehaviour
{
    public void ShowDialog(string message, Texture2D picture)
    {
        transform.Find("Dialog/Message").GetComponent<Text>().text = message;
        transform.Find("Dialog/Picture").GetComponent<RawImage>().texture = picture;
        SetDialogState(true);
    }

    public void SetDialogResult(bool result)
    {
        if (result)
        {
            FindObjectOfType<ScreenShot>().CopyScreenShot();
        }
        else
        {
            FindObjectOfType<ScreenShot>().DeleteScreenShot();
        }
        SetDialogState(false);
    }

    public void SetDialogState(bool state)
    {
        transform.Find("Dialog").gameObject.SetActive(state);
    }
}
