/*
 * Toggles one star sprite on each GameController star event, listening only while this object is
 * enabled.
 */
using UnityEngine;

public class UIStars : MonoBehaviour {
    public int CurStar;
    public GameObject StarSprite;

    void OnEnable() {
        GameController.onStars += new GameController.onStarsHandler(onStars);
    }

    void OnDisable() {
        GameController.onStars -= new GameController.onStarsHandler(onStars);
    }

    void onStars(int Stars) {
        // With CurStar 2, a count of 3 shows it and 1 hides it.
        StarSprite.SetActive(CurStar <= Stars);
    }
}
