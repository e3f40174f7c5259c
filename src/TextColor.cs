using UnityEngine;

// TextColor

// dependencies:
// - None

public class TextColor : MonoBehaviour
{
// color
	public Color color = Color.white;


// Start is called before the first frame update
	void Start()
	{
	    // set text color
	    GetComponent<Renderer>().material.color = color;
	}
}
