/*
 * Draws text in IMGUI at this object's screen position, shifted by xPosition and ypositon scaled
 * through AppController, unless a dialogue is open.
 */
using UnityEngine;

public class _text : MonoBehaviour 
{
		
	public GUISkin bubbleStyle;
	Vector2 rectPosition;
	public string text;
    public int fontSize = 25;
	public float xPosition=20f;
	public float ypositon=5f;
	public Color textColor=Color.white;
	
	void OnGUI()
	{
        if (!AppController.isDialogue)
        {

            rectPosition = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
            bubbleStyle.customStyles[0].normal.textColor = textColor;
            bubbleStyle.customStyles[0].fontSize = Mathf.FloorToInt(AppController.getMWidth(fontSize));
            // Screen.height minus y turns bottom-up screen coordinates into GUI's top-down ones.
            // The zero-size rect lets the label draw from that point.
            GUI.Label(new Rect((rectPosition.x - AppController.getMWidth(xPosition)), Screen.height - rectPosition.y - AppController.getMHeight(ypositon), 0, 0), text, bubbleStyle.customStyles[0]);
           
        }
	}
	void Start () {
	}
	void Update () {
	}
}
