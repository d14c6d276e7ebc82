/*
 * Serializable record of one quiz entry: its number, its case tag, and an article and noun in both
 * the _LM and _LD forms.
 */
using UnityEngine;

[System.Serializable]
public class Word {

	public string wordNumber;
	public string wordCase;
	public string article_LM;
	public string noun_LM;
	public string article_LD;
	public string noun_LD;

	public Word (string wN, string wC, string aLM, string nLM, string aLD, string nLD){
		wordNumber = wN;
		wordCase = wC;
		article_LM = aLM;
		noun_LM = nLM;
		article_LD = aLD;
		noun_LD = nLD;
	}

	public Word (){
	}

}
