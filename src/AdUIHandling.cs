/*
 * Offers buttons that each set AdConstants.currentState and then call ChangeState on the AdManager
 * of the object tagged UI, so each state's ad configuration can be triggered by hand.
 */
using UnityEngine;
public class AdUIHandling : MonoBehaviour {
	public AdUIHandling()
	{
		
	}
	
	// Use this for initialization
	void Awake () {
		// Kept across scene loads like the other ad components.
		DontDestroyOnLoad(this);
	}
	void Start () 
	{		
	}
	void Update () {
		
	}
	
	void OnGUIs()
	{
		if(GUI.Button(new Rect(0,0,Screen.width,70),"OnMainMenu"))
		{
			// The state must be written before ChangeState runs, because ChangeState reads it to
			// choose the ads.
			AdConstants.currentState=AdConstants.States.OnMainMenu;
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdManager>().ChangeState();
			Debug.Log("onMainMenu");
		}
		
		if(GUI.Button(new Rect(0,80,Screen.width,70),"OnPlaying"))
		{
			AdConstants.currentState=AdConstants.States.OnPlaying;
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdManager>().ChangeState();
			Debug.Log("OnPlaying");
		}
		
		if(GUI.Button(new Rect(0,160,Screen.width,70),"OnPause"))
		{
			AdConstants.currentState=AdConstants.States.OnPause;
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdManager>().ChangeState();
			Debug.Log("OnPause");
		}
		
		if(GUI.Button(new Rect(0,250,Screen.width,70),"OnGameOber"))
		{
			AdConstants.currentState=AdConstants.States.OnGameOver;
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdManager>().ChangeState();
			Debug.Log("OnPause");
		}
		
	}
}
