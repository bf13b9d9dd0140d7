using UnityEngine;
using System.Collections;
using System.IO;
using System;

//Loading file with different languages
//File format: file that store table of strings
public class TextManager{
	/// <summary>
	/// Static, so every TextManager shares one table and a new load replaces the strings for all.
	/// </summary>
	private static Hashtable textTable;							//Table with different language strings

	//Loading language
	public bool LoadLanguage(string filename){
		//Path to file
		string path = "Languages/" + filename;
		//Load as text asset
		TextAsset textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
		//If not exist
		if(textAsset == null){
			Debug.Log(path + " file not found.");
			return false;
		}
		//Intialize table
		if(textTable == null){
			textTable = new Hashtable();
		}
		//Cleaning
		textTable.Clear();
		//Processing text to string
		StringReader sr = new StringReader(textAsset.text);
		string line;
		string[] splitted;
		char[] delimiter = {';'};
		while(true){//exit on break
			line = sr.ReadLine();
			if(line == null){
				break;
			}
			// Each line is key;text; any text after a second semicolon is dropped.
			splitted = line.Split(delimiter);
			if(splitted.Length > 1 ){//check on empty lines
				// Hashtable.Add throws on a repeated key, so each key must appear once in the
				// file.
				textTable.Add(splitted[0], splitted[1]);
			}else{
				// Reading stops at the first line without a semicolon, so an empty line ends the
				// file.
				break;
			}
		}
		sr.Close();
		return true;
	}
	//Get text with specific key
	public string GetText(string key){
		if(textTable.Contains(key)){
			return (string) textTable[key];
		}else{
			// An unknown key comes back as it is, so untranslated labels show their key.
			return key;
		}
	}
}
