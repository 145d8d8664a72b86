using UnityEngine;

/// <summary>
/// Controller which contains common methods to move across different scenes.
/// </summary>
public abstract class Controller : MonoBehaviour {
    // This method contains a common functionality between all the Controller classes to move 
    // a scene back to a previous one.
    public abstract void GoToLastScene();
}
