using UnityEngine;

public class VisibilityScript : MonoBehaviour {

    public GameControllerScript gc;

    // Use this for initialization
    void Start() {}

    // Update is called once per frame
    void Update() {}

    void OnBecameInvisible() {
        audio.Play();
        gc.PlayerBecameInvisible();
    }
}
