/*
 * Copies the saved option states from the OptionsInstance object into the main menu's checkboxes
 * and difficulty popup. The options object is fetched when the component is constructed, the UI
 * controls are found by scene object name in Start, and Start then pushes the values once.
 * UpdateMainMenuComponents can be called again later to resync the controls, but only after Start
 * has filled the references.
 */
using UnityEngine;

public class UpdateMainMenu : MonoBehaviour {

	private OptionsInstance optionsInstance;
	private UICheckbox checkbox20;
	private UICheckbox checkbox50;
	private UICheckbox checkboxAll;
	private UICheckbox checkboxSingles;
	private UICheckbox checkboxPlurals;
	private UICheckbox checkboxNominative;
	private UICheckbox checkboxAccusative;
	private UICheckbox checkboxDative;
	private UICheckbox checkboxGenitive;
	private UICheckbox checkboxTranslation;
	private UIPopupList popupListDifficulty;

	/// <summary>
	/// Fetching here rather than in Start makes the options object available before any Unity
	/// callback runs.
	/// </summary>
	public UpdateMainMenu(){
		optionsInstance = OptionsInstance.GetOptionsInstance();
	}

	public void OnEnable(){
	}

	// Use this for initialization
	void Start () {
		// Each lookup needs an active object with exactly this name carrying the given component;
		// a missing object throws here, and a missing component leaves the field null.
		checkbox20 = GameObject.Find("Checkbox20").GetComponent(typeof(UICheckbox)) as UICheckbox;
		checkbox50 = GameObject.Find("Checkbox50").GetComponent(typeof(UICheckbox)) as UICheckbox;
		checkboxAll = GameObject.Find("CheckboxAll").GetComponent(typeof(UICheckbox)) as UICheckbox;
		checkboxSingles = GameObject.Find("Checkbox_Singles").GetComponent(typeof(UICheckbox)) as UICheckbox;
		checkboxPlurals = GameObject.Find("Checkbox_Plurals").GetComponent(typeof(UICheckbox)) as UICheckbox;
		checkboxNominative = GameObject.Find("Checkbox_Nominative").GetComponent(typeof(UICheckbox)) as UICheckbox;
		checkboxAccusative = GameObject.Find("Checkbox_Accusative").GetComponent(typeof(UICheckbox)) as UICheckbox;
		checkboxDative = GameObject.Find("Checkbox_Dative").GetComponent(typeof(UICheckbox)) as UICheckbox;
		checkboxGenitive = GameObject.Find("Checkbox_Genitive").GetComponent(typeof(UICheckbox)) as UICheckbox;
		checkboxTranslation = GameObject.Find("Checkbox_Translation").GetComponent(typeof(UICheckbox)) as UICheckbox;
		popupListDifficulty = GameObject.Find("Difficulty").GetComponent(typeof(UIPopupList)) as UIPopupList; 

		UpdateMainMenuComponents();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void UpdateMainMenuComponents(){
		// The three word-count boxes are set independently, each from its own getter.
		checkbox20.isChecked = optionsInstance.GetMaxWords20ChkBox ();
		checkbox50.isChecked = optionsInstance.GetMaxWords50ChkBox ();
		checkboxAll.isChecked = optionsInstance.GetMaxWordsAllChkBox ();
		
		checkboxSingles.isChecked = optionsInstance.GetSinglesChkBox ();
		checkboxPlurals.isChecked = optionsInstance.GetPluralsChkBox ();
		
		checkboxNominative.isChecked = optionsInstance.GetNominativeChkBox ();
		checkboxAccusative.isChecked = optionsInstance.GetAccusativeChkBox ();
		checkboxDative.isChecked = optionsInstance.GetDativeChkBox ();
		checkboxGenitive.isChecked = optionsInstance.GetGenitiveChkBox ();
		
		checkboxTranslation.isChecked = optionsInstance.GetTranslationChkBox ();
		
		// The stored difficulty string is assigned to the popup's selection as is.
		popupListDifficulty.selection = optionsInstance.GetDifficultyPopupListSelection ();
	}
}
