/*
 * Draws a description board at the bottom centre of the screen and a Skip label in the top-right
 * corner; a mouse-down on that label sets the static win flag once. Description looks up the
 * board's text in the localization XML that Start loads.
 */
using UnityEngine;
using System.Xml;

public class Frog : MonoBehaviour {

	Texture2D board;
	static TextAsset HoLoc;
	
	public GUISkin skin;
	public  GUISkin skinSkip;
	public static string sceneName;

	public static bool win;
	
    static string _curText = "Type Description Here :-)";

   // Use this for initialization
	void Start ()
	{		
		win = false;
		skinSkip  = Resources.Load("Common/HO_game/HoSkin") as GUISkin;
		HoLoc  = Resources.Load ("Common/Localization/Localization_HO") as TextAsset;
		board = Resources.Load ("Common/HO_game/Graphics/HO_board") as Texture2D;
	}
	
	// Update is called once per frame
	void Update () 
    {	
	}


	void OnGUI()
	{
		GUI.DrawTexture (new Rect (Screen.width/2 - board.width/2 , Screen.height- board.height, board.width, board.height),board);
		Rect Desc = new Rect (Screen.width/2-350, Screen.height - board.height/2, 100, board.height);
		GUI.Label (Desc, _curText ,skinSkip.GetStyle("main"));

		
		Rect btSkip = new Rect (Screen.width-150, 20, 100, 40);
		GUI.Label (btSkip, "Skip" ,skinSkip.GetStyle("Skip"));
		
		Event e = Event.current;	
		if (btSkip.Contains (e.mousePosition) && e.button == 0 && e.type == EventType.MouseDown && !win)
		{
			win = true;
			print("win Skip");
        }
		
		
	}


    /// <summary>
    /// Reads elements named sceneName and takes the description of the one whose id equals name. An
    /// element of that scene with another id sets the text to name itself, and with no element of
    /// that scene the text stays as it was. HoLoc must already be loaded by Start.
    /// </summary>
    public static void Description(string name = "Error: Can't find the Description")
    {
		XmlTextReader reader = new XmlTextReader(new System.IO.StringReader (HoLoc.text));
		reader.XmlResolver = null;
		
		while (reader.Read ())
		{
			
			if (reader.Name == sceneName ) {
				print("sceneName = " + sceneName);
				if ( name == reader.GetAttribute("id"))
				{
					print("id = " + name);
					_curText = reader.GetAttribute("description");
					print("_curText = " + _curText);
					break;
				}
				else
					_curText = name;
			}	
		}
    }
}
