using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
public static class SaveLoad<T>{

	//save file
	//fileName - name of saving file
	//obj - saving object
	public static void Save(string fileName, T obj){
		// Overwrites the file each time with FileMode.Create.
		BinaryFormatter bf = new BinaryFormatter();
		using(FileStream fs = File.Open(Application.persistentDataPath + "/" + fileName, FileMode.Create)){
			bf.Serialize(fs, obj);
		}
	}
	//read file
	//fileName - name of reading file
	//return return obj that wants to read
	public static T Load(string fileName){
		string path = Application.persistentDataPath + "/" + fileName;
		if (File.Exists (path)) {
			BinaryFormatter bf = new BinaryFormatter ();
			using (FileStream fs = File.Open (path, FileMode.Open)) {
				try {
					T result = (T)bf.Deserialize (fs);
					fs.Close ();
					return result;
				} catch (System.Exception e) {
					fs.Close ();//close file
					Debug.Log ("Error Deserialize: " + e);
					throw new LoadException ();
				}
			}
		} else {
			// A missing file also throws LoadException, so callers must catch it to create fresh
			// data.
			throw new LoadException ();
		}
	}
}

//load exception if file has problems
class LoadException : System.Exception{
	public LoadException():base(){}
}
