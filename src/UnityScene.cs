/// <summary>
/// A scene picked in the inspector, loaded by its name.
/// </summary>
[System.Serializable]
public class UnityScene {
	public string sceneName;
}
