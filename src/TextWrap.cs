using UnityEngine;

// Text Wrap

// dependencies:
// - None

public class TextWrap : MonoBehaviour {
	private TextMesh textMesh;
    private string oldString;
    private Vector3 startScale;
    private int numLines;
    
// max line length
	public int lineWidth = 15;
	
// max number of lines
	public int maxLines = 8;



// Start is called before the first frame update
	void Start()
	{
		textMesh = (TextMesh)gameObject.GetComponent("TextMesh");
		// A placeholder differing from real text forces the first LateUpdate to wrap.
		oldString  = "sillyString";
		startScale = transform.localScale;
		numLines = 1;
	}
	
// Called after everything has been updated
	private void LateUpdate ()
	{
		if (textMesh.text != oldString) 
		{
			textMesh.text = ResolveTextSize(textMesh.text, lineWidth);
			oldString = textMesh.text;
			// Text wrapping to more lines than maxLines shrinks the scale in proportion, e.g. 10
			// lines with maxLines 8 gives 0.8; fewer lines keep the start scale.
			transform.localScale = startScale*maxLines/Mathf.Max(numLines, maxLines);
		}
	}
	
	private string ResolveTextSize(string input,int lineLength) 
	{
		// A newline becomes its own token after the space split, so explicit breaks are kept and
		// do not join words.
		input = input.Replace("\n", " \n ");
        string[] wordArray = input.Split(new char[] {' '});        // Split string by char " "                 
        string output = string.Empty;
        string lineCopy = string.Empty;
        
        numLines = 1;

        foreach( string word in wordArray) 
		{  	
			// Each line is built with a leading space; a wrap restarts without one, and the single
			// Substring below strips only the first line's space.
			string newLine = lineCopy + ' ' + word;	
			
			if (word == "\n")
			{
			    numLines++;
			    output += lineCopy + '\n';
			    lineCopy = string.Empty;
			}
			else if (newLine.Length > lineLength && lineCopy != string.Empty)		// If adding a word exceed maximum length
			{
				numLines++;
				output += lineCopy + '\n';                  // New line is added to output
				lineCopy = word;                        // New line start with current tested string
			}                                               
			else 
			{
				lineCopy = newLine;		// Continue to add word to line
			}
		}
          
		output += lineCopy;
		
		return output.Substring(1,output.Length-1);
	}
}
