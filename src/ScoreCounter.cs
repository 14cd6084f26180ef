/*
 * Shows the hero's x position as metres with one decimal, and freezes it once GameOver is called.
 */
using UnityEngine;

public class ScoreCounter : MonoBehaviour {
	public GUIText guitext;
	public GameObject hero;
	private bool isGameOver = false;

	void Start () {
	
	}

	void Update () {
		 if(isGameOver==false)
		guitext.text = hero.transform.position.x.ToString ("F1") + " m";
	}

	public void GameOver()
	{
		isGameOver = true; 
	}
}
