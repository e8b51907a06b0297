/*
 * Slides a UI panel in from the left edge and back out, keeping a 20-unit inset on each side;
 * EaseIn and EaseOut only set the target that Update moves toward each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class FeedBackScript : MonoBehaviour {

    public float speed;
    private float destX;
    private RectTransform rect;
    private float left = 20;
    private float right = 20;

    void Start() {
        rect = GetComponent<RectTransform>();
        destX = -Screen.width;
        rect.offsetMax = new Vector2(-Screen.width - right, rect.offsetMax.y);
        rect.offsetMin = new Vector2(-Screen.width + left, rect.offsetMin.y);
    }

    // Update is called once per frame
    void Update() {
        // Unscaled delta time keeps the slide moving even when Time.timeScale is zero, and both
        // edges move at the same rate, so the panel's width stays fixed.
        rect.offsetMax = new Vector2(Mathf.MoveTowards(rect.offsetMax.x, destX - right, speed * Time.unscaledDeltaTime), rect.offsetMax.y);
        rect.offsetMin = new Vector2(Mathf.MoveTowards(rect.offsetMin.x, destX + left, speed * Time.unscaledDeltaTime), rect.offsetMin.y);
    }

    public void EaseIn() {
        destX = 0;
    }

    public void EaseOut() {
        destX = -Screen.width;
    }
}
