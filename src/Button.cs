/*
 * A tappable quad that shows a pressed texture half while the pointer is held on it. On release it
 * sends "ButtonTapped_" plus its object name to a delegate object, which defaults to the root
 * "/MainLogic"; for example, "buttonBack" sends "ButtonTapped_buttonBack".
 */
using UnityEngine;

public class Button : MonoBehaviour
{
	public GameObject goDelegate;
	public int numStates = 2;
	
	private bool mouseOverFlag;
	
	void Start()
	{
		mouseOverFlag = false;
		if(goDelegate == null) {goDelegate = GameObject.Find("/MainLogic");}
	}
	
	void Update()
	{
		// Offset 0 shows the pressed half only in frames where a drag set the flag, and the flag
		// is cleared every frame so the button reverts once drag calls stop.
		if(numStates > 1) {GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0, mouseOverFlag ? 0.0f : 0.5f);}
		mouseOverFlag = false;
	}
	
	void OnMouseDrag()
	{
		mouseOverFlag = true;
	}
	
	void OnMouseUp()
	{
		goDelegate.SendMessage("ButtonTapped_"+gameObject.name);
	}
}
