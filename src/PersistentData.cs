using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Saves values in files under Application.persistentDataPath, one file a key, so they outlive the
/// program. A key never saved loads as default(T).
/// </summary>
public static class PersistentData {
	public static T loadData<T>(string key) {
		string path = Path.Combine(Application.persistentDataPath, key);
		if (!File.Exists(path)) {
			return default(T);
		}
		using (FileStream stream = File.OpenRead(path)) {
			return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
		}
	}

	public static void saveData<T>(string key, T value) {
		Directory.CreateDirectory(Application.persistentDataPath);
		using (FileStream stream = File.Create(Path.Combine(Application.persistentDataPath, key))) {
			new XmlSerializer(typeof(T)).Serialize(stream, value);
		}
	}
}
