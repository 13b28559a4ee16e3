/*
 * Fills the rescued-bird label on start, replacing its "#" with the saved RescuedBirds count and
 * adding "s" when the count is above one.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiSettings : MonoBehaviour {
    
    public Text rescuedBirdText;
    
    void Start() {
        //Display how many rescued birds
        int rescuedBirds = PlayerPrefs.GetInt("RescuedBirds");
        rescuedBirdText.text = rescuedBirdText.text.Replace("#", rescuedBirds.ToString());
        if (rescuedBirds > 1) {
            rescuedBirdText.text += "s";
        }
    }
}
