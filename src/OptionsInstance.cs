/*
 * Holds the option settings (word cap, number, cases, translation, difficulty) in one lazily
 * created shared object. GetOptionsInstance builds it on the first call with the constructor
 * defaults and keeps it in a static field, so every caller reads and writes the same values for
 * the rest of the run, across scene loads. LevelManager_BK writes its flags here before each
 * round; the getters return whatever was last set.
 */
using UnityEngine;
using System;

[Serializable]
public class OptionsInstance
{
    [NonSerialized]
	private static OptionsInstance optionsInstance;
    private bool maxWords20ChkBox;
    private bool maxWords50ChkBox; 
    private bool maxWordsAllChkBox;
    private bool singlesChkBox;
    private bool pluralsChkBox;
    private bool nominativeChkBox;
    private bool accusativeChkBox;
    private bool dativeChkBox;
    private bool genitiveChkBox;
    private bool translationChkBox;
    private string difficultyPopupListSelection;

	/// <summary>
	/// Defaults: 20-word cap, singular nouns, nominative only, translation shown, difficulty
	/// "EASY".
	/// </summary>
	private OptionsInstance() 
	{
		Debug.Log("OptionsInstance constructor");
		SetMaxWords20ChkBox(true);
		SetMaxWords50ChkBox(false);
		SetMaxWordsAllChkBox(false);
		SetSinglesChkBox(true);
		SetPluralsChkBox(false);
		SetNominativeChkBox(true);
		SetAccusativeChkBox(false);
		SetDativeChkBox(false);
		SetGenitiveChkBox(false);
		SetTranslationChkBox(true);
		SetDifficultyPopupListSelection("EASY");
	}

	/// <summary>
	/// Creates the instance on first use; later calls return the same object.
	/// </summary>
	public static OptionsInstance GetOptionsInstance()
	{
		if(optionsInstance==null)
			optionsInstance = new OptionsInstance();
		return optionsInstance;
	}
	
 	/// <summary>
 	/// The three word-cap flags are separate booleans; nothing here keeps only one of them true.
 	/// </summary>
 	public virtual void SetMaxWords20ChkBox(bool state) 
	{ 
		maxWords20ChkBox = state;
	}

	public virtual bool GetMaxWords20ChkBox()
	{
		return maxWords20ChkBox;
	}

	public virtual void SetMaxWords50ChkBox(bool state) 
	{ 
		maxWords50ChkBox = state;
	}

	public virtual bool GetMaxWords50ChkBox()
	{
		return maxWords50ChkBox;
	}

	public virtual void SetMaxWordsAllChkBox(bool state) 
	{ 
		maxWordsAllChkBox = state;
	}

	public virtual bool GetMaxWordsAllChkBox()
	{
		return maxWordsAllChkBox;
	}

	public virtual void SetSinglesChkBox(bool state)
	{
		singlesChkBox = state;
	}

	public virtual bool GetSinglesChkBox()
	{
		return singlesChkBox;
	}

	public virtual void SetPluralsChkBox(bool state)
	{
		pluralsChkBox = state;
	}

	public virtual bool GetPluralsChkBox()
	{
		return pluralsChkBox;
	}

	public virtual void SetNominativeChkBox(bool state)
	{
		nominativeChkBox = state;
	}

	public virtual bool GetNominativeChkBox()
	{
		return nominativeChkBox;
	}

	public virtual void SetAccusativeChkBox(bool state)
	{
		accusativeChkBox = state;
	}

	public virtual bool GetAccusativeChkBox()
	{
		return accusativeChkBox;
	}

	public virtual void SetDativeChkBox(bool state)
	{
		dativeChkBox = state;
	}

	public virtual bool GetDativeChkBox()
	{
		return dativeChkBox;
	}

	public virtual void SetGenitiveChkBox(bool state)
	{
		genitiveChkBox = state;
	}

	public virtual bool GetGenitiveChkBox()
	{
		return genitiveChkBox;
	}

	public virtual void SetTranslationChkBox(bool state)
	{
		translationChkBox = state;
	}

	public virtual bool GetTranslationChkBox()
	{
		return translationChkBox;
	}

	public virtual void SetDifficultyPopupListSelection(string state)
	{
		difficultyPopupListSelection = state;
	}

	public virtual string GetDifficultyPopupListSelection()
	{
		return difficultyPopupListSelection;
	}
}
