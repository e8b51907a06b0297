using UnityEngine;

public abstract class ObstacleAbstract : MonoBehaviour {

    public GameControllerScript gc;
    public ScoreIncrementerScript scoreIncrementer;
    public float time;

    [HideInInspector]
    public Vector3 initialPos;
    [HideInInspector]
    public float initialTime;


    // use this instad of start.
    public abstract void StartObstacle();
    // called when score increments
    public abstract void Reconfigure(int score);


    // Use this for initialization
    void Start() {
        initialPos = transform.position;
        initialTime = time;
        StartObstacle();
    }

    // Update is called once per frame
    void Update() {}

    public void Reset() {
        this.gameObject.SetActive(true);
        transform.position = initialPos;
        time = initialTime;
        Reconfigure(0);
    }
    
}
