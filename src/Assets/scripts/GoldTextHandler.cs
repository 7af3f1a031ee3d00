/*
 * Shows a gold count in a child Text: SetGoldScore replaces the count, plusGoldScore adds to it,
 * and both rewrite the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldTextHandler : MonoBehaviour {

    Text textF;
    int goldScore;    

    void Start () {
        // Both setters write through textF, which is assigned here.
        textF = GetComponentInChildren<Text>();
        Debug.Log(1);
    }	

    public void SetGoldScore(int value) {
        Debug.Log(2);
        goldScore = value;
        textF.text = goldScore.ToString();
    }

    public void plusGoldScore(int value) {
        goldScore += value;
        textF.text = goldScore.ToString();
    }
}
