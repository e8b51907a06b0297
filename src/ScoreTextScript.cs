using UnityEngine;

public class ScoreTextScript : MonoBehaviour {

    private float startTime;
    public float fadeTime = 1f;

	// Use this for initialization
	void Start () {
        startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate(0, Time.deltaTime * 1f, 0);
        float alpha = 1f - (Time.time - startTime) / fadeTime;
        GetComponent<TextMesh>().color = new Color(1f, 1f, 1f, alpha);
        if(alpha <= 0) {
            Destroy(gameObject);
        }
	}
}
