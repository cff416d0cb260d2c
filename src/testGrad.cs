using UnityEngine;

/// <summary>
/// Gradient look of a level 7 and 8 figure; the generators only switch it on.
/// </summary>
public class testGrad : MonoBehaviour {
}
