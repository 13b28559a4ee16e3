/*
 * The rate dialog: CategoriesManager sets the three texts right after Instantiate, and Start puts
 * them into the dialog's labels. The OK and Cancel buttons call OkClicked and CancelClicked, which
 * raise the events CategoriesManager listens to.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogScript : MonoBehaviour {

    public delegate void DialogClicked();

    public string dialogText;
    public string okButtonText;
    public string cancelButtonText;

    public Text dialogLabel;
    public Text okButtonLabel;
    public Text cancelButtonLabel;

    public event DialogClicked OnOkClicked;
    public event DialogClicked OnCancelClicked;

    void Start() {
        dialogLabel.text = dialogText;
        okButtonLabel.text = okButtonText;
        cancelButtonLabel.text = cancelButtonText;
    }

    public void OkClicked() {
        if (OnOkClicked != null) {
            OnOkClicked();
        }
    }

    public void CancelClicked() {
        if (OnCancelClicked != null) {
            OnCancelClicked();
        }
    }
}
