/*
 * Returns to the "start" scene 23 seconds after this scene starts.
 */
using System.Collections;
using UnityEngine;

public class FinalReload : MonoBehaviour {
	void Start () {
        StartCoroutine(Restart(23));
	}
    IEnumerator Restart(int sec)
    {
        yield return new WaitForSeconds(sec);
        Application.LoadLevel("start");
    }
}
