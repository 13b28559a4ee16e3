/*
 * Opens each level with a quick pan from the cage back to the starting view, then keeps the
 * camera's x tied to the object tagged "Bird". Start records the offset and starts the pan. When
 * the pan ends, iTween calls AnimationCompleted by name, and that clears isAnimating so Update
 * begins following.
 */
using UnityEngine;

public class CameraFlowBird : MonoBehaviour
{
    private Transform player;
    private float offsetX;
    public float minusOffsetX;

    private bool isAnimating;
    private Vector3 originPosition;
    private Vector3 cagePosition;

    void Start()
    {
        var playerObject = GameObject.FindGameObjectWithTag("Bird");

        if (playerObject == null)
        {
            Debug.LogError("Couldn't find an object with tag 'Bird'!");
            return;
        }

        player = playerObject.transform;

        // The offset is measured before any movement. Once the pan returns to originPosition,
        // following starts from the same spot, shifted left by minusOffsetX.
        offsetX = transform.position.x - player.position.x;

        isAnimating = true;
        originPosition = transform.position;
        cagePosition = GameObject.Find("Cage").transform.position;

        AnimateQuickView();
    }

    void Update()
    {
        if (!isAnimating && player != null)
        {
            var desiredPos = transform.position;
            // Only x changes, so y and z stay where the camera was.
            desiredPos.x = player.position.x + offsetX - minusOffsetX;
            transform.position = desiredPos;
        }
    }

    private void AnimateQuickView()
    {
        var desiredPos = transform.position;
        // The camera jumps to the cage's x at once, and the tween then brings it back to the
        // original x.
        desiredPos.x = cagePosition.x;

        transform.position = desiredPos;
        // The tween waits 0.7 s, then moves linearly for 1 s before calling AnimationCompleted.
        iTween.MoveTo(gameObject, iTween.Hash("x", originPosition.x, "delay", 0.7f, "time", 1f, "easetype", "linear", "oncomplete", "AnimationCompleted"));
    }

    private void AnimationCompleted()
    {
        var levelManager = GameObject.Find("LevelManager").GetComponent<ActionsHandler>();
        levelManager.ShowTapToFlap();
        isAnimating = false;
    }
}
