/*
 * Exposes a method that closes the running application.
 */
using UnityEngine;

public partial class GameControllerScript : MonoBehaviour {
    public void Quit() {
        Application.Quit();
    }
}
