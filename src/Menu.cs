/*
 * Drives a menu panel whose open state lives in its Animator's "IsOpen" bool; on waking it
 * stretches the panel over its parent and it can deactivate itself or another object found by
 * name.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
    private Animator _animtor;

    public bool IsOpen
    {
        get { return _animtor.GetBool("IsOpen"); }
        set { _animtor.SetBool("IsOpen", value); }
    }

    public void Awake()
    {
        _animtor = GetComponent<Animator>();

        RectTransform rectTransform = GetComponent<RectTransform>();

        // Zero offsets put the panel's edges exactly on its anchors.
        rectTransform.offsetMin = new Vector2(0f, 0f);
        rectTransform.offsetMax = new Vector2(0f, 0f);
    }

    // Reset object method
    public void ResetObject()
    {
        gameObject.SetActive(false);
    }

    // Disables game object found by the parameter name
    public void DisableObject(string gameObjectName)
    {
        GameObject found = GameObject.Find(gameObjectName);

        if (found != null)
            if (found.activeSelf)
                found.SetActive(false);
    }
}
