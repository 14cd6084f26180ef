/*
 * Loads one touch pattern for the session level and turns touches on its points into ping-pong
 * actions. Awake needs PlayerManager and the order list ready, because it reads the level and
 * parses an order entry to choose the XML. Start disables components on the GUI camera. Update
 * raycasts each new touch and passes hits on PatternPoint colliders on; what a hit does depends on
 * PingPongManager's current step.
 */
using UnityEngine;
using System.Xml;

public class PatternManager : MonoBehaviour
{
	public static PatternManager manager;
	VectorLine line;
	public Material lineMaterial;
	public Camera cameraGUI;
	public TextAsset patternsOrder;
	public TextAsset[] xmlPatterns;
	public GameObject pointGOPrefab;
	
	int indexPattern;
	XmlDocument pattern;
	
	public float offsetYPoints;
	
	void Awake()
	{
		manager = this;
		
		string[] order = patternsOrder.text.Split('\n');
		
		PlayerManager.manager.InitSession();
		GameModesManager.GAME_MODES sessionLevel = (GameModesManager.GAME_MODES) PlayerManager.manager.sessionLevel;

		// Levels above four share level four's block of order entries.
		if( sessionLevel > GameModesManager.GAME_MODES.four )
			sessionLevel = GameModesManager.GAME_MODES.four;
			
		// The level's int value times three selects a block of entries in the order list, and the
		// random term picks an entry inside that block.
		indexPattern = Utils.GetIntegerInRange(0,3) + (int)sessionLevel*3;
		// Order entries are 1-based numbers into xmlPatterns, so an entry of 3 loads
		// xmlPatterns[2].
		pattern = Utils.ReadXML(xmlPatterns[int.Parse(order[indexPattern]) - 1].text);
	}
	
	void PointHasBeenTouched(PatternPoint point)
	{
		// A touch serves while the step is service and spawns a booster after a missed ball; other
		// steps ignore it.
		if(PingPongManager.manager.step == PingPongManager.STEP.service)
			PingPongManager.manager.SetService();
		else if(PingPongManager.manager.step == PingPongManager.STEP.outside)
			PingPongManager.manager.racketPlayer.InstantiateBooster();
	}
	
	void Start ()
	{
        // Logo ayant précédemment pris de la place, on réduit l'angle de la caméra afin de pouvoir voir le tout.
        cameraGUI.GetComponent<PixelPerfectGUICamera>().enabled = false;
        cameraGUI.GetComponent<PixelPerfectGUICamera>().yFOVAtReferenceDistance = 52;
		// When the camera has an AddComportment, every component in its list is disabled.
		AddComportment addComportment = cameraGUI.GetComponent<AddComportment>();
		if(null != addComportment)
		{
    		for(int i=0 ; i<addComportment.listComportments.Count ; i++)
    			addComportment.listComportments[i].enabled = false;
		}
	}
	
	/// <summary>
	/// A new touch on a pattern point, seen through the GUI camera, is handed to PointHasBeenTouched.
	/// </summary>
	void Update () 
	{
		RaycastHit hit;
		// Each touch that begins this frame gets its own raycast, limited to the layers the GUI
		// camera renders.
		for(int i = 0 ; i < Input.touchCount ; i++)
			if(Input.GetTouch(i).phase == TouchPhase.Began && Physics.Raycast(cameraGUI.ScreenPointToRay(Input.GetTouch(i).position), out hit, Mathf.Infinity, cameraGUI.cullingMask) && hit.collider.GetComponent<PatternPoint>() != null)
				PointHasBeenTouched(hit.collider.GetComponent<PatternPoint>());
	}
}
