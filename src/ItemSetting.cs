using UnityEngine;

/// <summary>
/// An empty component; it adds no behaviour of its own.
/// </summary>
public class ItemSetting : MonoBehaviour {
}
