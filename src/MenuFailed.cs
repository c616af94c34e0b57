/*
 * Clearing gameType on enable stops GetRedPackCash.closeMenu from reopening the win or fail
 * window.
 */
using UnityEngine;

public class MenuFailed : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void OnEnable()
    {
        braleTecCommonData.gameType = "";
    }
}
