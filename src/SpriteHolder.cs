/*
 * Keeps a list of sprites that is serialized so it can be assigned in the Inspector.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteHolder : MonoBehaviour
{
    [SerializeField]
    private List<Sprite> sprites;
}
