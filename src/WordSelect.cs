/*
 * Start retags the Monster-tagged object with a random article and shows the noun at the same
 * index in this object's TextMesh.
 */
using UnityEngine;
using UnityScript.Lang;

public class WordSelect : MonoBehaviour {
	
	public TextMesh t;
	public GameObject m;
	
	// Use this for initialization
	void Start () {

		int ArtikelRandom;
		ArtikelRandom = 0;
		
		var Artikel = new Array();
		Artikel.Push("Der");
		Artikel.Push("Die");
		Artikel.Push("Das");

		var Noun = new Array();
		Noun.Push("Lehrer");
		Noun.Push("Tür");
		Noun.Push("Auto");

		
		// The integer Range excludes 3, giving an index of 0–2 for both arrays.
		ArtikelRandom = Random.Range(0, 3);

		m = GameObject.FindWithTag("Monster");
		m.tag = (string)Artikel[ArtikelRandom];
		t = gameObject.GetComponent(typeof(TextMesh)) as TextMesh;
		t.text = (string)Noun[ArtikelRandom];
		}
}
