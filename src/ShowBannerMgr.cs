/*
 * Shows the bottom banner while this object is enabled and hides it when disabled, provided the
 * AsMgr singleton exists.
 */
using UnityEngine; using System.Collections;

public class ShowBannerMgr : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        if(AsMgr.ins)
        {
            AsMgr.ins.showBannerAd();
        }
    }
    void OnDisable()
    {
        if (AsMgr.ins)
        {
            AsMgr.ins.hideBannerAd();
        }
    }
}
