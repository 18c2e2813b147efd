/// <summary>
/// A layer picked in the inspector. Nothing reads it: the code finds layers by name.
/// </summary>
[System.Serializable]
public class UnityLayer {
}
