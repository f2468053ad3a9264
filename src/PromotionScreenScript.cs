using UnityEngine;

/// <summary>
/// Screen offering play or close; selections are acted on only once the manager state is Settled,
/// so taps during enter or exit animations are ignored.
/// </summary>
public class PromotionScreenScript : GUIItemsManager{


	private bool isCashplaySelected = false;



	/*
	 * Automatic Methods 
	 * Starts here.
	 * 
	 * */

	void Start(){
		base.Init ();		
	}

	void Update(){

		
	}
	
	/*
	 * Automatic Methods
	 * ends here.
	 **/
	
	
	
	/*
	 * GUI Activites
	 * ....
	 * Starts here.
	 **/

	public override void OnSelectedEvent (GUIItem item)
	{
		if(base.meState == eGUI_ITEMS_MANAGER_STATE.Settled){

			if(item.name == "CashPlay"){
			}


			if(item.name == "Close"){
				State = eGUI_ITEMS_MANAGER_STATE.Exiting;
				// The object is destroyed only after the exit animation finishes, through this
				// callback, not at once.
				onExitCompleteCallBack = new actionComplete(SelfDestroy);
			}

			if(item.name == "Play"){

				// Order matters: the gameplay screen and UI mode are set before the start event
				// fires, and this screen is destroyed last, with no exit, so input is given back here.
				GameManager.instance._ScreenManager.LoadScreen("GamePlay");
				GUIManager.instance.SetUistateMode(GUIManager.GuiState.GamePlay);
				EventManager.GameStartTrigger();
				GameManager.instance._ScreenManager.EnableInput();
				Destroy(this.gameObject);
			}
		}
	}

	public override void OnExitAnimationCompleted ()
	{
		if(isCashplaySelected){
			Debug.Log("***********Cashplay Initializing***********");
			Debug.Log("***********Cashplay Initialized***********");
		}
		else {
		
		}

		// Input is re-enabled on every exit, whichever branch runs above.
		GameManager.instance._ScreenManager.EnableInput();
	}
	/*
	 * GUI Activites
	 * ....
	 * Ends here.
	 **/
	void SelfDestroy ()
	{
		Destroy (this.gameObject);
	}
}
