/*
 * Types each string of listText onto label one character at a time, waiting timeNextStr seconds
 * and clearing the label between strings. Update drives this, with tmpTime as the only timer for
 * both phases. After the last string it sets isDone and calls Done to disable the collider. DD
 * destroys the object. Start reads listText[0], so the array needs at least one string.
 */
using UnityEngine;

public class Helper : MonoBehaviour {

	public BoxCollider2D collider;
	public UILabel label;
	public string[] listText;
	float tmpTime;
	int indexWord;
	int indexStr;
	int maxWord;
	bool nextStr = false;
	bool isDone = false;

	float timeBlinkWord = 0.004f;
	float timeNextStr = 2;
	// Use this for initialization
	void Start () {
		maxWord = listText[0].Length;
	}

	public void Done () {
		gameObject.collider.enabled = false;
	}

	public void DD() {
		Destroy (gameObject);
	}

	
	// Update is called once per frame
	void Update () {
		if (!isDone) {
			if (nextStr) {
				tmpTime += Time.deltaTime;
				if (tmpTime >= timeNextStr) {
					tmpTime = 0;
					nextStr = false;
					label.text = string.Empty;
				}
			} else {
				if (indexStr < listText.Length) {
					tmpTime += Time.deltaTime;
					if (tmpTime >= timeBlinkWord) {
						tmpTime = 0f;
						label.text = listText [indexStr].Substring (0, indexWord);
						indexWord++;
						// indexWord runs from 0 up to the full length, so a 3-character string
						// shows 0, 1, 2 and then 3 characters over four ticks before it moves on.
						if (indexWord > maxWord) {
							indexWord = 0;
							if (indexStr + 1 < listText.Length) {
								indexStr++;
								maxWord = listText [indexStr].Length;
								nextStr = true;
							} else {
								isDone = true;
								indexStr = listText.Length;
								Done ();
							}
						}
					}
				}
			}
		}
	}
}
