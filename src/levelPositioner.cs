/*
 * Snaps this object onto levelTextTips's world position once in Awake and never updates it
 * afterwards.
 */
using UnityEngine;

public class levelPositioner : MonoBehaviour {
    public Transform levelTextTips;
    void Awake()
    {
        transform.position = levelTextTips.position;
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
