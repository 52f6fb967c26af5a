/*
 * An empty MonoBehaviour that declares no fields, messages or behaviour.
 */
using UnityEngine;

public class CameraIn2DAnimation : MonoBehaviour
{
    public CameraIn2DAnimation()
    {
    }
}
