using UnityEngine;
/// <summary>
/// help菜單弹出时,加载数据
/// </summary>
public class MenuHelp : MonoBehaviour {


	/// <summary>
	/// Loads user data first, then JSON data, once, when the object first wakes.
	/// </summary>
	void Awake () {
        braleTecData.loading_UserData();
        Sy_JsonData.loading_jsonData();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
