/*
 * Maps the Escape key by object name: on "buttonPlay" it quits the application, and on
 * "buttonBack" it sends the same message a tap would; other names ignore it.
 */
using UnityEngine;

public class DeviceKey : MonoBehaviour
{
	public GameObject goDelegate;
	
	void Start()
	{
		if(goDelegate == null) {goDelegate = GameObject.Find("/MainLogic");}
	}
	
	void Update()
	{
		switch(gameObject.name) {
		case "buttonPlay":
			if(Input.GetKeyDown(KeyCode.Escape)) {
				Application.Quit();
			}
			break;
		case "buttonBack":
			if(Input.GetKeyDown(KeyCode.Escape)) {
				goDelegate.SendMessage("ButtonTapped_"+gameObject.name);
			}
			break;
		}
	}
}
