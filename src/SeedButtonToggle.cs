/*
 * Plays the click sound and the button's Pressed animation, then shows or hides the sibling seed
 * panel for the current plant type. Until the gardening tutorial is passed, each click also asks
 * the tutorial to play its next step.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SeedButtonToggle : MonoBehaviour, IPointerClickHandler
{
    public GameObject[] seedPanels;

    public void OnPointerClick(PointerEventData eventData)
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.buttonClick);
        GetComponent<Animator>().SetTrigger("Pressed");

        // Only the panel for the current plant type is toggled, and any other type leaves both
        // panels unchanged.
        if (GameManager.instance.typeOfPlants == TypeOfPlants.Flowers)
            transform.parent.Find("SeedsFlowers").gameObject.SetActive(!transform.parent.Find("SeedsFlowers").gameObject.activeSelf);

        if (GameManager.instance.typeOfPlants == TypeOfPlants.Vegetables)
            transform.parent.Find("SeedsVegetables").gameObject.SetActive(!transform.parent.Find("SeedsVegetables").gameObject.activeSelf);

        if (!GlobalVariables.GFTutorialPassed)  //LOAD GF Tutorial
            GameObject.Find("Canvas").transform.Find("GardeningFlowers/AnimationHolder/Body/Tutorial").GetComponent<TutorialScript>().PlayAnimation("none");
    }
}
