using UnityEngine;
using UnityEngine.UI;

//Text Translate script for text objects with GetText 
public class TextTranslate : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Text t = GetComponent<Text> ();//find text object
		// The text set in the editor serves as the lookup key.
		t.text = GameControl.instance.trans.GetText (t.text);//Get Text value with specific key
	}
}
