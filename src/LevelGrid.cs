/*
 * Creates one BtnLevel per saved level under this transform and gives each its index. Local scale
 * is reset because reparenting keeps world scale.
 */
using UnityEngine;

public class LevelGrid : MonoBehaviour {

    public GameObject levButton;

	void Start () {
        for (int i = 0; i < GameControl.instance.playerData.levels.Count; i++)
        {
            GameObject newLev = Instantiate(levButton) as GameObject;

            newLev.transform.parent = transform;
            newLev.GetComponent<BtnLevel>().levelId = i;
            newLev.transform.localScale = new Vector3(1, 1, 1);
        }
    }
}
