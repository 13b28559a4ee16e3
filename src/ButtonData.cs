/*
 * Holds per-button inspector data: state textures, a level name, a disabled flag and a TagID
 * action code.
 */
using UnityEngine;

public class ButtonData : MonoBehaviour {
    public Texture2D Locked;
    public Texture2D Disbaled;
    public Texture2D Hover;
    public Texture2D Normal;
    public Texture2D TextureIside;
    public string levelname;
    public bool isDisabled;
    public string TagID;
}
