// Replaces 2D Toolkit's tk2dSpriteCollectionData (stand-in): sprites are named, not kept in collections.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
}
