/*
 * Lets the player browse skins and applies only those unlocked by games played. Start restores the
 * saved skin from PlayerPrefs. ToRight and ToLeft step through the skins with wraparound, and
 * SkinChanged either applies and saves the choice or shows a locked image with progress. images,
 * colors and neededToUnlock are indexed alongside skins, so each needs at least skins.Length
 * entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinChooserScript : MonoBehaviour {

    public GameControllerScript gc;

    public Text text;
    public Image image;

    public Material playerMaterial;
    public Material textureHolder;

    public Sprite lockedImage;
    public Sprite[] images;
    public Texture[] skins;
    public Color[] colors;
    public int[] neededToUnlock;

    int numberOfGames;
    int currentSkin;
    int position; 

    void Start() {
        numberOfGames = PlayerPrefs.GetInt("games", 0);
        currentSkin = PlayerPrefs.GetInt("skin", 0);
        position = currentSkin;
        image.sprite = images[position];
        playerMaterial.color = colors[position];
        textureHolder.mainTexture = skins[position];

        if(currentSkin == 0) {
            text.text = string.Empty;
        }
        else {
            text.text = "Unlocked!";
        }
    }

    void Update() {

    }

    /// <summary>
    /// A skin unlocks once numberOfGames, read once in Start, reaches its threshold.
    /// </summary>
    bool isUnlocked(int i) {
        return numberOfGames >= neededToUnlock[i];
    }

    public void ToRight() {
        if(position < skins.Length - 1) {
            position++;
        }else {
            position = 0;
        }
        SkinChanged();
    }

    public void ToLeft() {
        if(position > 0) {
            position--;
        } else {
            position = skins.Length - 1;
        }
        SkinChanged();
    }

    void SkinChanged() {
        if(isUnlocked(position)) {
            image.sprite = images[position];
            playerMaterial.color = colors[position];
            textureHolder.mainTexture = skins[position];
            text.text = position == 0 ? string.Empty : "Unlocked!";
            PlayerPrefs.SetInt("skin", position);
            PlayerPrefs.Save();
        }else {
            image.sprite = lockedImage;
            // A locked skin leaves the saved skin and material unchanged and shows progress, such
            // as "3/10 Games played".
            text.text = numberOfGames + "/" + neededToUnlock[position] + " Games played";
        }
    }
}
