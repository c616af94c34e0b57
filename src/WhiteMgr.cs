/*
 * Hides this object at start when the white-bag flag is set.
 */
using UnityEngine; using System.Collections;

public class WhiteMgr : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if(braleTecCommonData.isBraletec_WhiteBag)
        {
            this.gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
