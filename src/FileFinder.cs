/*
 * Prints the contents of each .xml file in Data/Dictionaries under the application data path,
 * walking every Level element, its children and their children, and logging each field's name and
 * inner text.
 */
using UnityEngine;
using System.IO;
using System.Xml;

public class FileFinder : MonoBehaviour {

public  XmlNodeList wordNode;

	void Start () {
	  string dataPath = Application.dataPath + "/Data/Dictionaries";
	  XmlDocument xmlDoc = new XmlDocument();
	  xmlDoc.XmlResolver = null;
	
	  DirectoryInfo di = new DirectoryInfo(dataPath);
	  FileInfo[] rgFiles = di.GetFiles("*.xml");
	print (dataPath);
	
	  foreach( FileInfo fi in rgFiles)
	  {
		var fileToLoad =dataPath+"/"+ fi.Name;
		print (fileToLoad);
		// The one XmlDocument is reused and LoadXml replaces its contents, so afterwards wordNode
		// holds only the last file's Level nodes.
		xmlDoc.LoadXml(File.ReadAllText(fileToLoad));
		wordNode = xmlDoc.GetElementsByTagName("Level");
		foreach(XmlNode childWord in wordNode) 
		{
			print(childWord.Name);
			XmlNodeList lvlContent = childWord.ChildNodes;
			foreach(XmlNode item in lvlContent) //loop to print values of xml nodes
			{
				print(item.Name);
				XmlNodeList theSingles = item.ChildNodes;
				foreach(XmlNode node in theSingles) //loop to print values of xml nodes
				{
					print (node.Name +" = "+node.InnerText);
				}
			}
		}
	}   
	  
	}
	
	void Update () {
	
	}
}
