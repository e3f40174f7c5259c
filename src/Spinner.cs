using UnityEngine;


// Spinner

// dependencies:

public class Spinner : MonoBehaviour
{
	private static GameObject goThis;
	
	// spinner gameobject reference
	private GameObject goSpinner;
	
	// spin speed
	private float spinSpeed = -1000f;

	// time between display of spinner and hiding
	private static float startTime;
	private static float timeoutDuration;

// Use this for initialization
	private void Start()
	{
		goSpinner = transform.Find("spinner").gameObject;
	}

// Update is called once per frame
	private void Update()
	{
		// spin!
		goSpinner.transform.localEulerAngles = new Vector3(0f, 0f, Time.time * spinSpeed);
		
		// check for timeout
		if (Time.time - startTime > timeoutDuration)
		{
			Hide();
		}
	}
	
	
	// set this
	public static void SetThis(GameObject go)
	{
		goThis = go;
	}
	
	
	// Show
	public static void Show(string message = "Loading..", float _timeoutDuration = 10f)
	{
		goThis.SetActive(true);
		
		((TextMesh) goThis.transform.Find("label").GetComponent("TextMesh")).text = message;
		
		startTime = Time.time;
		timeoutDuration = _timeoutDuration;
	}
	
	// Hide
	public static void Hide()
	{
		goThis.SetActive(false);
	}

}
