/*
 * Unity behaviour that stores its own Transform in a field during Awake.
 */
using UnityEngine;

public class BackGroundCamera : Singleton<BackGroundCamera> {
    /// <summary>
    /// Null until Awake runs.
    /// </summary>
    private Transform _transform;

    private void Awake() {
        _transform = transform;
    }
}
