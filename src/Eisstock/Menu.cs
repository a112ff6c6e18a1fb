/*
 * Draws a single boxed Starten button in the bottom-right corner while Page is 0, and clicking it
 * loads the Bahn01 scene.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
public int Page;
public GUISkin skin;
public int menuWidth = 200;
public int buttonsPosY = 300;
public GameObject SQLPost;
public Vector2 scrollPosition = Vector2.zero;
void Start () 
{
}

void Update () 
{
}

void OnGUI ()
{
	if(skin != null)
	{
		GUI.skin = skin;
	}
	if(Page == 0)
	{
		Rect menuPos = new Rect(Screen.width-menuWidth-10, Screen.height-70, menuWidth, 60);
		Rect PlayButton = new Rect(10, 10, menuWidth-20, 40);
		GUI.BeginGroup (menuPos);
			// Inside BeginGroup, coordinates are relative to the group, so the box is drawn from
			// the group origin.
			menuPos.x = 0;
			menuPos.y = 0;
			GUI.Box (menuPos, "");
			if(GUI.Button (PlayButton, "Starten"))
			{
				Application.LoadLevel("Bahn01");
			}
		GUI.EndGroup ();
	}
}
}
