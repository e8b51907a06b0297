using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class GameControllerScript : MonoBehaviour {
    public void Quit() {
        Application.Quit();
    }
}
