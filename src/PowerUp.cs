using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Applies the pickups the player touches and dims control buttons by zone tag.
/// </summary>
public class PowerUp : MonoBehaviour {

	/// <summary>
	/// Referance to GSF GameController.
	/// </summary>
	[Header(" GSF GameController ")]
	public GSF_GameController gameControllerObj;

	/// <summary>
	/// The array of buttons.
	/// </summary>
	[Header(" Buttons Array ")]
	[SerializeField] Image [] buttonsControls;
	/// <summary>
	/// The timer +text: UI text.
	/// </summary>
	[Header("Timer Text")]
	[SerializeField] Text timerAddText;
	/// <summary>
	/// The star +text: UI text.
	/// </summary>
	[Header("Timer Text")]
	[SerializeField] Text starAddText;

	Color setColor;
	
	// Use this for initialization
	void Start () {
		timerAddText.gameObject.SetActive(false);
		starAddText.gameObject.SetActive(false);
		ButtonsInteractable(true,1.0f);
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Ons the trigger enter.
	/// </summary>
	/// <param name="other">Other.</param>
	void OnTriggerEnter(Collider other){
		if(other.gameObject.CompareTag("TimerPowerUp")){
			PlaySound(gameControllerObj.SFX_Elements.timeTick);
			timerAddText.gameObject.SetActive(true);
			other.gameObject.SetActive(false);
			// Each pickup queues its own HideText, so an older pending call hides the newer text
			// early.
			Invoke("HideText",2.0f);
			gameControllerObj.LevelTime += 5.0f;
		}
		else if(other.gameObject.CompareTag("DiamondPowerUp")){
			PlaySound(gameControllerObj.SFX_Elements.diamondSFX);
			starAddText.text = "+10";
			starAddText.gameObject.SetActive(true);
			other.gameObject.SetActive(false);
			Invoke("HideText",2.0f);
			SaveData.Instance.Stars += 10;
			// Progress is saved on every pickup, before the label is refreshed.
			GSF_SaveLoad.SaveProgress();
			gameControllerObj.starsText.text = SaveData.Instance.Stars.ToString();
		}
		else if(other.gameObject.CompareTag("StarPowerUp")){
			PlaySound(gameControllerObj.SFX_Elements.starSFX);
			starAddText.text = "+1";
			starAddText.gameObject.SetActive(true);
			other.gameObject.SetActive(false);
			Invoke("HideText",2.0f);
			SaveData.Instance.Stars += 1;
			GSF_SaveLoad.SaveProgress();
			gameControllerObj.starsText.text = SaveData.Instance.Stars.ToString();
		}
		// Runs for every trigger, pickups included. A tag with no case leaves the buttons as they
		// are.
		ButtonsInteractableCase (other.gameObject.tag);
	}

	/// <summary>
	/// Hides the star/timer text.
	/// </summary>
	void HideText(){
		timerAddText.gameObject.SetActive(false);
		starAddText.gameObject.SetActive(false);
	}

	/// <summary>
	/// Buttons the interactable case.
	/// </summary>
	/// <param name="areaName">Area name.</param>
	void ButtonsInteractableCase(string areaName){
		// Button indices are 0 climb, 1 crouch, 2 jump, 3 punch and 4 kick, so buttonsControls
		// needs at least five entries.
		switch(areaName){
			case "ClimbBtnArea":
				ButtonsInteractable(false, 0.5f);
				ButtonInteractableEnable(0);
				break;
			case "CrouchBtnArea":
				ButtonsInteractable(false, 0.5f);
				ButtonInteractableEnable(1);
				break;
			case "JumpBtnArea":
				ButtonsInteractable(false, 0.5f);
				ButtonInteractableEnable(2);
				break;
			case "PunchBtnArea":
				// Punch and kick zones both re-enable 3 and 4, so either attack stays usable.
				ButtonsInteractable(false, 0.5f);
				ButtonInteractableEnable(3);
				ButtonInteractableEnable(4);
				break;
			case "KickBtnArea":
				ButtonsInteractable(false, 0.5f);
				ButtonInteractableEnable(4);
				ButtonInteractableEnable(3);
				break;
			case "ExitArea":
				ButtonsInteractable(true, 1.0f);
				break;
			case "HideAllBtn":
				ButtonsInteractable(false, 0.5f);
				break;
		}
	}

	/// <summary>
	/// Buttons the interactable.
	/// </summary>
	/// <param name="buttonState">If set to <c>true</c> button state.</param>
	/// <param name="transparancyValue">Transparancy value.</param>
	void ButtonsInteractable(bool buttonState, float transparancyValue){
		foreach(Image image in buttonsControls)
		{
			// With raycastTarget off the image takes no touches; alpha 0.5 shows it as dimmed.
			image.raycastTarget = buttonState;
			setColor = image.color;
			setColor.a = transparancyValue;
			// Color is a struct, so the changed copy must be assigned back.
			image.color = setColor;
		}
	}

	/// <summary>
	/// Buttons the interactable.
	/// </summary>
	void ButtonInteractableEnable(int buttonIndex){
		buttonsControls[buttonIndex].raycastTarget = true;
		setColor = buttonsControls [buttonIndex].color;
		setColor.a = 1.0f;
		buttonsControls[buttonIndex].color = setColor;
	}

	/// <summary>
	/// Plaies the sound.
	/// </summary>
	/// <param name="currentObject">Current object.</param>
	void PlaySound(GameObject currentObject){
		currentObject.GetComponent<AudioSource> ().Play ();
	}
}
